using UnityEngine;

public class ItemBlock : MonoBehaviour
{

    public GameObject item;
    public AudioSource seSource;
    public AudioClip seClip;

    // Start is called before the first frame update
    void Start()
    {
      
    }


    // Update is called once per frame
    void Update()
    {
        // The block is removed only after its sound has finished, so the hit sound is not cut off.
        if(!seSource.isPlaying){
             if(transform.lossyScale.x == 0){
                Destroy(this.gameObject);
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Bullet" || col.name == "multiBullet(Clone)")
        {
            seSource.PlayOneShot(seClip);
            Instantiate(item, transform.position, transform.rotation);
            // Three extra items are placed 2 units above the block, at x offsets of 0, +2 and -2,
            // with z fixed at -7.
            Instantiate(item, new Vector3(transform.position.x,transform.position.y+2,-7), transform.rotation);
            Instantiate(item, new Vector3(transform.position.x +2,transform.position.y+2,-7), transform.rotation);
            Instantiate(item, new Vector3(transform.position.x -2,transform.position.y+2,-7), transform.rotation);
            // A zero scale hides the block and marks it for removal in Update; with its collider
            // off, a second bullet makes no more items.
            transform.localScale = new Vector3(0, 0, 1);
            GetComponent<Collider2D>().enabled = false;
            
        }
    }
}
