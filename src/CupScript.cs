/*
 * One cup of the classic game. A ball tagged "Ball" entering it is marked as passed in the
 * controller's ballDictionary, scores (cupColorID + 1) times the multiplier, grows the multiplier
 * and takes the cup's colour. CupsController recolours and resets the cup each time it comes round.
 */
using UnityEngine;

public class CupScript : MonoBehaviour
{
    public ClassicGameController gameController;
    public CupsController cupsController;
    public SpriteRenderer cupImage;
    public int cupColorID;
    public Color cupTempColor = new Color(1, 1, 0, 1);
    public TextMesh scoreCountMesh;
    public int tempCupScore;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ball")
        {
            gameController.ballDictionary[collision.gameObject] = 1;
            int points = (cupColorID + 1) * gameController.scoreMultiplier;
            gameController.AddScore(points);
            gameController.CheckForScoreMultiplier();
            tempCupScore += points;
            scoreCountMesh.text = "+ " + tempCupScore;

            if (cupsController.ballsDictionaryColorSettings[collision.gameObject] != cupColorID)
            {
                collision.GetComponent<SpriteRenderer>().color = cupTempColor;
                cupsController.ballsDictionaryColorSettings[collision.gameObject] = cupColorID;
            }
        }
    }

    public void CupChange(Color cupColor, int cupID)
    {
        if (cupID != cupColorID)
        {
            cupImage.color = cupColor;
            cupColorID = cupID;
            cupTempColor = cupColor;
            scoreCountMesh.color = cupColor;

            if (cupID == 0)
            {
                cupTempColor = new Color(1, 1, 0, 1);
            }
        }
    }

    public void ResetCup()
    {
        tempCupScore = 0;
        scoreCountMesh.text = string.Empty;
    }
}
