using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

// The menu, players joining, markers, the IP address and F9.
public class GameTests
{
	/// <summary>
	/// Checks the five menu children in this fixed order and joins the ones found, so a menu with
	/// only the disconnect button gives "DC" and the start menu gives
	/// "Client,Host,Server,InputField".
	/// </summary>
	static string Shown() => string.Join(",", new[] { "Client", "Host", "Server", "InputField", "DC" }.Where(n => GameObject.Find("Menu/" + n) != null));

	[Fact]
	public void MenuStartsAndStopsTheNetworkManager()
	{
		Level level = Play.Build();
		NetworkManager manager = NetworkManager.singleton;
		Play.Press("escape");
		// Before any network start the menu offers the three start buttons and the address field,
		// without DC.
		Assert.Equal("Client,Host,Server,InputField", Shown());
		level.Menu.StartHost();
		Engine.Step();
		Assert.Equal(7777, manager.networkPort);
		Assert.True(manager.isNetworkActive);
		Assert.True(GameObject.Find("Player(Clone)").GetComponent<NetworkIdentity>().isLocalPlayer);
		// Once hosting, only the disconnect button is left, and the host's own player is the local
		// one.
		Assert.Equal("DC", Shown());

		// Escape while hosting stops the manager and removes the player, bringing the start menu
		// back.
		Play.Press("escape");
		Assert.False(manager.isNetworkActive);
		Assert.Null(GameObject.Find("Player(Clone)"));
		Assert.Equal("Client,Host,Server,InputField", Shown());

		// The text typed in the field becomes the manager's address when the client starts.
		GameObject.Find("Menu/InputField/Text").GetComponent<Text>().text = "game-host";
		level.Menu.StartClient();
		Engine.Step();
		Assert.Equal("game-host", manager.networkAddress);
		Assert.NotNull(GameObject.Find("Player(Clone)"));
		Assert.Equal("DC", Shown());
		level.Menu.Disconnect();

		level.Menu.StartServer();
		Engine.Step();
		Assert.True(manager.isNetworkActive);
		// A plain server makes no player of its own.
		Assert.Null(GameObject.Find("Player(Clone)"));
		level.Menu.Disconnect();
		Assert.False(manager.isNetworkActive);
		Assert.Equal("Client,Host,Server,InputField", Shown());
	}

	[Fact]
	public void JoiningPlayersTakeTheNextIdAndBadge()
	{
		Player player = Play.Host();
		Assert.True(player.enabled && player.GetComponent<Animator>().enabled);
		Assert.True(Play.Level.Camera.GetComponent<Camera>().enabled);
		Assert.Equal(1, player.id);
		IDManager badge = player.gameObject.GetComponentInChildren<IDManager>();
		Assert.Null(badge.GetComponent<SpriteRenderer>().sprite);

		// The second player, at x 30, takes id 2, the game manager's counter follows it, and its
		// badge shows the sprite held as second; the host's badge had no sprite.
		Player second = Play.Join("Player2", 30);
		Assert.Equal(2, second.id);
		Assert.Equal(2, Play.Level.GameManager.GetComponent<id>().idPlyer);
		IDManager secondBadge = second.gameObject.GetComponentInChildren<IDManager>();
		Assert.Same(secondBadge.second, secondBadge.GetComponent<SpriteRenderer>().sprite);

		// Walking left flips the local player's badge too.
		Play.Press("left");
		Assert.Equal(-1, badge.transform.localScale.x);
	}

	[Fact]
	public void MarkersShowWhereAnotherPlayerLeftTo()
	{
		Play.Host();
		Player second = Play.Join("Player2", 30);
		Renderer left = GameObject.Find("Left2p").GetComponent<Renderer>();
		Renderer right = GameObject.Find("Right2p").GetComponent<Renderer>();
		// Both markers start on so that the test sees the code turn them off.
		left.enabled = right.enabled = true;
		void MoveTo(float x)
		{
			second.transform.position = new Vector3(x, 0, 0);
			Engine.Step();
		}
		// At x 5 no marker shows; at 20 only the right one does, and after -5 then -20 the left
		// one does.
		MoveTo(5);
		Assert.False(left.enabled || right.enabled);
		MoveTo(20);
		Assert.True(right.enabled && !left.enabled);
		MoveTo(-5);
		MoveTo(-20);
		Assert.True(left.enabled);
	}

	[Fact]
	public void IpAddressComesFromTheEchoService()
	{
		Play.Build();
		Assert.Equal("IP:127.0.0.1\n", GameObject.Find("Canvas/IPAddr").GetComponent<Text>().text);
		IWebProxy echo = WebRequest.DefaultWebProxy;
		// With the proxy on port 1 of this machine the request gets no address and only the prefix
		// stays; the echo proxy is put back before the assert so that a failing assert still
		// leaves later tests their echo.
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
		Play.Build();
		WebRequest.DefaultWebProxy = echo;
		Assert.Equal("IP:", GameObject.Find("Canvas/IPAddr").GetComponent<Text>().text);
	}

	[Fact]
	public void F9FadesOutLoadsSelectAndFadesIn()
	{
		Play.Build();
		FadeManager fade = SingletonMonoBehaviour<FadeManager>.Instance;
		// F9 starts the fade: after 25 frames it is about half dark and the level is not yet asked
		// for, by 75 frames Select has been loaded, and by 125 the fade is clear again.
		Play.Press("f9");
		Play.Steps(25);
		Assert.InRange(fade.fadeAlpha, 0.4f, 0.6f);
		Assert.NotEqual("Select", Application.loadedLevelName);
		Play.Steps(50);
		Assert.Equal("Select", Application.loadedLevelName);
		Play.Steps(50);
		Assert.Equal(0, fade.fadeAlpha);
	}
}
