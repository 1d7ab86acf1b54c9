/*
 * Walks an enemy horizontally once it has been rendered, and plays a sound once when it moves fast
 * to the left. When it hits anything not tagged Player, Ground or Needle, it reverses direction
 * and mirrors its x scale. This only happens while its own tag is "Enemy" or "EnemyB".
 */
using UnityEngine;
using UnityEngine.Networking;

public class EnemyWalk : NetworkBehaviour {

	public float speed=-1;//速さ
	public float speed2=-1;
	private Rigidbody2D rigidbody2D;

	//描画されたらtrue
	public bool _isRendered;

	public AudioSource seSource;
	public AudioClip seClip;

	//NetworkサンクVar使用
	[SyncVar]
	public Vector2 synctemp;

	//再生済みかどうか
	bool oneShot;

	//誰が使うのかを判定
	public bool local=false;


	// Use this for initialization
	void Start () {

		rigidbody2D = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {

		//小さいゾンビが画面内なら動くように
		if(_isRendered==true){
			Vector2 velocity=rigidbody2D.velocity;
			// Only x is replaced, so gravity keeps acting on the vertical velocity.
			velocity.x=speed;
			rigidbody2D.velocity=velocity;	//移動の速さ

			//SEが鳴りたい一回だけ
			if (speed <= -5&&oneShot==false) {
				seSource.PlayOneShot(seClip);
				Debug.Log ("一回音鳴らす");
				oneShot = true;
			}
		}

	}//update
	


	//ぶつかって移動方向を逆にする
	void OnCollisionEnter2D(Collision2D col){

		// local is set and cleared within this same call. This check therefore only blocks the
		// turn when another script has set local to true.
		if (col.gameObject.tag != "Player" && col.gameObject.tag != "Ground"&&col.gameObject.tag!="Needle"&&gameObject.tag=="Enemy"&&!local) {
			local = true;

			// Example: speed -1 becomes 1, so the positive branch sets the x scale to -1. Hitting
			// another wall restores speed -1 and an x scale of 1.
			speed = speed * -1;

			if (speed < 0) {
				//　左右反転
				synctemp=transform.localScale;//syncWarに格納する時はsync内のデータと照らし合わせて格納
				synctemp.x = 1;
				transform.localScale = synctemp;
			} else if (speed > 0) {
				//　左右反転を戻す
				synctemp=transform.localScale;
				synctemp.x=-1;
				transform.localScale = synctemp;
			}
			local=false;
		}


		// EnemyB-tagged enemies turn the same way but without touching local.
		if (col.gameObject.tag != "Player" && col.gameObject.tag != "Ground"&&col.gameObject.tag!="Needle"&&gameObject.tag=="EnemyB"&&!local) {
			
			speed = speed * -1;
			
			if (speed < 0) {
				//　左右反転
				synctemp=transform.localScale;//syncWarに格納する時はsync内のデータと照らし合わせて格納
				synctemp.x = 1;
				transform.localScale = synctemp;
			} else if (speed > 0) {
				//　左右反転を戻す
				synctemp=transform.localScale;
				synctemp.x=-1;
				transform.localScale = synctemp;
			}
		}
		
	}//OnCollisionEnter2D

	void OnCollisionExit2D(Collision2D col){
	}//OnCollisionExit2D
}//class EnemyWalk
