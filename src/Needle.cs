/*
 * Spike that damages any touching player each physics step the contact lasts, unless the player is
 * on the PlayerDamage layer or the goal has been cleared.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Needle : NetworkBehaviour
{
    public LifeScript lifeScript;
    public int attackPoint = 50;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player"&&col.gameObject.layer != LayerMask.NameToLayer("PlayerDamage") && Goal.gameClear == false)
        {
            string UniqueID = col.transform.name;
            CmdPlayerDamage(UniqueID, attackPoint);
            Debug.Log("ダメージ２？");


        }
    }

    /// <summary>
    /// Has no Command attribute, so it runs on the instance that detected the contact, finding the
    /// player by name and deducting dmg directly.
    /// </summary>
    void CmdPlayerDamage(string uniqueID, int dmg)
    {

        GameObject target = GameObject.Find(uniqueID);
        target.GetComponent<Player_Health>().DeductHealth(dmg);
    }
}
