/*
 * Sets this object's sprite from the player number held by the GameManager's id component and
 * keeps its scale equal to its parent's. In ChangeSprite the three checks run in order and each
 * later match overwrites the earlier sprite, so the highest threshold passed wins: idPlyer 3 sets
 * second, then third, and ends on third; 1 or less leaves the sprite unchanged. Start also stores
 * that number in id and finds eight scene objects named Left1p to Left4p and Right1p to Right4p.
 */
using UnityEngine;
using UnityEngine.Networking;

public class IDManager : NetworkBehaviour
{
    private SpriteRenderer MainSpriteRenderer;
    public Sprite second;
    public Sprite third;
    public Sprite force;
    public int id;

    public GameObject onePlayer;
    public GameObject twoPlayer;
    public GameObject threePlayer;
    public GameObject fourPlayer;

    public GameObject onePlayer2;
    public GameObject twoPlayer2;
    public GameObject threePlayer2;
    public GameObject fourPlayer2;

    public int player;
    public int player2;
    public int player3;
    public int player4;
    public int one;
    public int two;
    public int three;
    public int fore;

    // Start is called before the first frame update
    void Start()
    {

        MainSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();

        // ChangeSprite reads the GameManager itself, so calling it before id is assigned does not
        // matter.
        ChangeSprite();

        // A scene object named GameManager carrying an id component must exist when Start runs.
        id = GameObject.Find("GameManager").GetComponent<id>().idPlyer;

        onePlayer = GameObject.Find("Left1p");
        twoPlayer = GameObject.Find("Left2p");
        threePlayer = GameObject.Find("Left3p");
        fourPlayer = GameObject.Find("Left4p");

        onePlayer2 = GameObject.Find("Right1p");
        twoPlayer2 = GameObject.Find("Right2p");
        threePlayer2 = GameObject.Find("Right3p");
        fourPlayer2 = GameObject.Find("Right4p");

    }
    void FixedUpdate()
    {
        // Copied every physics step, so when the parent's x scale flips to -1 this object flips
        // with it.
        transform.localScale = transform.parent.localScale;
    }



    void ChangeSprite()
    {


        if (GameObject.Find("GameManager").GetComponent<id>().idPlyer > 1)
        {
            MainSpriteRenderer.sprite = second;
        }

        if (GameObject.Find("GameManager").GetComponent<id>().idPlyer > 2)
        {
            MainSpriteRenderer.sprite = third;
        }

        if (GameObject.Find("GameManager").GetComponent<id>().idPlyer > 3)
        {
            MainSpriteRenderer.sprite = force;
        }

    }
}
