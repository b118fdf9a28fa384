/*
 * Moves six cup bodies sideways every physics step, and recolours each cup that hits this object's
 * trigger before sending it back to a start point. Cups 0–2 move at cupSpeed times cupDirection
 * and cups 3–5 at plain cupSpeed, so with the default direction of -1 the two sets run opposite
 * ways. Speed and colour range start at 0 and 1 and only grow through ChangeSpeed. cupPlayer1,
 * cupPlayer2 and randomInt are shared by both tag branches so that paired cups get the same
 * colour.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CupsControllerPVP : MonoBehaviour
{
    public ObscuredFloat cupSpeed = 0f;
    public GameObject[] cups;
    public GameObject[] balls1;
    public GameObject[] balls2;
    public ObscuredInt cupDirection = -1;

    public Rigidbody2D[] cup;

    public Color[] colorID;
    private bool cupPlayer1;
    private bool cupPlayer2;
    private int randomInt; 

    public Dictionary<GameObject, int> ballsDictionaryColorSettings1 = new Dictionary<GameObject, int>();
    public Dictionary<GameObject, int> ballsDictionaryColorSettings2 = new Dictionary<GameObject, int>();

    /// <summary>
    /// Exclusive upper bound for the random colour index. At 1 only index 0 can be drawn, so
    /// colorID needs at least as many entries as this value reaches.
    /// </summary>
    private ObscuredInt randomColorExpander = 1;

    // Use this for initialization
    void Start()
    {
        foreach (GameObject ball in balls1)
        {
            ballsDictionaryColorSettings1.Add(ball, 0);
        }

        foreach (GameObject ball2 in balls2)
        {
            ballsDictionaryColorSettings2.Add(ball2, 0);
        }
    }

    void FixedUpdate()
    {
        // Velocity is overwritten each step, so any change from collisions is replaced on the next
        // step; cupSpeed 1.5 gives -1.5 for cups 0–2 and +1.5 for cups 3–5.
        cup[0].velocity = new Vector2(cupSpeed * cupDirection, 0);
        cup[1].velocity = new Vector2(cupSpeed * cupDirection, 0);
        cup[2].velocity = new Vector2(cupSpeed * cupDirection, 0);
        cup[3].velocity = new Vector2(cupSpeed, 0);
        cup[4].velocity = new Vector2(cupSpeed, 0);
        cup[5].velocity = new Vector2(cupSpeed, 0);
    }

    public void ChangeSpeed(ObscuredFloat speed, ObscuredInt randomColor)
    {
        this.cupSpeed = this.cupSpeed + speed;
        this.randomColorExpander = randomColorExpander + randomColor;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "CupPlayer1")
        {
            CupScriptPVP cup = collision.GetComponent<CupScriptPVP>();
            // The first cup of either side to arrive after a reset draws a new colour and marks
            // its side. Later cups from that side reuse the colour. The first cup from the other
            // side also reuses it and clears both flags, so the next arrival draws again.
            if (!cupPlayer1 && !cupPlayer2)
            {
                randomInt = Random.Range(0, randomColorExpander);
                cupPlayer1 = true;
            }
            else
            {
                if (cupPlayer2)
                {
                    if (!cupPlayer1)
                    {
                        cupPlayer1 = false;
                        cupPlayer2 = false;
                    }
                }
            }
            
            cup.CupChange(colorID[randomInt], randomInt);
            cup.ResetCup();
            // With cupDirection -1 this places the cup at x 6, y -3.26; the player 2 branch
            // mirrors it at x -6, y 3.26.
            collision.gameObject.transform.position = new Vector3(6 * -cupDirection, -3.26f, 0);
        }

        if (collision.tag == "CupPlayer2")
        {
            CupScriptPVP cup = collision.GetComponent<CupScriptPVP>();
            if (!cupPlayer1 && !cupPlayer2)
            {
                randomInt = Random.Range(0, randomColorExpander);
                cupPlayer2 = true;
            }
            else
            {
                if (cupPlayer1)
                {
                    if (!cupPlayer2)
                    {
                        cupPlayer1 = false;
                        cupPlayer2 = false;
                    }
                }
            }
            
            
            cup.CupChange(colorID[randomInt], randomInt);
            cup.ResetCup();
            collision.gameObject.transform.position = new Vector3(-6 * -cupDirection, +3.26f, 0);

        }
    }
}
