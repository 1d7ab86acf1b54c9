/*
 * Moves a networked bullet, styles it by the firing player's bullet type, and destroys it after a
 * time limit or a hit. Start reads the synced player, facing and type, sets velocity through
 * CmdShotVector, then restyles types 1 to 3. OnTriggerEnter2D picks what to do from the hit
 * object's layer or tag and the type. Damage goes to the server through CmdEnemyDamage, which
 * checks the amount against DamageForBulletType. Every destroy path here uses BulletDestroy, which
 * gives one shot back to the firing Player.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BulletScript : NetworkBehaviour
{
    // The player that fired it, set by CmdShot.
    [SyncVar]
    public GameObject player;
    Player playerScript;

    [SyncVar]
    public int playerScaleX;

    [SyncVar]
    public int playerBulletType;
    
    // バレットのスピード
    int speed = 10;

    void Start()
    {
        if(!isLocalPlayer)
        {
            Debug.Log("ショット" + GetComponent<NetworkIdentity>().netId);
            playerScript = player.GetComponent<Player>();
            // Runs before the type branch, so for types 1 to 3 its scale is replaced; type 0 keeps
            // playerScaleX by 1.
            CmdShotVector();
            Renderer renderer = gameObject.GetComponent<Renderer>();
            if(playerBulletType == 1)
            {
                renderer.material.color = new Color(1, 0, 0, 1);//1stのとき
                transform.localScale = new Vector2(playerScaleX * 3, 3);
                gameObject.layer = LayerMask.NameToLayer("BigBullet");
            }else if(playerBulletType == 2){
                renderer.material.color = new Color(0, 1, 1, 1);//2ndのとき
                transform.localScale = new Vector2(playerScaleX * 6, 6);
                gameObject.layer = LayerMask.NameToLayer("BigBullet");
            }else if(playerBulletType == 3)
            {
                renderer.material.color = new Color(1, 1, 1, 1);//3rtのとき
                transform.localScale = new Vector2(playerScaleX * 10, 10);
                gameObject.layer = LayerMask.NameToLayer("BigBullet");
            }
        }
    }

    //バレットの生成
    void CmdShotVector()
    {
        Rigidbody2D rbody = GetComponent<Rigidbody2D>();
        rbody.velocity = new Vector2(speed * playerScaleX, rbody.velocity.y);
        transform.localScale = new Vector3(playerScaleX, 1, 1);

        // If nothing is hit first, the bullet is removed after 1.4 seconds, which is about 14
        // units at speed 10.
        Invoke("BulletDestroy", 1.4f);
    }

     void OnTriggerEnter2D(Collider2D col)
     {
         //障害物や、地面に当たる時。タイプによって処理が分岐する
         if(col.gameObject.layer == LayerMask.NameToLayer("Ground") 
         || col.gameObject.layer == LayerMask.NameToLayer("Switch")
         || col.gameObject.layer == LayerMask.NameToLayer("Block") && playerBulletType == 0)
         {
             // Because && binds before ||, Ground and Switch end any bullet type, while Block ends
             // only type 0.
             BulletDestroy();
         }

         //敵に当たる時。タイプによって処理が分岐する
         if(col.gameObject.tag == "Enemy" && playerBulletType == 0)
         {
             BulletDestroy();
         }

        if(col.gameObject.tag == "EnemyB" && playerBulletType == 0)
        {
            string unitID = col.transform.name;
            CmdEnemyDamage(unitID, 50);
            BulletDestroy();
        }else if(col.gameObject.tag == "EnemyB" && playerBulletType == 1)
        {
            string unitID = col.transform.name;
            CmdEnemyDamage(unitID, 100);
            BulletDestroy();
        }else if(col.gameObject.tag == "EnemyB" && playerBulletType > 1)
        {
            string unitID = col.transform.name;
            CmdEnemyDamage(unitID, 150);
            BulletDestroy();
        }
     }

    void BulletDestroy()
    {
        // The shot is counted back on the Player that fired it.
        playerScript.bulletCount++;
        Debug.Log(playerScript.bulletCount);
        Destroy(gameObject);
    }

    [Command]
    void CmdEnemyDamage(string uniqueID, int dmg)
    {
        // Rejects any amount that does not match the synced type, such as 50 from a type 1 bullet.
        if(dmg != DamageForBulletType(playerBulletType))
        {
            return;
        }

        GameObject enemy = GameObject.Find(uniqueID);
        if(enemy == null || enemy.tag != "EnemyB")
        {
            return;
        }

        Enemy_Health enemyHealth = enemy.GetComponent<Enemy_Health>();
        if(enemyHealth == null)
        {
            return;
        }
        enemyHealth.DeductHealth(dmg);
    }

    //タイプごとのダメージ量
    private static int DamageForBulletType(int bulletType)
    {
        if(bulletType == 0) return 50;
        if(bulletType == 1) return 100;
        if(bulletType > 1) return 150;
        // Negative types give -1, which none of the calls here send, so their damage is always
        // rejected.
        return -1;
    }

}
