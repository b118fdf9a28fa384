/*
 * Moves the three cups sideways at a shared speed and recycles each cup that reaches this trigger
 * with a new random colour. ChangeSpeed adds to both the speed and the number of colours to pick
 * from.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class CupsController : MonoBehaviour
{

    public GameObject[] cups;
    public GameObject[] balls;
    public Rigidbody2D[] cup;
    public Color[] colorID;
    public ObscuredFloat cupSpeed = 0;
    public ObscuredInt cupDirection = -1;
    public Dictionary<GameObject, int> ballsDictionaryColorSettings = new Dictionary<GameObject, int>();

    private ObscuredInt randomColorExpander = 1;

    void Start()
    {
        foreach(GameObject ball in balls)
        {
            ballsDictionaryColorSettings.Add(ball, 0);
        }
    }

    void FixedUpdate()
    {
        // Setting the velocity on every physics step keeps the cups at the current speed; a
        // direction of -1 moves them toward negative x.
        cup[0].velocity = new Vector2(cupSpeed * cupDirection, 0);

        cup[1].velocity = new Vector2(cupSpeed * cupDirection, 0);

        cup[2].velocity = new Vector2(cupSpeed * cupDirection, 0);

    }

    public void ChangeSpeed(ObscuredFloat speed, ObscuredInt randomColor)
    {
        cupSpeed += speed;
        randomColorExpander += randomColor;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Cup")
        {
            CupScript cupReference = collision.GetComponent<CupScript>();
            // The integer Random.Range excludes its upper bound, so only the first
            // randomColorExpander colours are used; at the start only colour 0.
            int randomColor = Random.Range(0, randomColorExpander);
            cupReference.CupChange(colorID[randomColor], randomColor);
            cupReference.ResetCup();
            // The cup reappears at x = 6 × -direction; with direction -1 that is x 6, the side it
            // moves away from.
            collision.gameObject.transform.position = new Vector3(6 * -cupDirection, -2, 0);
        }
    }
}
