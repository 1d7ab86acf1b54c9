/*
 * Checks the local player made by Play.Host: walking and the camera, jumps from ground and ramp,
 * shots, stomps, hurt and blink layers, warps, game clear, game over and the camera script. Each
 * test sets positions or keys, steps frames and checks velocities, scales, layers and health.
 * Static flags such as Goal.gameClear are set by some tests and put back by Play.Build at the
 * start of the next.
 */
using UnityEngine;
using Xunit;

// What the local player does and what befalls it.
public class PlayerTests
{
	[Fact]
	public void WalkMovesFlipsAndTakesTheCameraAlong()
	{
		Player player = Play.Host();
		Transform camera = Play.Level.Camera.transform;
		Input.Hold("right");
		Play.Steps(10);
		// Ten frames of right give x 0.8, so the player moves 0.08 a frame at speed 4; the camera
		// keeps 0.9 to 1 ahead.
		Assert.Equal(0.8f, player.transform.position.x, 3);
		Assert.Equal(4, player.rigidbody2D.velocity.x);
		Assert.Equal(1, player.transform.localScale.x);
		Assert.InRange(camera.position.x - player.transform.position.x, 0.9f, 1);
		Input.Hold("left");
		Play.Steps(5);
		Assert.Equal(-4, player.rigidbody2D.velocity.x);
		Assert.Equal(-1, player.transform.localScale.x);
		// A press of no keys releases everything for a frame, and the walk speed drops to 0 at
		// once.
		Play.Press();
		Assert.Equal(0, player.rigidbody2D.velocity.x);

		player.transform.position = new Vector3(0, 10, 0);
		Engine.Step();
		// Moved up to y 10, the player is followed at once by the camera, 2 below it.
		Assert.Equal(player.transform.position.y - 2, camera.position.y, 3);
		Play.Steps(100);
		// After the player falls back, the camera stays between 3 and 3.5 instead of following it
		// down.
		Assert.InRange(camera.position.y, 3, 3.5f);
	}

	[Fact]
	public void JumpOnlyFromTheGroundAndHigherFromARamp()
	{
		Player player = Play.Host();
		Rigidbody2D body = player.rigidbody2D;
		// A jump from the ground sets the upward speed to 14 and plays the jump sound.
		Play.Press("z");
		Assert.Equal(14, body.velocity.y, 3);
		Assert.True(player.seSource.isPlaying);
		Play.Steps(30);
		float falling = body.velocity.y;
		// Thirty frames later the player is in the air, so z adds nothing and the fall goes on.
		Play.Press("z");
		Assert.True(body.velocity.y < falling);

		// Only the right-hand probe reaches the ground's left end at x -20.
		player.transform.position = new Vector3(-20.3f, 0, 0);
		// Sixty frames let it land at the ledge before jumping.
		Play.Steps(60);
		Play.Press("z");
		Assert.Equal(14, body.velocity.y, 3);

		// A ramp box at x 5; the player drops onto it from y 3, and the loop stops on the frame
		// the ramp's sound starts.
		GameObject ramp = Play.Box("Ramp", 5);
		JumpRamp jumpRamp = ramp.AddComponent<JumpRamp>();
		jumpRamp.seSource = ramp.AddComponent<AudioSource>();
		jumpRamp.seClip = Level.Clip(1);
		player.transform.position = new Vector3(5, 3, 0);
		for (int i = 0; i < 60 && !jumpRamp.seSource.isPlaying; i++)
			Engine.Step();
		// The ramp's jump is 21, one and a half times the ground jump of 14.
		Assert.Equal(21, body.velocity.y, 3);
	}

