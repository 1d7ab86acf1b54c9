using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

// The example level, built in code as a scene would hold it: the menu, the objects the scripts
// find by name, the player prefab, and ground with an ItemBlock, a walking EnemyB, a Switch with its
// Gate and the Goal. Blank placeholders stand for art and sound.
public class Level
{
	public ConnectControl Menu;
	public GameObject PlayerPrefab;
	public GameObject Camera;
	public GameObject GameManager;

	public static Level Build()
	{
		Level level = new Level();

		level.Camera = Make("MainCamera", 1, 3);
		level.Camera.tag = "MainCamera";
		level.Camera.AddComponent<Camera>().enabled = false;

		level.PlayerPrefab = MakePlayer();
		Make("NetworkManager").AddComponent<ExampleNetworkManager>().playerPrefab = level.PlayerPrefab;
		GameObject menu = Make("Menu");
		foreach (string button in new[] { "Client", "Host", "Server", "InputField", "DC" })
		{
			Make(button, parent: menu);
		}
		Make("Text", parent: GameObject.Find("Menu/InputField")).AddComponent<Text>().text = "localhost";
		GameObject.Find("Menu/DC").SetActive(false);
		level.Menu = menu.AddComponent<ConnectControl>();

		level.GameManager = Make("GameManager");
		level.GameManager.AddComponent<id>();
		level.GameManager.AddComponent<UI>();
		level.GameManager.AddComponent<GameManager_References>();
		Make("FadeManager").AddComponent<FadeManager>();
		Make("MultiLife").AddComponent<MultiLife>();
		Make("MultiLife1").AddComponent<txstMulti>();
		Make("GameClear").AddComponent<Text>();
		GameObject health = Make("Health");
		health.AddComponent<RectTransform>().sizeDelta = new Vector2(20, 100);
		health.AddComponent<LifeScript>();
		for (int n = 1; n <= 4; n++)
		{
			Make("Left" + n + "p").AddComponent<SpriteRenderer>().enabled = false;
			Make("Right" + n + "p").AddComponent<SpriteRenderer>().enabled = false;
		}
		GameObject canvas = Make("Canvas");
		Make("IPAddr", parent: canvas).AddComponent<Text>();
		canvas.AddComponent<ipadd>();
		GameObject bgmObject = Make("BGM");
		BGM bgm = bgmObject.AddComponent<BGM>();
		bgm.seSource = Sound(bgmObject, 120);
		// The music plays from the start.
		bgm.seSource.PlayOneShot(bgm.seSource.clip);
		bgm.seClip = Clip(3);

		GameObject ground = Box(Make("Ground", 60, -0.5f), 160, 1);
		ground.tag = "Ground";
		ground.layer = LayerMask.NameToLayer("Ground");

		GameObject explosion = Engine.Prefab("Explosion");
		explosion.AddComponent<ExplosionScript>().seSource = Sound(explosion, 1);

		GameObject item = Engine.Prefab("Item");
		Item heal = item.AddComponent<Item>();
		item.AddComponent<CircleCollider2D>();
		heal.seSource = Sound(item, 0);
		heal.seClip = Clip(0.5f);

		GameObject itemBlock = Box(Make("ItemBlock", 4, 2.5f));
		ItemBlock block = itemBlock.AddComponent<ItemBlock>();
		block.item = item;
		block.seSource = Sound(itemBlock, 0);
		block.seClip = Clip(0.5f);

		GameObject enemy = Make("EnemyB1", 16);
		enemy.tag = "EnemyB";
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<CircleCollider2D>().offset = new Vector2(0, 0.65f);
		EnemyWalk walk = enemy.AddComponent<EnemyWalk>();
		EnemyB enemyB = enemy.AddComponent<EnemyB>();
		enemy.AddComponent<Enemy_Health>().explosion = explosion;
		walk.seSource = enemyB.seSource = Sound(enemy, 0);
		walk.seClip = enemyB.seClip = Clip(0.5f);

		GameObject switchObject = Box(Make("Switch", 24, 0.5f));
		switchObject.layer = LayerMask.NameToLayer("Switch");
		switchObject.AddComponent<SpriteRenderer>();
		Switch gateSwitch = switchObject.AddComponent<Switch>();
		gateSwitch.usedImage = new Sprite();
		gateSwitch.seSource = Sound(switchObject, 0);
		gateSwitch.seClip = Clip(0.5f);
		GameObject gate = Box(Make("Gate", 28, 1.5f), 1, 3);
		gate.AddComponent<Rigidbody2D>().isKinematic = true;
		gate.AddComponent<Gate>().usedSwitch = switchObject;

		Box(Make("Goal", 40, 1), 1, 2).AddComponent<Goal>();
		return level;
	}

	static GameObject MakePlayer()
	{
		GameObject prefab = Engine.Prefab("Player");
		prefab.tag = "Player";
		prefab.layer = LayerMask.NameToLayer("Player");
		prefab.AddComponent<Rigidbody2D>().gravityScale = 3;
		// Its body, with its feet at its position, and a wide trigger that wakes enemies and sees
		// other players.
		Box(Box(prefab, 0.8f, 1, 0.5f), 24, 2, 0.5f, true);
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<Animator>().enabled = false;
		AudioSource sounds = Sound(prefab, 0);
		prefab.AddComponent<NetworkIdentity>();
		prefab.AddComponent<NetworkInit>();
		Player player = prefab.AddComponent<Player>();
		player.enabled = false;
		player.groundLayer = 1 << LayerMask.NameToLayer("Ground");
		player.seSource = sounds;
		player.seClip = player.seClip2 = player.seClip3 = player.seClip4 = Clip(0.5f);
		prefab.AddComponent<Player_Health>();
		prefab.AddComponent<Player_Death>();
		Make("PlayerCenter", parent: prefab).AddComponent<PlayerCenter>();
		GameObject badge = Make("Badge", 0, 1.5f, prefab);
		badge.AddComponent<SpriteRenderer>();
		IDManager idManager = badge.AddComponent<IDManager>();
		idManager.second = new Sprite();
		idManager.third = new Sprite();
		idManager.force = new Sprite();

		GameObject bullet = Engine.Prefab("Bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<BulletScript>();
		bullet.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(bullet, 0.1f, 0.1f, 0, true);
		bullet.AddComponent<SpriteRenderer>();
		bullet.AddComponent<NetworkIdentity>();
		player.bullet = bullet;
		return prefab;
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Box(GameObject go, float width = 1, float height = 1, float offsetY = 0, bool trigger = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0, offsetY);
		box.isTrigger = trigger;
		return go;
	}

	// A blank placeholder for a sound of this length in seconds.
	public static AudioClip Clip(float seconds) => new AudioClip { length = seconds };

	// An AudioSource with a clip of this length (none for 0), which a prefab's clone plays as it
	// joins the scene.
	static AudioSource Sound(GameObject go, float seconds)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = seconds > 0 ? Clip(seconds) : null;
		return source;
	}
}
