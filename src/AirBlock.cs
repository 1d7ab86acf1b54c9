using UnityEngine;

public class AirBlock : MonoBehaviour
{
    new private Rigidbody2D rigidbody2D;
    public int airSpeed = 1;
    public int turnTime = 100;
    private int timer;

    // Start is called before the first frame update
    void Start()
    {
        // 2Dコンポーネントの取得
        rigidbody2D = GetComponent<Rigidbody2D>();
        rigidbody2D.isKinematic = true;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Only the horizontal velocity is driven here, so vertical motion is left to the physics
        // body.
        rigidbody2D.velocity = new Vector2(airSpeed, rigidbody2D.velocity.y);
        timer++;
        // With the default turnTime of 100, the direction flips every 100 fixed steps, which is
        // two seconds at the default 0.02 s step.
        if (timer >= turnTime)
        {
            timer = 0;
            airSpeed *= -1;
        }
    }
}
