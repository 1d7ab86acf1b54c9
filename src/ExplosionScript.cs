/*
 * Destroys the effect once its audio stops. DeleteExplosion hides it by zeroing its scale.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour {

	public AudioSource seSource;

	//プレハブから産まれた時に実行
	public void DeleteExplosion(){
		//みえなくする
		transform.localScale=new Vector3(0,0,1);

	}

	void Update(){
		//音の再生が終わっていたら
		if(seSource.isPlaying==false){
			Destroy(this.gameObject);
		}
	}
}
