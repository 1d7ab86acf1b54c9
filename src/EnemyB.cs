/*
 * Works like Enemy1Script for damaging a player who walks into it. A bullet trigger here only
 * plays the sound effect. A stomp by a falling player plays the sound and squashes the enemy in
 * two stages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class EnemyB : NetworkBehaviour {


	private Rigidbody2D rigidbody2D;

	//プレハブ取得用
	public GameObject explosion;

	public AudioSource seSource;
	public AudioClip seClip;

	private CircleCollider2D circleCollider2D;

	public int attackPoint=50;

	// Use this for initialization
	void Start () {
		circleCollider2D = GetComponent <CircleCollider2D> ();

	}


	void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="Bullet"){

			//音の再生
			seSource.PlayOneShot(seClip);
		}
	}

	void EnemyDestroy(){
		Destroy (gameObject);
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Player" && !col.gameObject.GetComponent<Player> ().isFalling && col.gameObject.layer != LayerMask.NameToLayer ("PlayerDamage")&&!Goal.gameClear) {
			//踏み付けられていない
			string uniqueID = col.transform.name;
			CmdPlayerDamage(uniqueID,attackPoint);
		}else if(col.gameObject.tag=="Player"&&col.gameObject.GetComponent<Player> ().isFalling){	
			//踏み付けられた時
			//音の再生
			seSource.PlayOneShot(seClip);

			// The squash stage is read from the collider's y offset. At 0.65 the y scale becomes
			// 0.8 and the offset 0.8. At 0.8 the y scale becomes 0.6 and the offset 1. From 1, or
			// any other value, further stomps change nothing. The exact float equality only
			// matches because these values are written back unchanged.
			if(circleCollider2D.offset.y==0.65f){
				//踏まれた時
				transform.localScale=new Vector2(transform.localScale.x,0.8f);
				circleCollider2D.offset = new Vector2 (0, 0.8f);
			}else if(circleCollider2D.offset.y==0.8f){
				//踏まれたvol2
				transform.localScale=new Vector2(transform.localScale.x,0.6f);
				circleCollider2D.offset = new Vector2 (0, 1);
			}
		}
	}

	//爆発エフェクトプレハブ
	[Command]
	void CmdEnemyExplosion(){
		GameObject explosion2 = Instantiate (explosion);
		explosion2.transform.position = this.gameObject.transform.position;
		NetworkServer.Spawn (explosion2);
		StartCoroutine (DestroyExplosion (explosion2));
		Destroy (this.gameObject);	
	}

	[ServerAttribute]
	IEnumerator DestroyExplosion(GameObject explosion2)
	{
		yield return new WaitForSeconds(3.0f);
		NetworkServer.Destroy (explosion2);
	}

	[Command]
	void CmdPlayerDamage(string uniqueID,int dmg){
		GameObject selfObj = GameObject.Find(uniqueID);
		selfObj.GetComponent<Player_Health> ().DeductHealth (dmg);
	}

}
