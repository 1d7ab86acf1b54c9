/*
 * Runs a networked 2D platformer character on Unity's UNet layer: Update sets animator jump and
 * fall flags on every copy, and for the local player it also scrolls the camera vertically,
 * linecasts for ground, and turns Z and X presses into jumps and server-side shots. FixedUpdate
 * applies horizontal movement and camera follow, and after the static goal flag is set it either
 * runs right or jumps. Collision and trigger callbacks feed shared state. These include the hit
 * layer, the count of touching players in bulletType, the warp flag consumed by Update, and the
 * screen-edge markers for other players. Enemy effects and bullets are requested through Command
 * methods that execute on the server's copy of this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;


/// <summary>
/// Expects Animator, Rigidbody2D, Renderer, Player_Health and Player_Death on the same object, and
/// scene objects named GameManager, MultiLife, MultiLife1, GameClear and the eight Left/Right
/// markers; Start and later callbacks look these up and throw NullReferenceException if one is
/// missing.
/// </summary>
public class Player : NetworkBehaviour
{
    /// <summary>
    /// GameObject.Find matches by object name, not by tag, so the scene needs an object literally
    /// named by this constant.
    /// </summary>
    private const string MAIN_CAMERA_TAG_NAME = "MainCamera";
    private GameObject mainCamera;
    public LayerMask groundLayer;
    public GameObject bullet;
    public GameObject playerID;
    public GameObject playerID2;
    public GameObject multiBullet;
    public GameObject goal;
    public Rigidbody2D rigidbody2D;
    Animator anim;
    bool isGroundedCenter;
    bool isGroundedRight;
    bool isGroundedLeft;
    new Renderer renderer;
    public AudioSource seSource;
    public AudioClip seClip;
    public AudioClip seClip2;
    public AudioClip seClip3;
    public AudioClip seClip4;
    /// <summary>
    /// Given to AddForce for a jump, and halved for the bounce after stomping an enemy (350 with
    /// the default).
    /// </summary>
    public float jumpPower = 700;
    public float speed = 4;
    public float x;
    [SyncVar]
    public Vector2 synctemp;
    public bool isJumping;
    public bool isFalling;
    public int bulletCount = 2;
    public int attackPoint = 50;
    public LifeScript lifeScript;
    public MultiLife multiLife;
    public EnemyWalk enemyWalk;
    public GameObject unityChan;
    public GameObject explosion;
    public Text gameClearText;
    bool gameClear;
    Player_Health healthScript;
    /// <summary>
    /// Set to 50 in Start; used as the stomp damage and as the upper clamp in the server commands,
    /// where the server's own copy of this field applies.
    /// </summary>
    int damage;

    /// <summary>
    /// Incremented on each collision entering with a Player-tagged object and decremented on exit,
    /// so it counts players currently in contact; it picks the shot sound and is handed to each
    /// bullet.
    /// </summary>
    public int bulletType;
    GameObject _child;
    [SyncVar]
    public Vector3 playerPos;
    public GameObject playerIdobj;
    public int playerId;
    public int cleari;
    public int expansionPlayer;
    public int ris;
    /// <summary>
    /// Left and Right edge markers for player ids 1 to 4; these are scene objects, so every Player
    /// instance on one machine shares them.
    /// </summary>
    public GameObject onePlayer;
    public GameObject twoPlayer;
    public GameObject threePlayer;
    public GameObject fourPlayer;
    public GameObject onePlayer2;
    public GameObject twoPlayer2;
    public GameObject threePlayer2;
    public GameObject fourPlayer2;
    /// <summary>
    /// Read from the GameManager in Start; other players read this field to choose which marker to
    /// show or hide for this player.
    /// </summary>
    public int id;
    public int head;

    void Start()
    {
        this.mainCamera = GameObject.Find(MAIN_CAMERA_TAG_NAME);
        this.anim = GetComponent<Animator>();
        rigidbody2D = GetComponent<Rigidbody2D>();

        renderer = GetComponent<Renderer>();
        healthScript = GetComponent<Player_Health>();
        enemyWalk = GetComponent<EnemyWalk>();
        multiLife = GameObject.Find("MultiLife").GetComponent<MultiLife>();

        gameClearText = GameObject.Find("GameClear").GetComponent<Text>();
        damage = 50;


        playerId = 1;
        playerIdobj = GameObject.Find("GameManager");
        // Called before id is read from the same GameManager at the end of Start, so id reflects
        // the state after this call.
        playerIdobj.GetComponent<id>().plusId(playerId);
        playerIdobj.GetComponent<UI>().transformId(transform.position.x);

        GameObject.Find("MultiLife1").GetComponent<txstMulti>().txstM = true;




        //4人処理
        onePlayer = GameObject.Find("Left1p");
        twoPlayer = GameObject.Find("Left2p");
        threePlayer = GameObject.Find("Left3p");
        fourPlayer = GameObject.Find("Left4p");
        onePlayer2 = GameObject.Find("Right1p");
        twoPlayer2 = GameObject.Find("Right2p");
        threePlayer2 = GameObject.Find("Right3p");
        fourPlayer2 = GameObject.Find("Right4p");

        // Start runs on every copy, remote ones included, so each copy reads the GameManager value
        // held on that machine when it starts.
        id = GameObject.Find("GameManager").GetComponent<id>().idPlyer;


    }

    void Update()
    {
        //プレイヤーのジャンプ状態をアニメーターの移行条件に設定
        float velocityY = this.rigidbody2D.velocity.y;

        // The ±0.1 dead zone keeps small jitter from counting; a vertical speed of 0.05 sets
        // neither flag. This runs before the isLocalPlayer check, so every copy drives its own
        // animator.
        this.isJumping = velocityY > 0.1f;
        this.isFalling = velocityY < -0.1f;

        this.anim.SetBool("isJumping", this.isJumping);
        this.anim.SetBool("isFalling", this.isFalling);


         if (isLocalPlayer)
            {
                    // Camera follows upward once the player is more than 2 above it: player y 10
                    // with camera y 7 moves the camera to 8.
                    if (this.transform.position.y > mainCamera.transform.position.y + 2)
                    {
                        Vector3 temp = mainCamera.transform.position;
                        temp.y = this.transform.position.y - 2;
                        mainCamera.transform.position = temp;
                    }

                    // Follows downward once the player is more than 3 below, but only while the
                    // camera is above 2; camera 10 with player 6 moves it to 9. A single step can
                    // still drop it under 2, as player -5 gives camera -2.
                    if (this.transform.position.y < mainCamera.transform.position.y - 3)
                    {
                        if (mainCamera.transform.position.y > 2)
                        {
                            Vector3 temp = mainCamera.transform.position;
                            temp.y = this.transform.position.y + 3;
                            mainCamera.transform.position = temp;
                        }
                    }

                    // Three linecasts run from 1 unit above the pivot to 0.05 below it, straight
                    // down and slanted 1 unit right and left; a hit on groundLayer by any of them
                    // counts as grounded.
                    this.isGroundedCenter = Physics2D.Linecast(
                        this.transform.position + this.transform.up * 1f,
                        this.transform.position - this.transform.up * 0.05f,
                        this.groundLayer
                    );

                    this.isGroundedRight = Physics2D.Linecast(
                        this.transform.position + this.transform.up * 1f,
                        this.transform.position - this.transform.up * 0.05f + this.transform.right * 1f,
                        this.groundLayer
                    );

                    this.isGroundedLeft = Physics2D.Linecast(
                        this.transform.position + this.transform.up * 1f,
                        this.transform.position - this.transform.up * 0.05f - this.transform.right * 1f,
                        this.groundLayer
                    );

                    if (gameClear == false)
                    {
                        if (GetComponent<Player_Death>().gameOver == false)
                        {
                            // A jump needs a Z press, a vertical speed not above 0.1 and any
                            // grounded flag. Clearing the flags keeps a stale true from firing the
                            // automatic post-goal jump in FixedUpdate before the next Update
                            // recasts.
                            if (Input.GetKeyDown("z") && isJumping == false)
                            {
                                if (this.isGroundedRight || this.isGroundedLeft || this.isGroundedCenter == true)
                                {
                                    this.anim.SetBool("Dash", false);
                                    this.anim.SetTrigger("Jump");
                                    isGroundedCenter = false;
                                    isGroundedRight = false;
                                    isGroundedLeft = false;
                                    this.rigidbody2D.AddForce(Vector2.up * this.jumpPower);
                                    seSource.PlayOneShot(seClip2);

                                }
                            }
                        }
                        // Unlike the jump, this reset does not check gameOver; it clears the Jump
                        // bool whenever any linecast hits ground.
                        if (isGroundedRight || isGroundedLeft || isGroundedCenter == true)
                        {
                             anim.SetBool("Jump", false);
                        }

                    }

                    

                    // gameClear is this instance's field, set by the ClearZone trigger, and is
                    // separate from the static Goal.gameClear read in FixedUpdate.
                    if (gameClear == false)
                    {
                        if (Input.GetKeyDown("x"))
                        {
                            rigidbody2D.isKinematic = false;
                            this.anim.SetTrigger("Shot");
                            // As a Command this call is sent from the local client and runs on the
                            // server's copy; the sound below plays locally at once and uses the
                            // local bulletType, while the bullet gets the server copy's value.
                            CmdShot();
                            if(bulletType == 0)
                            {
                                 seSource.PlayOneShot(seClip3);
                            }
                           else if(bulletType >= 1)
                            {
                                seSource.PlayOneShot(seClip4);
                            }
                        }
                    }
             }

        // This flag is set by wake() after a warp. On the next frame it moves the player to the
        // warp exit and, for the local player, puts the camera 1 unit ahead, at x=83. It is then
        // reset, so the move happens only once per warp.
        if (expansionPlayer == 1)
        {
            // This block sits outside the isLocalPlayer check, so any copy whose wake() has set
            // the flag is moved; only the local player also moves the camera.
            transform.position = new Vector3(82, 1, -5);
            if (isLocalPlayer)
            {
                Vector3 temp = mainCamera.transform.position;
                temp.x = transform.position.x + 1;
                mainCamera.transform.position = temp;
            }
            expansionPlayer = 0;
        }

        // Starts the longer Damage2 blink (20 cycles, 2 seconds) and resets ris to 0 so the
        // coroutine is started once rather than every frame.
        if(ris == 1)
        {
            StartCoroutine("Damage2");
            ris = 0;
        }
    }

    /// <summary>
    /// Only the local player reads input here; remote copies take no input-driven movement from
    /// this method.
    /// </summary>
    void FixedUpdate()
    {
        if (isLocalPlayer)
        {
            if (Goal.gameClear == false)
            {
                if (GetComponent<Player_Death>().gameOver == false)
                {
                    // For keyboard input the raw axis is -1, 0 or 1, so speed 4 gives a horizontal
                    // velocity of -4, 0 or 4 and localScale.x flips the sprite to face the motion.
                    this.x = Input.GetAxisRaw("Horizontal");

                    //プレイヤーが動いているとき
                    if (this.x != 0)
                    {
                        this.rigidbody2D.velocity = new Vector2(this.x * this.speed, this.rigidbody2D.velocity.y);
                        synctemp = transform.localScale;
                        synctemp.x = x;
                        transform.localScale = synctemp;
                        this.anim.SetBool("Dash", true);

                        // While moving, the camera is pushed to stay 1 unit ahead: player x 5 with
                        // camera x 5 satisfies 5 > 4 and moves the camera to 6.
                        if (transform.position.x > mainCamera.transform.position.x - 1)
                        {
                            Vector3 temp = mainCamera.transform.position;
                            temp.x = transform.position.x + 1;
                            mainCamera.transform.position = temp;
                        }

                        // When the player is more than 3 behind, the camera snaps to player+3:
                        // camera 10 with player 6.5 moves it to 9.5.
                        if (transform.position.x < mainCamera.transform.position.x - 3)
                        {
                            Vector3 temp = mainCamera.transform.position;
                            temp.x = transform.position.x + 3;
                            mainCamera.transform.position = temp;
                        }

                    }
                    //プレイヤーが止まっているとき
                    else
                    {
                        this.rigidbody2D.velocity = new Vector2(0, this.rigidbody2D.velocity.y);

                        this.anim.SetBool("Dash", false);
                    }
                }
            }
            //全員ゴールしていた場合（単純にゴールした場合）
            else
            {
                // With cleari at 1 the player keeps running right at full speed; otherwise it
                // jumps whenever the right linecast from Update reports ground, since no grounding
                // is recomputed here.
                if(cleari == 1)
                {
                    this.anim.SetBool("Dash", true);
                    this.rigidbody2D.velocity = new Vector2(this.speed, this.rigidbody2D.velocity.y);
                }
                else
                {
                    if (isGroundedRight == true)
                    {
                        this.anim.SetBool("Dash", false);
                        this.anim.SetTrigger("Jump");
                        isGroundedCenter = false;
                        isGroundedRight = false;
                        isGroundedLeft = false;
                        this.rigidbody2D.AddForce(Vector2.up * this.jumpPower);
                    }
                }
            }





        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // A stomp needs a downward speed beyond 0.1; the server finds the enemy by name, so with
        // duplicate names GameObject.Find picks whichever match it returns first.
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemyB")
        {
            if (isFalling == true)
            {
                this.rigidbody2D.AddForce(Vector2.up * jumpPower/2);
                string name = col.transform.name;
                    CmdEnemyDamage(name, damage);
  
                Debug.Log("敵を踏んでいる");
            }
        }

        // The PlayerDamage layer doubles as an invulnerability flag: a side hit starts the blink
        // only when the object is not already on it, and Damage sets it at once.
        if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemyB")
        {
            if (isFalling == false && gameObject.layer != LayerMask.NameToLayer("PlayerDamage"))
            {
                StartCoroutine("Damage");
                Debug.Log("敵に当たった");

                seSource.PlayOneShot(seClip);
            }
        }    
        
        // Two players in contact give 2, which still selects the second shot sound because that
        // branch accepts any value of 1 or more.
        if(col.gameObject.tag == "Player")
        {
            bulletType++;
            Debug.Log(bulletType);
        }


        // Returns the object to the Player layer on contact with anything other than a Block or
        // Player, unless it is on the damage layer or the child PlayerCenter reports Center as
        // true.
        if (col.gameObject.tag != "Block" && col.gameObject.tag != "Player" && gameObject.layer != LayerMask.NameToLayer("PlayerDamage") && gameObject.GetComponentInChildren<PlayerCenter>().Center == false)
        {
            gameObject.layer = LayerMask.NameToLayer("Player");
            
        }

        // GetComponentsInChildren also returns this object's own Renderer, so the whole character
        // vanishes; wake is invoked by its string name, so renaming it breaks the call without a
        // compile error.
        if (col.gameObject.tag == "Warp")
        {
            Renderer[] childRenderers = GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
            Invoke("wake", 0.8f);
        }

    }

    /// <summary>
    /// Re-shows every renderer hidden by the warp and raises the flag Update consumes on the next
    /// frame.
    /// </summary>
    void wake()
    {

        Renderer[] childRenderers = GetComponentsInChildren<Renderer>();
        foreach (var childRenderer in childRenderers)
        {
            childRenderer.enabled = true;
        }
        expansionPlayer = 1;
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            bulletType--;
            Debug.Log(bulletType);
        }
    }

    /// <summary>
    /// Needle contact is checked on every contact step, so while the player stays on it a new
    /// 1-second blink starts as soon as the previous one restores the Player layer.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Needle")
        {
            if (gameObject.layer != LayerMask.NameToLayer("PlayerDamage"))
            {
                StartCoroutine("Damage");

                seSource.PlayOneShot(seClip);
            }
        }

        if (col.gameObject.tag == "Block")
        {
            if (gameObject.layer == LayerMask.NameToLayer("PlayerCenter"))
            {
                gameObject.layer = LayerMask.NameToLayer("PlayerCenter");
            }
        }

    }


    /// <summary>
    /// The enemy name is sent to the server, which only sets a flag on the matching enemy; a
    /// ClearZone hit disables jumping and shooting in Update through the local gameClear field.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        //敵と接触したら敵を動かす
        if (col.tag == "Enemy" || col.tag == "EnemyB")
        {
            string name = col.transform.name;
                CmdEnemyMove(name);
        }

        if(col.tag == "ClearZone")
        {
             gameClear = true;
        }

        if (col.tag == "Player")
        {
            string name = col.transform.name;

            // Hides both markers for the touched player's id, whatever side that player is on.
            HidePlayerMarkers(name);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
       


        if (other.tag == "Player")
        {
            string name = other.transform.name;

            ShowPlayerMarker(name);
            Debug.Log("離れたzzs");
        }
    }


    /// <summary>
    /// Acts only on the local player's copy: the marker for the other player's id appears only when
    /// that player is more than 10 units away. Self x 20 with other x 8 shows the Left marker; at x
    /// 15 neither appears. Ids outside 1 to 4 match no branch.
    /// </summary>
    void ShowPlayerMarker(string uniqueID)
    {
        

            if (isLocalPlayer)
            {
                int otherId;
                // Looks the other player up by object name; a missing object makes the next
                // GetComponent throw NullReferenceException.
                GameObject obj = GameObject.Find(uniqueID);
                otherId = obj.GetComponent<Player>().id;

                if (otherId == 1)
                {

                    if (obj.transform.position.x < transform.position.x)
                    {
                        if (obj.transform.position.x < transform.position.x - 10)
                        {
                            Renderer[] childRenderers = onePlayer.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 1)
                {
                    if (obj.transform.position.x > transform.position.x)
                    {
                        if (obj.transform.position.x > transform.position.x + 10)
                        {
                            Renderer[] childRenderers = onePlayer2.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 2)
                {
                    if (obj.transform.position.x < transform.position.x)
                    {
                        if (obj.transform.position.x < transform.position.x - 10)
                        {
                            Renderer[] childRenderers = twoPlayer.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 2)
                {
                    if (obj.transform.position.x > transform.position.x)
                    {
                        if (obj.transform.position.x > transform.position.x + 10)
                        {
                            Renderer[] childRenderers = twoPlayer2.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 3)
                {
                    if (obj.transform.position.x < transform.position.x)
                    {
                        if (obj.transform.position.x < transform.position.x - 10)
                        {
                            Renderer[] childRenderers = threePlayer.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 3)
                {
                    if (obj.transform.position.x > transform.position.x)
                    {
                        if (obj.transform.position.x > transform.position.x + 10)
                        {
                            Renderer[] childRenderers = threePlayer2.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 4)
                {
                    if (obj.transform.position.x < transform.position.x)
                    {
                        if (obj.transform.position.x < transform.position.x - 10)
                        {
                            Renderer[] childRenderers = fourPlayer.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }

                if (otherId == 4)
                {
                    if (obj.transform.position.x > transform.position.x)
                    {
                        if (obj.transform.position.x > transform.position.x + 10)
                        {
                            Renderer[] childRenderers = fourPlayer2.GetComponentsInChildren<Renderer>();
                            foreach (var childRenderer in childRenderers)
                            {
                                childRenderer.enabled = true;
                            }
                        }
                    }
                }
            }

    }


    /// <summary>
    /// Has no isLocalPlayer check, so a trigger on any copy hides the shared markers on that
    /// machine.
    /// </summary>
    void HidePlayerMarkers(string uniqueID)
    {

        int otherId;
        GameObject obj = GameObject.Find(uniqueID);
        otherId = obj.GetComponent<Player>().id;


        if (otherId == 1)
        {
            Renderer[] childRenderers = onePlayer.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 1)
        {
            Renderer[] childRenderers = onePlayer2.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 2)
        {
            Renderer[] childRenderers = twoPlayer.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 2)
        {
            Renderer[] childRenderers = twoPlayer2.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 3)
        {
            Renderer[] childRenderers = threePlayer.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 3)
        {
            Renderer[] childRenderers = threePlayer2.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 4)
        {
            Renderer[] childRenderers = fourPlayer.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
        if (otherId == 4)
        {
            Renderer[] childRenderers = fourPlayer2.GetComponentsInChildren<Renderer>();
            foreach (var childRenderer in childRenderers)
            {
                childRenderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs on the server; an unknown name is ignored, and a found object must carry EnemyWalk or
    /// the next line throws.
    /// </summary>
    [Command]
    void CmdEnemyMove(string uniqueID)
    {
        //UniqueIDが一致した敵を動かす   
        GameObject go = GameObject.Find(uniqueID);
        if (go == null)
        {
            return;
        }
        go.GetComponent<EnemyWalk>()._isRendered = true;
    }

    /// <summary>
    /// Name, tag and component checks drop requests for missing or non-enemy objects. The damage is
    /// clamped to the range 0 to damage: a request of 500 becomes 50 and -10 becomes 0.
    /// </summary>
    [Command]
    void CmdEnemyDamage(string uniqueID, int dmg)
    {
        GameObject go = GameObject.Find(uniqueID);
        if (go == null || (go.tag != "Enemy" && go.tag != "EnemyB"))
        {
            return;
        }
        Enemy_Health enemyHealth = go.GetComponent<Enemy_Health>();
        if (enemyHealth == null)
        {
            return;
        }
        enemyHealth.DeductHealth(Mathf.Clamp(dmg, 0, damage));
    }

    /// <summary>
    /// Same server-side checks and clamp as the enemy version, but it requires the Player tag and
    /// Player_Health.
    /// </summary>
    [Command]
    void CmdPlayerDamage(string uniqueID, int dmg)
    {
        GameObject go = GameObject.Find(uniqueID);
        if (go == null || go.tag != "Player")
        {
            return;
        }
        Player_Health playerHealth = go.GetComponent<Player_Health>();
        if (playerHealth == null)
        {
            return;
        }
        playerHealth.DeductHealth(Mathf.Clamp(dmg, 0, damage));
    }


    /// <summary>
    /// Ten cycles of 0.05 seconds hidden plus 0.05 visible make a 1-second blink; reading
    /// re.material gives this renderer its own material instance, so the alpha change does not
    /// affect other objects.
    /// </summary>
    IEnumerator Damage()
    {
        gameObject.layer = LayerMask.NameToLayer("PlayerDamage");
        Renderer re = gameObject.GetComponent<Renderer>();
        int count = 10;
        while (count > 0)
        {
           re.material.color = new Color(1f, 1f, 1f, 0f);
            yield return new WaitForSeconds(0.05f);
            re.material.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.05f);
            --count;
        }
        // At zero health the object stays on PlayerDamage, which also keeps the collision handlers
        // from starting further blinks.
        if(gameObject.GetComponent<Player_Health>().health != 0)
        {
            gameObject.layer = LayerMask.NameToLayer("Player");
        }

    }

    /// <summary>
    /// Same as Damage but with 20 cycles, so the blink and the damage layer last 2 seconds.
    /// </summary>
    IEnumerator Damage2()
    {
        gameObject.layer = LayerMask.NameToLayer("PlayerDamage");
        Renderer re = gameObject.GetComponent<Renderer>();
        int count = 20;
        while (count > 0)
        {
            re.material.color = new Color(1f, 1f, 1f, 0f);
            yield return new WaitForSeconds(0.05f);
            re.material.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(0.05f);
            --count;
        }
        if (gameObject.GetComponent<Player_Health>().health != 0)
        {
            gameObject.layer = LayerMask.NameToLayer("Player");
        }

    }


    void CallTitle()
    {
        // Loads the scene named Title through the older Application.LoadLevel API.
        Application.LoadLevel("Title");
    }

    /// <summary>
    /// Runs on the server: the bullet spawns 0.6 above the player, and localScale.x cast to int
    /// gives 1 or -1 for a normal facing. The bullet's fields are set before NetworkServer.Spawn,
    /// and its removal is scheduled for 3 seconds later.
    /// </summary>
    [Command]
    void CmdShot()
    {
        bulletCount--;

        var b = Instantiate(bullet);
        b.transform.position = this.transform.position + new Vector3(0, 0.6f, 0.1f);

        b.GetComponent<BulletScript>().playerScaleX = (int)transform.localScale.x;
        b.GetComponent<BulletScript>().playerBulletType = bulletType;
        b.GetComponent<BulletScript>().player = gameObject;

        NetworkServer.Spawn(b);


        StartCoroutine(DestroyBullet(b));

    }

    /// <summary>
    /// Marked Server, so it only works where the server is active; after 3 seconds
    /// NetworkServer.Destroy removes the bullet for the server and its clients.
    /// </summary>
    [Server]
    IEnumerator DestroyBullet(GameObject bullet2)
    {
        yield return new WaitForSeconds(3.0f);
        NetworkServer.Destroy(bullet2);
    }
}
