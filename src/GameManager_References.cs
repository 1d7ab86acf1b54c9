using UnityEngine;


public class GameManager_References : MonoBehaviour {

	public GameObject respawnButton;	//リスポーンボタンを取得

	// Update is called once per frame
	void Update () {

		//デバッグ利点
		if(Input.GetKeyDown("f9")){
			// F9 goes back to the Select scene through the fade manager.
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select",1.0f);
		}
	}
}
