using UnityEngine;

public class id : MonoBehaviour
{
    // 参加したプレイヤーの数。各プレイヤーは自分の番号として読む
    public int idPlyer;

    public void plusId(int n)
    {
        idPlyer += n;
    }
}
