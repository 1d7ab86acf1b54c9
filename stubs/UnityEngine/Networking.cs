// A stand-in for the Unity engine's networking, not its own code: there is no second machine, so
// commands run here, as on a host, and a host or client start spawns the local player.
using System;

namespace UnityEngine.Networking
{
	public class SyncVarAttribute : Attribute { }
	public class CommandAttribute : Attribute { }
	public class ServerAttribute : Attribute { }

	public class NetworkIdentity : Component
	{
		public uint netId { get; internal set; }
		public bool isLocalPlayer { get; internal set; }
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		public bool isLocalPlayer => GetComponent<NetworkIdentity>()?.isLocalPlayer == true;
	}

	public static class NetworkServer
	{
		static uint lastNetId;

		public static void Spawn(GameObject obj)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity != null) identity.netId = ++lastNetId;
		}

		public static void Destroy(GameObject obj) => Object.Destroy(obj);
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public int networkPort = 7777;
		public string networkAddress = "localhost";
		public GameObject playerPrefab;
		public bool isNetworkActive;
		GameObject localPlayer;

		internal override void OnAwake() => singleton = this;

		public void StartHost() => Connect(true);
		public void StartClient() => Connect(true);
		public void StartServer() => Connect(false);
		public void StopHost() => Disconnect();
		public void StopClient() => Disconnect();
		public void StopServer() => Disconnect();

		void Connect(bool withPlayer)
		{
			isNetworkActive = true;
			if (!withPlayer) return;
			localPlayer = Instantiate(playerPrefab);
			localPlayer.GetComponent<NetworkIdentity>().isLocalPlayer = true;
			NetworkServer.Spawn(localPlayer);
		}

		void Disconnect()
		{
			Destroy(localPlayer);
			isNetworkActive = false;
		}
	}
}
