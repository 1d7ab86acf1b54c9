/*
 * Block that starts falling at 2 units per second when a player touches it, and returns to its
 * start position once it drops more than 8 units below the main camera.
 */
using UnityEngine;

public class FallBlock : MonoBehaviour
{
    GameObject mainCamera;
    Rigidbody2D rigidbody2D;
    private Vector3 startPos;
    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        rigidbody2D = GetComponent<Rigidbody2D>();
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with the camera at y 5, the reset happens once the block is below y -3.
        if (transform.position.y <mainCamera.transform.position.y - 8)
        {
            // Requiring downward motion keeps a block that is below the camera but at rest from
            // being moved.
            if (rigidbody2D.velocity.y < 0)
            {
                Debug.Log("ブロック復帰");
                rigidbody2D.velocity = new Vector2(0, 0);
                transform.position = startPos;
            }

        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            rigidbody2D.velocity = new Vector2(0, -2);
        }
    }
}
