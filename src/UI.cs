using UnityEngine;

public class UI : MonoBehaviour
{
    public float playerX;

    public void transformId(float x)
    {
        playerX = x;
    }
}
