using UnityEngine;
using UnityEngine.Networking;

public class LifeScript : NetworkBehaviour {

	public RectTransform rt;

	// Use this for initialization
	void Start () {
		rt = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	[Command]
	public void CmdLifeDown(string uniqueID,int ap){
		// The bar height drops by ap units; for example, 50 takes 50 off sizeDelta.y.
		rt.sizeDelta -= new Vector2 (0, ap);
	}

	[Command]
	public void CmdLifeUp(string uniqueID,int hp){
		// The player is found by object name on the server.
		GameObject selfObj = GameObject.Find(uniqueID);
		selfObj.GetComponent<Player_Health> ().AddHealth (hp);
	}

}
