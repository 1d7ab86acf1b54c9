using UnityEngine;

public class JumpRamp : MonoBehaviour
{
    public AudioSource seSource;
    public AudioClip seClip;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // A boost is only given when the player lands while falling.
        if (col.gameObject.tag == "Player"&&col.gameObject.GetComponent<Player>().isFalling == true)
	    {
            // The push is 1.5 times the player's jumpPower, applied straight up.
            col.gameObject.GetComponent<Rigidbody2D>().AddForce (Vector2.up * col.gameObject.GetComponent<Player>().jumpPower*1.5f);
            seSource.PlayOneShot(seClip);
        }
    }
}
