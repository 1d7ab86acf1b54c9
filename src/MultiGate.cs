using UnityEngine;

public class MultiGate : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    public GameObject usedSwitch;

    private int wait;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        wait = 0;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The same 50-step rise as Gate, but driven by a MultiSwitch.
        if (usedSwitch.GetComponent<MultiSwitch>().used == true && wait < 50)
        {
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 2f);
            wait++;
        }
        else if (usedSwitch.GetComponent<MultiSwitch>().used == true && wait >= 50)
        {
            // Velocity is held at zero once the 50 steps are done.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
        }
    }
}
