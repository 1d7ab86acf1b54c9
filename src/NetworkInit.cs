using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class NetworkInit: NetworkBehaviour {
	public NetworkManager NetMgr; //참조용 NetworkManager무구 추가

    /// <summary>
    /// Only the owning machine's copy turns on this player's controls, animation and camera.
    /// </summary>
    void Start() {

        if (isLocalPlayer) {
            GetComponent<Player>().enabled = true;           //only network local player
            GetComponent<Animator>().enabled = true;    //activated Animator Controller
            // The camera is found scene-wide by its MainCamera tag.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true; 
        }                                               //activated camera together with objects
        NetMgr = GameObject.Find ("NetworkManager").GetComponent<NetworkManager>();
    }
}
