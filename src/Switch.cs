using UnityEngine;

public class Switch : MonoBehaviour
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
		// Any bullet presses this switch, whatever its type.
		if (col.tag == "Bullet")
		{
			renderer.sprite = usedImage;
			// used is never cleared here, so a Gate that reads it rises only once.
			used = true;
			Debug.Log("スイッチに弾当たった");
			seSource.PlayOneShot(seClip);
		}
    }

}
