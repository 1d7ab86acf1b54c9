// A stand-in for the Unity engine's networking: there is no second machine, so every command runs
// here, as on a host, and a host or client start spawns this machine's local player. Not the
// engine's own code.
using System;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerAttribute : Attribute { }

    public class NetworkIdentity : Component
    {
        public uint netId { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer
        {
            get { NetworkIdentity identity = GetComponent<NetworkIdentity>(); return identity != null && identity.isLocalPlayer; }
        }
    }

    public static class NetworkServer
    {
        static uint lastNetId;

        public static void Spawn(GameObject obj)
        {
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity != null) identity.netId = ++lastNetId;
        }

        public static void Destroy(GameObject obj) { Object.Destroy(obj); }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        public int networkPort = 7777;
        public string networkAddress = "localhost";
        public GameObject playerPrefab;
        public bool isNetworkActive;
        GameObject localPlayer;

        internal override void OnAwake() { singleton = this; }

        public void StartHost() { Connect(true); }
        public void StartClient() { Connect(true); }
        public void StartServer() { Connect(false); }
        public void StopHost() { Disconnect(); }
        public void StopClient() { Disconnect(); }
        public void StopServer() { Disconnect(); }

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
            if (localPlayer != null) Destroy(localPlayer);
            localPlayer = null;
            isNetworkActive = false;
        }
    }
}
