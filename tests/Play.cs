using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for the tests: the example level, frames, and what a job starts with.</summary>
static class Play
{
    public static Level Level;

    // ipadd asks the IP echo service: its stand-in runs on this machine, and a proxy setting sends
    // every request there.
    static Play()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs")))
        {
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        }
        Process echo = Process.Start("python3", Path.Combine(root, "stubs", "icanhazip.py") + " " + port);
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => echo.Kill();
        for (int i = 0; i < 50 && !Listening(port); i++)
        {
            System.Threading.Thread.Sleep(100);
        }
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    static bool Listening(int port)
    {
        try
        {
            using TcpClient client = new TcpClient("127.0.0.1", port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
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
    public static Player Host()
    {
        Level.Menu.StartHost();
        Engine.Step();
        return GameObject.Find("Player(Clone)").GetComponent<Player>();
    }

    // Another player of the level's prefab, started as each player starts.
    public static Player Join(string name, float x)
    {
        GameObject other = UnityEngine.Object.Instantiate(Level.PlayerPrefab, new Vector3(x, 0, 0), Quaternion.Euler(0, 0, 0));
        other.name = name;
        other.GetComponent<Player>().enabled = true;
        Engine.Step();
        return other.GetComponent<Player>();
    }

    public static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    public static void Press(string key)
    {
        Input.Hold(key);
        Engine.Step();
        Input.Hold();
    }

    // A solid 1x1 box standing on the ground at x.
    public static GameObject Box(string name, float x, string tag = "Untagged")
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, 0.5f, 0);
        box.AddComponent<BoxCollider2D>();
        return box;
    }

    // A bullet of the player's prefab, as CmdShot makes it.
    public static BulletScript Bullet(Player player, int type, float x, float y)
    {
        GameObject bullet = UnityEngine.Object.Instantiate(player.bullet, new Vector3(x, y, 0), Quaternion.Euler(0, 0, 0));
        BulletScript script = bullet.GetComponent<BulletScript>();
        script.playerScaleX = 1;
        script.playerBulletType = type;
        return script;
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
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    // How many objects of this name the scene holds, renaming them as they are counted.
    public static int Count(string name)
    {
        int count = 0;
        for (GameObject found = GameObject.Find(name); found != null; found = GameObject.Find(name))
        {
            found.name = "counted " + name;
            count++;
        }
        return count;
    }
}
