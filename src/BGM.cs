using UnityEngine;

public class BGM : MonoBehaviour
{
    public AudioSource seSource;
    public AudioClip seClip;

    public ScriptableObject playerDeath;

    // ゲームオーバー派の処理で一度しか処理しないようにするため
    private bool oneShot;
    public GameObject bgmgo;

    // Start is called before the first frame update
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        if (Goal.gameClear == true)
        {
            seSource.Stop();
        }
        // oneShot keeps the game-over sound to a single play for the life of this object, even if
        // the flag is set again.
        if (Player_Death.gameOverSP == true && oneShot == false)
        {
            //下記はゲームオーバー時の音楽を流す処理
            seSource.clip = seClip;
            seSource.PlayOneShot(seClip);
            // Clearing the shared static flag consumes the game-over event for every reader.
            Player_Death.gameOverSP = false;
            oneShot = true;
        }
        // The object named BGM_net goes silent while bgmgo is active.
        if (gameObject.name == "BGM_net" && bgmgo.activeSelf == true)
        {
            seSource.Stop();
        }
    }
}
