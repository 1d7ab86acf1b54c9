/*
 * Tracks an enemy's health. When damage brings it to zero or below, the enemy asks the server for
 * an explosion, which is removed three seconds later, and is then destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class Enemy_Health : NetworkBehaviour {

	public int health=50;

	//プレハブ取得用
	public GameObject explosion;

	public void DeductHealth(int dmg){
		health -= dmg;
		CheckHealth();
	}

	void CheckHealth(){
		// Example: starting at 50, two hits of 30 leave -10, which triggers the explosion.
		if (health <= 0) {
			//↓爆発エフェクトを出す場所
			CmdEnemyExplosion();
			Destroy (gameObject);

		}
	}

	//爆発エフェクトプレハブ
	[Command]
	void CmdEnemyExplosion(){
		GameObject explosion2 = Instantiate (explosion);
		explosion2.transform.position = this.gameObject.transform.position;
		NetworkServer.Spawn (explosion2);
		NetworkManager.singleton.StartCoroutine (DestroyExplosion (explosion2));
	}

	[ServerAttribute]
	IEnumerator DestroyExplosion(GameObject explosion2)
	{
		yield return new WaitForSeconds(3.0f);
		NetworkServer.Destroy (explosion2);
	}
	
}
