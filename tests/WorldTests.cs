/*
 * Checks the level's objects against bullets made by Play.Bullet and the player made by Play.Host:
 * which bullet types are stopped by ground, blocks and enemies, which enemies each type destroys,
 * and how explosions are removed. Further tests cover the walking enemy, the item block and its
 * healing items, switches and their gates, and moving, turning and falling blocks. Objects are
 * added as boxes from Play.Box with the scripts under test, and results are read after a few
 * frames.
 */
using UnityEngine;
using Xunit;

// Bullets, enemies, items, switches and moving blocks.
public class WorldTests
{
	[Fact]
	public void BulletsStopOnGroundBlocksAndEnemiesAndDamageEnemyB()
	{
		Player player = Play.Host();
		// A Block-layer box at x 30 and an Enemy-tagged box with no script at 34; EnemyB1 gets 300
		// health to last several hits.
		Play.Box("Block1", 30).layer = LayerMask.NameToLayer("Block");
		Play.Box("Enemy1", 34, "Enemy");
		Enemy_Health health = GameObject.Find("EnemyB1").GetComponent<Enemy_Health>();
		health.health = 300;
		BulletScript onGround = Play.Bullet(player, 0, 10, 0), bigOnBlock = Play.Bullet(player, 1, 29.5f);
		BulletScript onBlock = Play.Bullet(player, 0, 29.5f), onEnemy = Play.Bullet(player, 0, 33.5f);
		Play.Steps(2);
		// Type 0 bullets are gone on touching ground, block or enemy, while a type 1 bullet on the
		// block is still there.
		Assert.True(onGround == null && onBlock == null && onEnemy == null);
		Assert.False(bigOnBlock == null);

		// At x 15.5 bullets meet EnemyB1: type 0 takes 50, from 300 to 250, and type 1 takes 100,
		// down to 150.
		Play.Bullet(player, 0, 15.5f);
		Play.Steps(2);
		Assert.Equal(250, health.health);
		BulletScript big = Play.Bullet(player, 1, 15.5f);
		Play.Steps(2);
		Assert.Equal(150, health.health);
		// Calling the bullet's damage command directly leaves health at 150.
		Play.Command(big, "CmdEnemyDamage", "EnemyB1", 50);
		Assert.Equal(150, health.health);
		// The server removes the explosion after 3 s, though its sound goes on.
		health.explosion.GetComponent<AudioSource>().clip = Level.Clip(5);
		// A type 2 bullet destroys the enemy while its explosion stays; 150 frames later the
		// explosion is gone.
		Play.Bullet(player, 2, 15.5f);
		Play.Steps(2);
		GameObject explosion = GameObject.Find("Explosion(Clone)");
		Assert.True(health == null && explosion != null);
		Play.Steps(150);
		Assert.True(explosion == null);
	}

	[Fact]
	public void EnemiesExplodeOnlyOnTheBulletsTheyYieldTo()
	{
		Player player = Play.Host();
		EnemyB enemyB = GameObject.Find("EnemyB1").GetComponent<EnemyB>();
		GameObject explosion = enemyB.GetComponent<Enemy_Health>().explosion;
		// A sound longer than the 3 s after which the server removes a spawned explosion.
		explosion.GetComponent<AudioSource>().clip = Level.Clip(5);
		enemyB.GetComponent<Enemy_Health>().health = 300;
		GameObject enemy1 = Play.Box("Enemy1", 30, "Enemy"), enemy2 = Play.Box("Enemy2", 34, "Enemy"), enemy3 = Play.Box("Enemy3", 38, "Enemy");
		enemy1.AddComponent<Enemy1Script>().explosion = explosion;
		enemy2.AddComponent<Enemy2Script>().explosion = explosion;
		enemy3.AddComponent<Enemy3Script>().explosion = explosion;
		// Type 0 bullets at each enemy and at EnemyB1: only Enemy1 is destroyed, EnemyB1 plays its
		// sound, and one explosion appears.
		foreach (float x in new[] { 29.5f, 33.5f, 37.5f, 15.5f })
			Play.Bullet(player, 0, x);
		Play.Steps(2);
		Assert.True(enemy1 == null);
		Assert.False(enemy2 == null || enemy3 == null);
		Assert.True(enemyB.seSource.isPlaying);
		// Count renames the explosion, so the next count sees only new ones.
		Assert.Equal(1, Play.Count("Explosion(Clone)"));

		// Type 1 destroys Enemy2 and type 2 destroys Enemy3, giving two more explosions.
		Play.Bullet(player, 1, 33.5f);
		Play.Bullet(player, 2, 37.5f);
		Play.Steps(2);
		Assert.True(enemy2 == null && enemy3 == null);
		Assert.Equal(2, Play.Count("Explosion(Clone)"));
		// Enemy3's explosion is not spawned, so it stays until its sound ends.
		Play.Steps(150);
		// All three now carry the counted name, and after 150 frames one is left.
		Assert.Equal(1, Play.Count("counted Explosion(Clone)"));
	}

