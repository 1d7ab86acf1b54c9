using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: the example level, frames, and what a test starts with.
static class Play
{
	public static Level Level;

	// ipadd asks the IP echo service: its stand-in runs on this machine, and a proxy sends every
	// request there.
	static Play()
	{
		string stub = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/icanhazip.py");
		Process echo = Process.Start(new ProcessStartInfo("python3", stub + " 0") { RedirectStandardOutput = true });
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => echo.Kill();
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + echo.StandardOutput.ReadLine());
	}

	// The example level after its first frame, with the static flags set back.
	public static Level Build()
	{
		Engine.Reset();
		Goal.gameClear = false;
		Player_Death.gameOverSP = false;
		Level = Level.Build();
		Engine.Step();
		return Level;
	}

	// Presses Host as the menu's button does, and runs the frame in which the player starts.
	public static Player Host(bool build = true)
	{
		if (build)
		{
			Build();
		}
		Level.Menu.StartHost();
		Engine.Step();
		return GameObject.Find("Player(Clone)").GetComponent<Player>();
	}

	// Another player of the level's prefab, started as each player starts.
	public static Player Join(string name, float x)
	{
		Player other = UnityEngine.Object.Instantiate(Level.PlayerPrefab, new Vector3(x, 0, 0), new Quaternion()).GetComponent<Player>();
		other.name = name;
		other.enabled = true;
		Engine.Step();
		return other;
	}

	public static void Steps(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step();
	}

	public static void Press(params string[] keys)
	{
		Input.Hold(keys);
		Engine.Step();
		Input.Hold();
	}

	// A solid 1x1 box standing on the ground at x.
	public static GameObject Box(string name, float x, string tag = "Untagged")
	{
		GameObject box = new GameObject(name) { tag = tag };
		box.transform.position = new Vector3(x, 0.5f, 0);
		box.AddComponent<BoxCollider2D>();
		return box;
	}

	// A bullet of the player's prefab flying right, as CmdShot makes it.
	public static BulletScript Bullet(Player player, int type, float x, float y = 0.5f)
	{
		BulletScript bullet = UnityEngine.Object.Instantiate(player.bullet, new Vector3(x, y, 0), new Quaternion()).GetComponent<BulletScript>();
		bullet.playerScaleX = 1;
		bullet.playerBulletType = type;
		bullet.player = player.gameObject;
		return bullet;
	}

	// Steps the player away, then puts it against the left side of the thing for two frames.
	public static void Touch(Player player, GameObject thing)
	{
		player.transform.position = new Vector3(-10, 0, 0);
		Engine.Step();
		player.transform.position = new Vector3(thing.transform.position.x - 0.9f, 0, 0);
		Steps(2);
	}

	// A command as the network would deliver it from a client.
	public static void Command(object target, string name, params object[] args)
	{
		target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
	}

	// How many objects of this name the scene holds, renaming them as they are counted.
	public static int Count(string name)
	{
		int count = 0;
		for (GameObject found; (found = GameObject.Find(name)) != null; count++)
			found.name = "counted " + name;
		return count;
	}
}
