/*
 * Enemy that the server blows up when a large enough player bullet hits it, and that damages
 * players who walk into it. A qualifying hit first asks the server to spawn a networked explosion
 * at this enemy's position, then destroys the enemy locally. Touching a player who is not falling,
 * not on the PlayerDamage layer, and only while Goal.gameClear is false sends that player's object
 * name to the server, which looks the player up and deducts health. A falling player takes no
 * damage; only the contact sound plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Enemy2Script : NetworkBehaviour
{
    private const string MAIN_CAMERA_TAG_NAME = "MainCamera"; // カメラのタグ名
    private Rigidbody2D rigidbody2D;
    public int speed = -1;    // 移動スピード

    public GameObject explosion;
    public GameObject item;
    public LifeScript lifeScript;
    public int attackPoint = 10;


    // カメラから見えているかどうか
    private bool _isRendered = false;

    public AudioSource seSource;

    public AudioClip seClip;

    // Use this for initialization
    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();

    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        // Only bullets whose playerBulletType is 1 or more count; other trigger contacts are only
        // logged.
        if (col.tag == "Bullet" && col.gameObject.GetComponent<BulletScript>().playerBulletType >= 1)
        {
            // The command is issued before the local destroy, so the explosion is placed at this
            // enemy's position while it still exists.
            CmdEnemyExplosion();
            EnemyDestroy();
        }
        else
        {
            Debug.Log("No game object called wibble found");
        }
    }

    private void EnemyDestroy()
    {
        Destroy(this.gameObject);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player"&&col.gameObject.GetComponent<Player>().isFalling == false && col.gameObject.layer != LayerMask.NameToLayer("PlayerDamage") && Goal.gameClear == false)
        {
            // The server finds the player by this object name with GameObject.Find, so each player
            // object needs a distinct name.
            string UniqueID = col.transform.name;
            CmdPlayerDamage(UniqueID, attackPoint);
        }
        else if (col.gameObject.tag == "Player"&&col.gameObject.GetComponent<Player>().isFalling == true)
        {
            Debug.Log("何もしなくてよい　音は鳴らす");
            seSource.PlayOneShot(seClip);
        }
    }

    [Command]
    void CmdEnemyExplosion()
    {
        var boom = Instantiate(explosion);
        boom.transform.position = this.gameObject.transform.position;
        NetworkServer.Spawn(boom);
        // The spawned explosion is removed from all clients after 3 seconds; the network manager
        // runs the wait, as this enemy is destroyed right after.
        NetworkManager.singleton.StartCoroutine(DestroyExplosion(boom));
    }

    /// <summary>
    /// Runs on the server only; after 3 seconds NetworkServer.Destroy removes the explosion from
    /// every client.
    /// </summary>
    [Server]
    IEnumerator DestroyExplosion(GameObject explosion)
    {
        yield return new WaitForSeconds(3.0f);
        NetworkServer.Destroy(explosion);
    }

    [Command]
    void CmdPlayerDamage(string uniqueID, int dmg)
    {
        // A name that finds nothing, or finds an object not tagged Player, ends the command with
        // no damage.
        GameObject target = GameObject.Find(uniqueID);
        if (target == null || target.tag != "Player")
        {
            return;
        }
        Player_Health health = target.GetComponent<Player_Health>();
        if (health == null)
        {
            return;
        }
        // The amount deducted is this enemy's attackPoint field.
        health.DeductHealth(attackPoint);
    }
}
