using UnityEngine;

public class Gate : MonoBehaviour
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
        // Once the switch is used, the gate rises at 2 units per second for 50 fixed steps, which
        // is a 2-unit rise at the default step.
        if (usedSwitch.GetComponent<Switch>().used == true && wait < 50)
        {
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 2f);
            wait++;
        }
        else if (usedSwitch.GetComponent<Switch>().used == true && wait >= 50)
        {
            // After the rise the upward velocity is held at zero.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
        }
    }
}