	[Fact]
	public void ShotFliesTheWayThePlayerFacesAndGrowsWithPlayersTouching()
	{
		Player player = Play.Host();
		// The second player joins at the host's own position, so the two touch and the shot is the
		// big one.
		Player second = Play.Join("Player2", 0);
		Play.Press("left");
		Play.Press("x");
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		// The shot appears 0.6 above the player and takes one of its bullets.
		Assert.Equal(0.6f, bullet.transform.position.y - player.transform.position.y, 3);
		Assert.Equal(1, player.bulletCount);
		Engine.Step();
		// Facing left, it flies at -10 with a scale of -3 and the big bullet layer.
		Assert.Equal(-10, bullet.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(-3, bullet.transform.localScale.x);
		Assert.Equal(LayerMask.NameToLayer("BigBullet"), bullet.layer);
		Play.Steps(70);
		// Seventy frames later the shot is gone and the bullet comes back; == null holds for a
		// destroyed object.
		Assert.True(bullet == null);
		Assert.Equal(2, player.bulletCount);
		// The other player's shot comes back to that player.
		Play.Command(second, "CmdShot");
		// After 71 frames the second player's count is back to 2 and the host's is untouched.
		Play.Steps(71);
		Assert.Equal(2, second.bulletCount);
		Assert.Equal(2, player.bulletCount);
	}

	[Fact]
	public void StompBouncesFlattensAndFinallyExplodesTheEnemy()
	{
		Player player = Play.Host();
		GameObject enemy = GameObject.Find("EnemyB1");
		Enemy_Health health = enemy.GetComponent<Enemy_Health>();
		CircleCollider2D circle = enemy.GetComponent<CircleCollider2D>();
		health.health = 150;
		// Three stomps take 50 each from 150; the circle collider's offset after each is 0.8, then
		// 1, then 1.
		foreach (float offset in new[] { 0.8f, 1, 1 })
		{
			int before = health.health;
			// The enemy's top is its y plus the circle's offset and radius, scaled by its y scale;
			// the player starts 0.05 above that, falling at 1.
			float top = enemy.transform.position.y + (circle.offset.y + circle.radius) * enemy.transform.localScale.y;
			player.transform.position = new Vector3(enemy.transform.position.x, top + 0.05f, 0);
			player.rigidbody2D.velocity = new Vector2(0, -1);
			// Waits up to 30 frames for the stomp to land.
			for (int i = 0; i < 30 && health.health == before; i++)
				Engine.Step();
			Assert.Equal(before - 50, health.health);
			Assert.True(player.rigidbody2D.velocity.y > 0);
			Assert.Equal(offset, circle.offset.y);
		}
		// After the third stomp the enemy is destroyed with its y scale flattened to 0.6, and the
		// explosion it leaves is gone within 50 frames.
		Assert.Equal(0.6f, enemy.transform.localScale.y);
		Assert.True(enemy == null);
		GameObject explosion = GameObject.Find("Explosion(Clone)");
		Assert.NotNull(explosion);
		Play.Steps(50);
		Assert.True(explosion == null);
		// Stomping costs the player nothing.
		Assert.Equal(100, player.GetComponent<Player_Health>().health);
		// Damage commands naming a thing that is not an enemy, or nothing in the scene, run
		// without throwing.
		Play.Command(player, "CmdEnemyDamage", "Ground", 50);
		Play.Command(player, "CmdEnemyDamage", "nothing", 50);
	}

	[Fact]
	public void TouchingEnemiesAndNeedlesHurtsAndBlinks()
	{
		Play.Build();
		GameObject needle = Play.Box("Needle1", 30, "Needle");
		needle.AddComponent<Needle>();
		GameObject enemy1 = Play.Box("Enemy1", 34, "Enemy");
		enemy1.AddComponent<Enemy1Script>();
		GameObject enemy2 = Play.Box("Enemy2", 38, "Enemy");
		enemy2.AddComponent<Enemy2Script>();
		GameObject enemy3 = Play.Box("Enemy3", 42, "Enemy");
		enemy3.AddComponent<Enemy3Script>();
		// Host without a new build keeps the boxes just added.
		Player player = Play.Host(false);
		Player_Health health = player.GetComponent<Player_Health>();
		int damageLayer = LayerMask.NameToLayer("PlayerDamage");

		// Each hit waits 60 frames so the blink from the last hit has ended, then touches the
		// thing.
		void Hit(GameObject thing, int expected)
		{
			Play.Steps(60);
			Play.Touch(player, thing);
			Assert.Equal(expected, health.health);
		}
		// The needle takes 50 of 100 and puts the player on the PlayerDamage layer.
		Hit(needle, 50);
		Assert.Equal(damageLayer, player.gameObject.layer);
		// While on that layer, touching Enemy1 does no harm; 60 frames later the player is back on
		// its own layer.
		Play.Touch(player, enemy1);
		Assert.Equal(50, health.health);
		Play.Steps(60);
		Assert.Equal(LayerMask.NameToLayer("Player"), player.gameObject.layer);
		// After game clear enemies do no harm.
		Goal.gameClear = true;
		Hit(enemy2, 50);
		Goal.gameClear = false;
		// Enemy2 and Enemy3 take 10 each, and EnemyB1 brings health to 0.
		Hit(enemy2, 40);
		Hit(enemy3, 30);
		Hit(GameObject.Find("EnemyB1"), 0);
		// At 0 health the player stays on the damage layer.
		Play.Steps(60);
		Assert.Equal(damageLayer, player.gameObject.layer);

		// A Head on the Ground layer switches to PlayerDamage in its first frame and back to
		// Ground after 60.
		GameObject head = Play.Box("Head", 34);
		head.layer = LayerMask.NameToLayer("Ground");
		head.AddComponent<Rigidbody2D>().isKinematic = true;
		head.AddComponent<Head>();
		Engine.Step();
		Assert.Equal(damageLayer, head.layer);
		Play.Steps(60);
		Assert.Equal(LayerMask.NameToLayer("Ground"), head.layer);
	}

	[Fact]
	public void WarpHidesThePlayerAndBringsItOutFurtherOn()
	{
		Player player = Play.Host();
		GameObject warp = Play.Box("Warp1", 2, "Warp");
		DebugGoal goal = warp.AddComponent<DebugGoal>();
		goal.seSource = warp.AddComponent<AudioSource>();
		goal.seClip = Level.Clip(1);
		// Another player's warp leaves this player's camera where it is.
		Player other = Play.Join("Player2", 30);
		Play.Touch(other, warp);
		Play.Steps(45);
		// The other player comes out at x 82 after 45 frames while the camera stays at 1.
		Assert.Equal(82, other.transform.position.x);
		Assert.Equal(1, Play.Level.Camera.transform.position.x);
		// The touching player is hidden, the warp sound plays and the warp moves to the Warp
		// layer.
		Play.Touch(player, warp);
		Assert.False(player.GetComponent<Renderer>().enabled);
		Assert.True(goal.seSource.isPlaying);
		Assert.Equal(LayerMask.NameToLayer("Warp"), warp.layer);
		float largest = 0;
		// Over the next 45 frames the warp grows to about 3 and shrinks back under 1, returning to
		// layer 0.
		for (int i = 0; i < 45; i++)
		{
			Engine.Step();
			largest = System.Math.Max(largest, warp.transform.localScale.x);
		}
		Assert.InRange(largest, 2.95f, 3.1f);
		Assert.InRange(warp.transform.localScale.x, 0.85f, 1);
		Assert.Equal(0, warp.layer);
		Assert.True(player.GetComponent<Renderer>().enabled);
		// The player shows again at x 82 with the camera 1 ahead at 83.
		Assert.Equal(82, player.transform.position.x);
		Assert.Equal(83, Play.Level.Camera.transform.position.x);
	}

	[Fact]
	public void GameClearStopsMusicHarmAndInput()
	{
		Player player = Play.Host();
		// A ClearZone trigger at the origin, where the player stands, blocks shots and jumps.
		new GameObject("ClearZone") { tag = "ClearZone" }.AddComponent<BoxCollider2D>().isTrigger = true;
		Engine.Step();
		Play.Press("x");
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Play.Press("z");
		Assert.Equal(0, player.rigidbody2D.velocity.y);

		AudioSource music = GameObject.Find("BGM").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// With cleari 1, touching the goal sets the game clear and stops the music.
		player.cleari = 1;
		Play.Touch(player, GameObject.Find("Goal"));
		Assert.True(Goal.gameClear);
		Assert.False(music.isPlaying);
		player.transform.position = new Vector3(45, 0, 0);
		Input.Hold("left");
		Play.Steps(5);
		// Holding left after the clear still walks the player right at 4.
		Assert.Equal(4, player.rigidbody2D.velocity.x);
		player.cleari = 0;
		Play.Steps(2);
		// With cleari back at 0 the player rises faster than 10 within two frames.
		Assert.True(player.rigidbody2D.velocity.y > 10);
	}

	[Fact]
	public void GameOverStopsThePlayerAndPlaysItsClipOnce()
	{
		Player player = Play.Host();
		BGM bgm = GameObject.Find("BGM").GetComponent<BGM>();
		// 150 damage is more than the player has, so two frames later it is game over and the
		// music source holds the BGM's own clip.
		player.GetComponent<Player_Health>().DeductHealth(150);
		Play.Steps(2);
		Assert.True(player.GetComponent<Player_Death>().gameOver);
		Assert.Same(bgm.seClip, bgm.seSource.clip);
		// The game over does not set gameOverSP, and once set from outside it stays set.
		Assert.False(Player_Death.gameOverSP);
		Player_Death.gameOverSP = true;
		Engine.Step();
		Assert.True(Player_Death.gameOverSP);

		Input.Hold("right", "z");
		Play.Steps(5);
		// Once over, walking and jumping keys move the player nowhere.
		Assert.Equal(0, player.transform.position.x);
		Assert.Equal(0, player.rigidbody2D.velocity.y);

		// Renamed BGM_net and pointed at the player, the BGM stops its sound.
		bgm.name = "BGM_net";
		bgm.bgmgo = player.gameObject;
		Engine.Step();
		Assert.False(bgm.seSource.isPlaying);
	}

	[Fact]
	public void CameraScriptPutsTheCameraOnThePlayer()
	{
		Player player = Play.Host();
		Transform camera = Play.Level.Camera.transform;
		// CameraScript puts the camera on the player's x and y each frame while keeping its z of
		// -10.
		camera.gameObject.AddComponent<CameraScript>();
		camera.position = new Vector3(1, 3, -10);
		player.transform.position = new Vector3(10, 2, 0);
		Engine.Step();
		Assert.Equal(player.transform.position.x, camera.position.x);
		Assert.Equal(player.transform.position.y, camera.position.y);
		Assert.Equal(-10, camera.position.z);
		player.transform.position = new Vector3(-5, 0, 0);
		Engine.Step();
		Assert.Equal(-5, camera.position.x);
	}
}
