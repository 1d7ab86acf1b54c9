using UnityEngine;

public class MultiLife : MonoBehaviour
{
}
