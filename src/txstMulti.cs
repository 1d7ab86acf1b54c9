using UnityEngine;

public class txstMulti : MonoBehaviour
{
    public bool txstM;
}
