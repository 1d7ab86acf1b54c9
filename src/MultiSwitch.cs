using UnityEngine;

public class MultiSwitch : MonoBehaviour
{
	private const string MAIN_CAMERA_TAG_NAME = "MainCamera"; // カメラのタグ名
	public Sprite usedImage;

	private SpriteRenderer renderer;
	public bool used;

	public AudioSource seSource;

	public AudioClip seClip;
	
	// カメラから見えているかどうか
	private bool _isRendered = false;

    // Start is called before the first frame update
    void Start()
    {
		renderer = this.gameObject.GetComponent<SpriteRenderer>();
		used = false;
    }

    // Update is called once per frame
    void Update()
    {
		
    }

		void OnTriggerEnter2D(Collider2D col)
	{
		// Unlike Switch, only bullets with playerBulletType 1 or more press this one.
		if (col.tag == "Bullet" && col.gameObject.GetComponent<BulletScript>().playerBulletType >= 1)
		{
			renderer.sprite = usedImage;
			// Once set, used is never cleared in this class, so the gate it drives stays open.
			used = true;
			Debug.Log("マルチスイッチにデカい弾当たった");
			seSource.PlayOneShot(seClip);
		}
    }
}
