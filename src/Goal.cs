using UnityEngine;

public class Goal : MonoBehaviour
{
    // プレイヤーがゴールに触れたらtrue。BGM、Player、Needle、敵が読む
    public static bool gameClear;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            gameClear = true;
        }
    }
}
