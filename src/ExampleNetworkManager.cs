using UnityEngine.Networking;

public class ExampleNetworkManager : NetworkManager
{
}
