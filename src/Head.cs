using UnityEngine;
using System.Collections;

public class Head : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag=="Enemy"){
			//当たったのが敵の時
			StartCoroutine("Damage");
		}
	}
	
	
	//ダメージ時無敵化
	IEnumerator Damage(){
		this.gameObject.layer = LayerMask.NameToLayer ("PlayerDamage");	//レイヤーを変えて無敵にさせる
		
		int count = 10;	//点滅する回数
		// Ten rounds of two 0.05 second waits keep the PlayerDamage layer for about 1 second.
		while (count > 0) {
			yield return new WaitForSeconds (0.05f);//0.05秒待ってから
			yield return new WaitForSeconds (0.05f);
			count--;
		}
		
		// This always sets Ground, not the layer the object had before.
		this.gameObject.layer = LayerMask.NameToLayer ("Ground");	//レイヤーを戻す
	}
}
