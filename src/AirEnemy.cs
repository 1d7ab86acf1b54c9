using UnityEngine;

public class AirEnemy : MonoBehaviour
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
        // The AirEnemy layer must exist in the project's layer list.
        this.gameObject.layer = LayerMask.NameToLayer("AirEnemy");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The same back-and-forth as AirBlock but on the vertical axis; x velocity is left
        // untouched.
        rigidbody2D.velocity = new Vector2( rigidbody2D.velocity.x,airSpeed);
        timer++;
        if (timer >= turnTime)
        {
            timer = 0;
            airSpeed *= -1;
        }
    }
}
