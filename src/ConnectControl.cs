using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Drives the connection menu; MenuIsActive is true while the connect buttons show and false while
/// only DC shows.
/// </summary>
public class ConnectControl: MonoBehaviour {
	public ExampleNetworkManager NetMgr; //참조
	private GameObject Parent;
	private GameObject Menu_Client, Menu_Server, Menu_Host, Menu_Input, Menu_DC;
	private bool MenuIsActive = true;

    void Start (){
	    // Needs scene objects named NetworkManager and Menu, the latter with children Client,
	    // Host, Server, InputField and DC; GameObject.Find only sees active objects, so Menu must
	    // be active here.
	    NetMgr = GameObject.Find ("NetworkManager").GetComponent<ExampleNetworkManager>(); //네트워크매니저 소환
	    Parent = GameObject.Find("Menu"); //메뉴 컴포넌트 집합 불러옴
		Menu_Client = Parent.transform.FindChild("Client").gameObject;//메뉴 컴포넌트들 가져옴
		Menu_Host = Parent.transform.FindChild("Host").gameObject;
		Menu_Server = Parent.transform.FindChild("Server").gameObject;
		Menu_Input = Parent.transform.FindChild("InputField").gameObject;
		Menu_DC = Parent.transform.FindChild("DC").gameObject;
    }

    void Update() {
        // Escape calls Disconnect only while a connection is running.
        if (Input.GetKeyDown(KeyCode.Escape) && NetMgr.isNetworkActive)
        {
            Disconnect();
        }
    }

    public void StartHost() {
        // Host, client and server all use 7777, so they meet on the same port.
        NetworkManager.singleton.networkPort = 7777;
        NetMgr.StartHost();
        Debug.Log(MenuIsActive); //Host 눌렀을 때 커넥션 시도함
        
        // Every start and stop call flips the menu state rather than setting it, so the shown
        // buttons track how many calls were made.
        if (MenuIsActive)
        {
            Menu_Client.SetActive(false);
            Menu_Input.SetActive(false);
            Menu_Host.SetActive(false);
            Menu_Server.SetActive(false); //버튼들을 눌렀을 때 메뉴component 비활성화(연결 끊기용 버튼만 남김)
            Menu_DC.SetActive(true);
            MenuIsActive = false;
        }
        else
        {
            Menu_Client.SetActive(true);
            Menu_Input.SetActive(true);
            Menu_Host.SetActive(true);
            Menu_Server.SetActive(true); //버튼들을 눌렀을 때 메뉴component 재활성화
            Menu_DC.SetActive(false);
            MenuIsActive = true;
        }
    }

	public void StartClient() {
	    string inputtext;
	    // Reads the Text child that displays what was typed into the InputField.
	    inputtext = GameObject.Find("Menu/InputField").transform.FindChild("Text").GetComponent<Text>().text;
	    NetworkManager.singleton.networkAddress = inputtext;
	    NetworkManager.singleton.networkPort = 7777;
	    NetMgr.StartClient(); //Client 눌렀을 때 인풋텍스트에서 값 받아와서 NetworkAddress로 설정한 후 커넥션 시도함

        // These locals shadow the fields and look up the same Menu children by name again.
        GameObject Parent = GameObject.Find("Menu");
        GameObject Menu_Client = Parent.transform.FindChild("Client").gameObject;
        GameObject Menu_Host = Parent.transform.FindChild("Host").gameObject;
        GameObject Menu_Server = Parent.transform.FindChild("Server").gameObject;
        GameObject Menu_Input = Parent.transform.FindChild("InputField").gameObject;
        GameObject Menu_DC = Parent.transform.FindChild("DC").gameObject;

        Debug.Log(MenuIsActive);
		if (MenuIsActive) {
			Menu_Client.SetActive(false);
			Menu_Input.SetActive(false);
			Menu_Host.SetActive(false);
			Menu_Server.SetActive(false); //버튼들을 눌렀을 때 메뉴component 비활성화(연결 끊기용 버튼만 남김)
			Menu_DC.SetActive(true);		
			MenuIsActive = false;
		}
		else {
			Menu_Client.SetActive(true);
			Menu_Input.SetActive(true);
			Menu_Host.SetActive(true);
			Menu_Server.SetActive(true);//버튼들을 눌렀을 때 메뉴component 재활성화
			Menu_DC.SetActive(false);
			MenuIsActive = true;	
		}
    }