	[Fact]
	public void WalkingEnemyWakesWalksAndTurnsAtAWall()
	{
		Player player = Play.Host();
		EnemyWalk walk = GameObject.Find("EnemyB1").GetComponent<EnemyWalk>();
		Rigidbody2D body = walk.GetComponent<Rigidbody2D>();
		// A wall left of EnemyB1 at 14.5; with the player far away the enemy stands still.
		Play.Box("Wall", 14.5f);
		Play.Steps(5);
		Assert.Equal(0, body.velocity.x);
		// With the player at x 5 it wakes and walks at -1, then at the wall it turns to speed 1
		// with x scale -1.
		player.transform.position = new Vector3(5, 0, 0);
		Play.Steps(2);
		Assert.Equal(-1, body.velocity.x);
		Play.Steps(30);
		Assert.Equal(1, walk.speed);
		Assert.Equal(-1, walk.transform.localScale.x);

		Assert.False(walk.seSource.isPlaying);
		// Setting speed -5 starts its sound in one frame; once stopped, the next frame does not
		// start it again.
		walk.speed = -5;
		Engine.Step();
		Assert.True(walk.seSource.isPlaying);
		walk.seSource.Stop();
		Engine.Step();
		Assert.False(walk.seSource.isPlaying);
	}

	[Fact]
	public void ItemBlockGivesItemsThatHealThePlayer()
	{
		Player player = Play.Host();
		GameObject block = GameObject.Find("ItemBlock");
		// A bullet at (3.5, 2.5) hits the item block: it shrinks to 0, its collider goes off, its
		// sound plays and four items appear; it is gone 25 frames later.
		Play.Bullet(player, 0, 3.5f, 2.5f);
		Play.Steps(2);
		Assert.Equal(0, block.transform.localScale.x);
		Assert.False(block.GetComponent<BoxCollider2D>().enabled);
		Assert.True(block.GetComponent<ItemBlock>().seSource.isPlaying);
		Assert.Equal(4, Play.Count("Item(Clone)"));
		Play.Steps(25);
		Assert.True(block == null);

		// Count renamed the items, so one is found by the counted name; standing 1.4 below it
		// picks it up and heals the player from 100 to 150.
		GameObject item = GameObject.Find("counted Item(Clone)");
		player.transform.position = item.transform.position - new Vector3(0, 1.4f, 0);
		Engine.Step();
		Assert.Equal(150, player.GetComponent<Player_Health>().health);
		// The picked item shrinks to 0, loses its collider and is gone 25 frames later.
		Assert.Equal(0, item.transform.localScale.x);
		Assert.False(item.GetComponent<CircleCollider2D>().enabled);
		Play.Steps(25);
		Assert.True(item == null);

		LifeScript life = GameObject.Find("Health").GetComponent<LifeScript>();
		// CmdLifeDown for the player with 30 leaves the health bar 70 high.
		life.CmdLifeDown("Player(Clone)", 30);
		Assert.Equal(70, life.rt.sizeDelta.y);
	}

