/*
 * Handles one networked enemy's hits. A collider tagged "Bullet" entering its trigger asks the
 * server to spawn the explosion prefab at the enemy's position and destroy the enemy. A collision
 * with a player who is not falling and not on the "PlayerDamage" layer, before Goal.gameClear,
 * asks the server to take attackPoint from that player's health. The explosion is removed three
 * seconds later by a coroutine run on the NetworkManager singleton, so it keeps running after this
 * enemy is gone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class Enemy1Script : NetworkBehaviour {

	//プレハブ取得用
	public GameObject explosion;
	public GameObject item;

	//LifeScriptの呼び出し
	public LifeScript lifeScript;

	private const string MAIN_CAMERA_TAG_NAME = "MainCamera";
	
	private Rigidbody2D rigidbody2D;
	public	int speed=3;
	public int attackPoint=50;

	//描画されたらtrue
	public bool _isRendered;

	private int health = 50;

	private bool enemy;


	// Use this for initialization
	void Start () {
		rigidbody2D = GetComponent<Rigidbody2D> ();
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Bullet") {
			CmdEnemyExplosion ();		//死亡時のエフェクトを出すメソッドを呼び出し
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		// A falling player is stomping, so it takes no damage. A player on the "PlayerDamage"
		// layer is currently invulnerable.
		if (col.gameObject.tag == "Player" && !col.gameObject.GetComponent<Player> ().isFalling && col.gameObject.layer != LayerMask.NameToLayer ("PlayerDamage")&&!Goal.gameClear) {
			//踏み付けられていない
			string uniqueID = col.transform.name;
			// The server finds the player by object name, so player names must be unique.
			CmdPlayerDamage(uniqueID,attackPoint);
		}else if(col.gameObject.tag=="Player"&&col.gameObject.GetComponent<Player> ().isFalling){
		}
	}

	//爆発エフェクトプレハブ
	[Command]
	void CmdEnemyExplosion(){
		GameObject explosion2 = Instantiate (explosion);
		explosion2.transform.position = this.gameObject.transform.position;
		NetworkServer.Spawn (explosion2);
		NetworkManager.singleton.StartCoroutine (DestroyExplosion (explosion2));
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
