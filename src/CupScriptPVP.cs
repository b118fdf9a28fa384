/*
 * Scores balls from both players as they pass through one cup in two-player mode and shows a
 * fading "+ N" total for the cup. A hit marks the ball as 1 in the matching PVPGameController
 * dictionary and adds cupColorID + 1 points to that player. It also recolours the ball, recording
 * the new colour in CupsControllerPVP's per-player map. CupChange gives the cup a new colour,
 * ResetCup clears its tally, and Update fades the total after each hit.
 */
using UnityEngine;

public class CupScriptPVP : MonoBehaviour
{

    public PVPGameController gameController;
    public CupsControllerPVP cupsController;
    /// <summary>
    /// Seconds the total is held before fading; each hit sets it to 1 and ResetCup to 0.5.
    /// </summary>
    public float textFadeWait = 0.5f;
    public SpriteRenderer cupImage;
    /// <summary>
    /// Points per ball are this ID + 1; for example, ID 2 gives 3 points and shows "3X".
    /// </summary>
    public int cupColorID;
    public Color cupTempColor;
    public GameObject scoreCountText;
    public GameObject scoreMultiplierText;
    /// <summary>
    /// Points scored in this cup since the last ResetCup.
    /// </summary>
    public int tempCupScore;
    public bool firstBallPass = false;
    public TextMesh scoreCountMesh;

    /// <summary>
    /// The hit sound plays only for the first ball until ResetCup.
    /// </summary>
    bool onlyOnceSound = false;
    void Start()
    {
        // On the same layer, the multiplier text (order 4) draws above the score text (order 1).
        scoreCountText.GetComponent<MeshRenderer>().sortingLayerName = "Default";
        scoreCountText.GetComponent<MeshRenderer>().sortingOrder = 1;

        scoreMultiplierText.GetComponent<MeshRenderer>().sortingLayerName = "Default";
        scoreMultiplierText.GetComponent<MeshRenderer>().sortingOrder = 4;
    }

    // Update is called once per frame
    void Update()
    {
        if (firstBallPass)
        {
            ScoreCountText();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "BallPlayer1")
        {
            gameController.ballDictionary1[collision.gameObject] = 1;
            gameController.AddScore(cupColorID + 1);
            tempCupScore += (cupColorID + 1);
            firstBallPass = true;
            // Each hit restarts the one-second hold, so fading starts a second after the latest
            // ball.
            textFadeWait = 1f;
            scoreCountMesh.text = "+ " + tempCupScore;

            // The ball is recoloured only when its recorded colour differs; the lookup requires
            // the ball to be a key in the map.
            if (cupsController.ballsDictionaryColorSettings1[collision.gameObject] != cupColorID)
            {
                collision.GetComponent<SpriteRenderer>().color = cupTempColor;
                cupsController.ballsDictionaryColorSettings1[collision.gameObject] = cupColorID;
            }
            if (!onlyOnceSound && gameController.Sounds == 0)
            {
                gameObject.GetComponent<AudioSource>().Play();
                onlyOnceSound = true;
            }
        }
        else if (collision.tag == "BallPlayer2")
        {
            gameController.ballDictionary2[collision.gameObject] = 1;
            gameController.AddScorePlayer2(cupColorID + 1);
            tempCupScore += (cupColorID + 1);
            firstBallPass = true;
            textFadeWait = 1f;
            scoreCountMesh.text = "+ " + tempCupScore;

            if (cupsController.ballsDictionaryColorSettings2[collision.gameObject] != cupColorID)
            {
                collision.GetComponent<SpriteRenderer>().color = cupTempColor;
                cupsController.ballsDictionaryColorSettings2[collision.gameObject] = cupColorID;
            }
            if (!onlyOnceSound && gameController.Sounds == 0)
            {
                gameObject.GetComponent<AudioSource>().Play();
                onlyOnceSound = true;
            }
        }
    }

    public void CupChange(Color cupColor, int cupID)
    {
        // A repeat of the current ID changes nothing, so the colours are not reset needlessly.
        if (cupID != cupColorID)
        {
            cupImage.color = cupColor;
            cupColorID = cupID;
            cupTempColor = cupColor;

            scoreCountMesh.color = cupColor;
            scoreMultiplierText.GetComponent<TextMesh>().color = cupColor;
            scoreMultiplierText.GetComponent<TextMesh>().text = (cupID + 1) + "X";

            // Balls from a colour-0 cup turn yellow rather than taking the cup's colour.
            if (cupID == 0)
            {
                cupTempColor = new Color(1, 1, 0,1);
            }
        }
    }

    void ScoreCountText()
    {
        // After the hold, alpha drops by 2 per second, so 0.85 fades out in about 0.43 seconds.
        if (textFadeWait < 0)
        {

            Color tempColor = scoreCountMesh.color;
            tempColor.a -= 2f * Time.deltaTime;
            scoreCountMesh.color = tempColor;

            if (scoreCountMesh.color.a == 0)
            {
                firstBallPass = false;
            }
        }
        else
            textFadeWait -= Time.deltaTime;
    }

    public void ResetCup()
    {
        tempCupScore = 0;
        firstBallPass = false;
        textFadeWait = 0.5f;
        onlyOnceSound = false;
        // Alpha is restored to 0.85 so the next hit's total is visible.
        scoreCountMesh.color = new Color(scoreCountMesh.color.r, scoreCountMesh.color.g, scoreCountMesh.color.b, 0.85f);
        scoreCountMesh.text = string.Empty;
    }
}
