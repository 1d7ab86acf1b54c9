using UnityEngine;
using UnityEngine.Networking;

public class Player_Health : NetworkBehaviour
{
    [SyncVar]
    public int health = 100;

    // ダメージを受ける。0より下にはならない
    public void DeductHealth(int dmg)
    {
        health -= dmg;
        if (health < 0)
        {
            health = 0;
        }
    }

    // 回復する
    public void AddHealth(int hp)
    {
        health += hp;
    }
}