	public void StartServer() {
        NetworkManager.singleton.networkPort = 7777;
        NetMgr.StartServer();//Server 눌렀을 때 커넥션 시도함

        GameObject Parent = GameObject.Find("Menu");
        GameObject Menu_Client = Parent.transform.FindChild("Client").gameObject;
        GameObject Menu_Host = Parent.transform.FindChild("Host").gameObject;
        GameObject Menu_Server = Parent.transform.FindChild("Server").gameObject;
        GameObject Menu_Input = Parent.transform.FindChild("InputField").gameObject;
        GameObject Menu_DC = Parent.transform.FindChild("DC").gameObject;

        Debug.Log(MenuIsActive);
		if (MenuIsActive) {
			Menu_Client.SetActive(false);
			Menu_Input.SetActive(false);
			Menu_Host.SetActive(false);
			Menu_Server.SetActive(false);	//버튼들을 눌렀을 때 메뉴component 비활성화(연결 끊기용 버튼만 남김)
			Menu_DC.SetActive(true);
			MenuIsActive = false;
		}
		else {

			Menu_Client.SetActive(true);
			Menu_Input.SetActive(true);
			Menu_Host.SetActive(true);
			Menu_Server.SetActive(true); //버튼들을 눌렀을 때 메뉴component 재활성화
			Menu_DC.SetActive(false);
			MenuIsActive = true;	
		}
	}

	/// <summary>
	/// Each Stop method flips MenuIsActive, so one Disconnect flips it three times: starting false,
	/// it ends true with the connect buttons shown.
	/// </summary>
	public void Disconnect() {//지정된 3가지 커넥션을 모두 끊음
        StopClient();
        StopServer();
        StopHost();
    }

	public void StopHost() {
        NetMgr.StopHost();

		if (MenuIsActive) {
			Menu_Client.SetActive(false);
			Menu_Input.SetActive(false);
			Menu_Host.SetActive(false);
			Menu_Server.SetActive(false); //버튼들을 눌렀을 때 메뉴component 비활성화(연결 끊기용 버튼만 남김)
			Menu_DC.SetActive(true);
			MenuIsActive = false;
		}
		else {
			Menu_Client.SetActive(true);
			Menu_Input.SetActive(true);
			Menu_Host.SetActive(true);
			Menu_Server.SetActive(true);//버튼들을 눌렀을 때 메뉴component 재활성화
			Menu_DC.SetActive(false);
			MenuIsActive = true;	
		}
    }
	public void StopClient() {
        NetMgr.StopClient();

		if (MenuIsActive) {
			Menu_Client.SetActive(false);
			Menu_Input.SetActive(false);
			Menu_Host.SetActive(false);
			Menu_Server.SetActive(false); //버튼들을 눌렀을 때 메뉴component 비활성화(연결 끊기용 버튼만 남김)
			Menu_DC.SetActive(true);
			MenuIsActive = false;
		}
		else {
			Menu_Client.SetActive(true);
			Menu_Input.SetActive(true);
			Menu_Host.SetActive(true);
			Menu_Server.SetActive(true);//버튼들을 눌렀을 때 메뉴component 재활성화
			Menu_DC.SetActive(false);
			MenuIsActive = true;	
		}
    }
	public void StopServer() {
        NetMgr.StopServer();


		if (MenuIsActive) {
			Menu_Client.SetActive(false);
			Menu_Input.SetActive(false);
			Menu_Host.SetActive(false);
			Menu_Server.SetActive(false); //버튼들을 눌렀을 때 메뉴component 비활성화(연결 끊기용 버튼만 남김)
			Menu_DC.SetActive(true);
			MenuIsActive = false;
		}
		else {
			Menu_Client.SetActive(true);
			Menu_Input.SetActive(true);
			Menu_Host.SetActive(true);
			Menu_Server.SetActive(true);//버튼들을 눌렀을 때 메뉴component 재활성화
			Menu_DC.SetActive(false);
			MenuIsActive = true;	
		}
    }
}
