using UnityEngine;

public class PlayerCenter : MonoBehaviour
{
    public bool Center;
}
