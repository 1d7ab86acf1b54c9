/*
 * Enemy that is destroyed by player bullets with playerBulletType of 1 or more and that damages
 * players on contact. The damage path matches the networked pattern: the client sends the touched
 * player's object name to the server, which finds that player and deducts health. The explosion
 * here is a plain local Instantiate, not spawned over the network.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Enemy3Script : NetworkBehaviour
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

    // Use this for initialization
    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        // Any other trigger contact, including weaker bullets, only logs a message.
        if (col.tag == "Bullet" && col.gameObject.GetComponent<BulletScript>().playerBulletType >= 1)
        {
            EnemyDestroy();
        }
        else
        {
            Debug.Log("No game object called wibble found");
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player"&&col.gameObject.GetComponent<Player>().isFalling == false && col.gameObject.layer != LayerMask.NameToLayer("PlayerDamage") && Goal.gameClear == false)
        {
            // The player's object name is the lookup key on the server, so player names must be
            // distinct.
            string UniqueID = col.transform.name;
            CmdTellServerWhoWasShot(UniqueID, attackPoint);

            Debug.Log("ダメージ");


        }
        else if (col.gameObject.tag == "Player"&&col.gameObject.GetComponent<Player>().isFalling == true)
        {

        }
    }

    private void EnemyDestroy()
    {


        // The explosion copies this enemy's position and rotation before the enemy is removed.
        Instantiate(explosion, transform.position, transform.rotation);
        Destroy(this.gameObject);

    }

    [Command]
    void CmdTellServerWhoWasShot(string uniqueID, int dmg)
    {
        // Missing targets or objects without the Player tag end the command silently.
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
        // Deducts this enemy's attackPoint field.
        health.DeductHealth(attackPoint);
    }
}
