/*
 * Spins a goal object at 100 degrees per second. Once a Player touches it, it plays a sound, moves
 * to the Warp layer, and pulses its scale up to about 3 and back to 1. The expansion field runs
 * the states 1 (grow), 0 (shrink) and 2 (idle).
 */
using UnityEngine;

public class DebugGoal : MonoBehaviour
{
    private float rotateAngle; 
    private int rotateSpeed;

    public int expansionPlayer;
    public int expansion = 2;  //１で拡大する、０で縮小する,2の時は何もしない。
    private float scale = 1f;

    public AudioSource seSource;
    public AudioClip seClip;

    // Start is called before the first frame update
    void Start()
    {
        rotateAngle = 0;
        rotateSpeed = 100;
    }

    // Update is called once per frame
    void Update()
    {    
        rotateAngle += Time.deltaTime * rotateSpeed;  //deltaTimeは、フレーム毎にかかる時間
        transform.rotation = Quaternion.Euler(0, 0, rotateAngle); //Quaternionを使ってオブジェクトを回転

        //拡大
        if(expansion == 1 && scale <= 3f && expansion != 0)
        {
            scale += 0.1f;
            transform.localScale = new Vector2(scale, scale);
        }

        //3以上なら終了する。
        if(scale >= 3f)
        {
            // Growth adds 0.1 per frame, so going from 1 to 3 takes about 20 frames.
            expansion = 0;
        }

        //縮小
        if(expansion == 0 && scale <= 3.1f)
        {
            scale -= 0.1f;
            transform.localScale = new Vector2(scale, scale);
        }

        //scale <= 1になったら
        if (scale <= 1f)
        {
            // This also runs on every idle frame, since scale starts at 1, which keeps the layer
            // Default until a touch.
            expansion = 2;
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        
    }

    //プレイヤーが触れたら
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            seSource.PlayOneShot(seClip); //プレイヤーが触れたらSEが流れる。
            expansion = 1;
            gameObject.layer = LayerMask.NameToLayer("Warp");
        }
    }
}
