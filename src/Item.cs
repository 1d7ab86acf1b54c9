/*
 * A healing pickup. A touching player gains healPoint health through the LifeScript on the
 * "Health" object, hears a sound, and the pickup is hidden and its collider disabled.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	//LifeScriptの呼び出し
	public LifeScript lifeScript;

	private LifeScript LifeScript;
	public AudioSource seSource;
	public AudioClip seClip;


	public int healPoint=50;

	// Use this for initialization
	void Start () {
		lifeScript = GameObject.Find ("Health").GetComponent<LifeScript> ();
	}

	// Update is called once per frame
	void Update () {
		//音の再生が終わっていたら
		if(seSource.isPlaying==false){
			// The zero-scale check keeps an untouched pickup alive while its audio is idle.
			if(transform.lossyScale.x==0){
				Destroy(this.gameObject);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Player") {
			string uniqueID = col.transform.name;
			lifeScript.CmdLifeUp (uniqueID, healPoint);
			Debug.Log ("回復する");
			//音の再生
			seSource.PlayOneShot(seClip);

			transform.localScale=new Vector3(0,0,1);
			GetComponent<CircleCollider2D>().enabled=false;

		}
	}
}