	[Fact]
	public void SwitchesRaiseTheirGates()
	{
		Player player = Play.Host();
		GameObject gate = GameObject.Find("Gate");
		Switch gateSwitch = GameObject.Find("Switch").GetComponent<Switch>();
		// A bullet at x 23.5 hits the switch, which shows its used image and plays its sound;
		// within 60 frames the gate has risen to y 3.5 and stopped.
		Play.Bullet(player, 0, 23.5f);
		Play.Steps(2);
		Assert.Same(gateSwitch.usedImage, gateSwitch.GetComponent<SpriteRenderer>().sprite);
		Assert.True(gateSwitch.seSource.isPlaying);
		Play.Steps(60);
		Assert.Equal(3.5f, gate.transform.position.y, 3);
		Assert.Equal(0, gate.GetComponent<Rigidbody2D>().velocity.y);

		// A MultiSwitch box at 34 opening a MultiGate at 36, both added here.
		GameObject multi = Play.Box("MultiSwitch", 34), multiGate = Play.Box("MultiGate", 36);
		multi.AddComponent<SpriteRenderer>();
		MultiSwitch multiSwitch = multi.AddComponent<MultiSwitch>();
		multiSwitch.seSource = multi.AddComponent<AudioSource>();
		multiGate.AddComponent<Rigidbody2D>().isKinematic = true;
		multiGate.AddComponent<MultiGate>().usedSwitch = multi;
		// A type 0 bullet does not work the multi switch; a type 1 does, and the gate rises from
		// 0.5 to 2.5.
		Play.Bullet(player, 0, 33.5f);
		Play.Steps(2);
		Assert.False(multiSwitch.used);
		Play.Bullet(player, 1, 33.5f);
		Play.Steps(60);
		Assert.True(multiSwitch.used);
		Assert.Equal(2.5f, multiGate.transform.position.y, 3);
	}

	[Fact]
	public void BlocksMoveTurnAndFall()
	{
		Play.Build();
		// An air block, an air enemy and a falling block at y 3 with a Player-tagged box standing
		// on it, each added here.
		GameObject air = Play.Box("AirBlock1", 50), airEnemy = Play.Box("AirEnemy1", 60), fall = Play.Box("FallBlock1", 70);
		air.AddComponent<Rigidbody2D>();
		air.AddComponent<AirBlock>().turnTime = 10;
		airEnemy.AddComponent<Rigidbody2D>();
		airEnemy.AddComponent<AirEnemy>().turnTime = 10;
		fall.transform.position = new Vector3(70, 3, 0);
		fall.AddComponent<Rigidbody2D>().isKinematic = true;
		fall.AddComponent<FallBlock>();
		Play.Box("Stander", 70, "Player").transform.position = new Vector3(70, 4, 0);

		Play.Steps(5);
		// After 5 frames the air block moves right at 1, the air enemy up at 1 on the AirEnemy
		// layer, and the stood-on fall block drops at 2; ten frames on, both movers have turned.
		Assert.Equal(new Vector2(1, 0), air.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(new Vector2(0, 1), airEnemy.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(LayerMask.NameToLayer("AirEnemy"), airEnemy.layer);
		Assert.Equal(-2, fall.GetComponent<Rigidbody2D>().velocity.y);
		Play.Steps(10);
		Assert.Equal(-1, air.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(-1, airEnemy.GetComponent<Rigidbody2D>().velocity.y);

		// The falling block may go no lower than 8 below the camera, with 0.05 to spare, and
		// within 400 frames it is back at its start of (70, 3).
		float bottom = Play.Level.Camera.transform.position.y - 8;
		for (int i = 0; i < 400 && fall.transform.position.y != 3; i++)
		{
			Assert.True(fall.transform.position.y >= bottom - 0.05f);
			Engine.Step();
		}
		Assert.Equal(new Vector3(70, 3, 0), fall.transform.position);
	}
}
