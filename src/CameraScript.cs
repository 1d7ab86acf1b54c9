using UnityEngine;

public class CameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        CmdMultiCamera();

    }

    void CmdMultiCamera()
    {
        if(GameObject.FindGameObjectWithTag("Player").transform.position.x > transform.position.x + 1)
        {
            Vector3 v = transform.position;
            v.x = GameObject.FindGameObjectWithTag("Player").transform.position.x - 1;
            transform.position = v;
        }

        if(GameObject.FindGameObjectWithTag("Player").transform.position.x < transform.position.x - 4)
        {
            Vector3 v = transform.position;
            v.x = GameObject.FindGameObjectWithTag("Player").transform.position.x - 4;
            transform.position = v;
        }

        // Bounds come from the view after the shifts above, so the final x is the player's x held
        // between the left edge plus 0.5 and the right edge.
        Vector2 min = Camera.main.ViewportToWorldPoint(new Vector2(0, 0));
        Vector2 max = Camera.main.ViewportToWorldPoint(new Vector2(1, 1));

        Vector2 pos = GameObject.FindGameObjectWithTag("Player").transform.position;
        pos.x = Mathf.Clamp(pos.x, min.x + 0.5f, max.x );

        // This replaces the shifted x and also moves y to the player's y; z stays, so the 2D
        // objects stay in front of the camera.
        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
    
    }

}
