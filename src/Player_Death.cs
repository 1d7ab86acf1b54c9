using UnityEngine;
using UnityEngine.Networking;

public class Player_Death : NetworkBehaviour
{
    public bool gameOver;
    // BGMがゲームオーバーの音楽を一度流すためのフラグ
    public static bool gameOverSP;

    private Player_Health healthScript;

    void Start()
    {
        healthScript = GetComponent<Player_Health>();
    }

    void Update()
    {
        // 体力が0になったら一度だけゲームオーバー
        if (gameOver == false && healthScript.health <= 0)
        {
            gameOver = true;
            gameOverSP = true;
        }
    }
}
