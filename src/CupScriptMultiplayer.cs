/*
 * Runs one moving cup in an offline two-player mode. The cup slides sideways at the controller's
 * speed, with its direction flipped for cups spawned above y = 2, and turns each ball that enters
 * it into points for the player who owns that ball. Start must run first: it caches the parent
 * GameControllerOfflineMultiplayer, copies its speed and score multiplier, and picks the cup color
 * from level. On a ball hit, the cup retags the ball so it counts once, recolors it to the cup
 * color unless level is 0, and maps the ball's color to a value from 1 to 15. It then adds that
 * value times the multiplier to the controller's score and ball counters and calls the
 * controller's AddScore method. The floating pointMesh shows this cup's running total;
 * TempPointFade holds it for one second, Update then fades it, and ChangeSpeed and
 * ChangeMultiplier replace the speed and multiplier after spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GetComponent calls expect a Rigidbody2D and an AudioSource on this object, and the
/// controller on this object or a parent. If one is missing, the first use of it fails.
/// </summary>
public class CupScriptMultiplayer : MonoBehaviour {

    /// <summary>
    /// Signed horizontal speed. Start overwrites it, so any inspector value is replaced. Because
    /// velocity is Vector2.left times speed, a positive value moves the cup left and a negative one
    /// moves it right.
    /// </summary>
    public float speed;
    /// <summary>
    /// Start copies this from the controller, so the inspector value does not survive.
    /// ChangeMultiplier can later replace it. Each scored ball adds its color value (1 to 15) times
    /// this number.
    /// </summary>
    public int multiplier;
    /// <summary>
    /// Selects the cup color in Start. For levels 1 to 14 the ball is recolored to that color, so
    /// the ball scores level + 1 points per multiplier.
    /// </summary>
    public int level;
    /// <summary>
    /// Running total of all points scored into this cup by either player. Nothing resets it, and
    /// pointMesh shows it as "N+".
    /// </summary>
    int tempScore;
    public GameObject cupText;
    GameControllerOfflineMultiplayer gameController;
    float aplhacolor;
    bool startfade;
    /// <summary>
    /// Read from PlayerPrefs "SoundSettings". Only 0 lets the hit sound play. GetInt returns 0 when
    /// the key was never saved, so sound is on by default.
    /// </summary>
    int sounds;
    /// <summary>
    /// Set on the first ball hit, so the AudioSource plays at most once for the life of this cup.
    /// </summary>
    bool onlyOnce;
    /// <summary>
    /// Cup color chosen by level. A level outside 0 to 14 matches no case and leaves the default
    /// Color32, and a ball recolored to it matches none of the scoring branches.
    /// </summary>
    Color32 color;
    /// <summary>
    /// The pointMesh color captured before any fading. Each score restores it, which undoes a fade
    /// that Update has started.
    /// </summary>
    Color32 tempcol;
    public TextMesh pointMesh;
    /// <summary>
    /// True for cups spawned above y = 2. It flips the sign of speed here and in ChangeSpeed.
    /// </summary>
    bool player2;

    public void Start() {
        // GetComponentInParent checks this GameObject first and then its ancestors. Both speed and
        // multiplier below depend on this reference, so it must resolve before anything else runs.
        gameController = GetComponentInParent<GameControllerOfflineMultiplayer>();
        multiplier = gameController.scoreMultiplier;

        // Read once at spawn, so a settings change only affects cups spawned afterwards.
        sounds = PlayerPrefs.GetInt("SoundSettings");

        // The color is saved and the text is blanked, so nothing shows until the first ball
        // scores.
        tempcol = pointMesh.color;
        pointMesh.text = string.Empty;

  
        // The world y position at spawn decides which side the cup belongs to. It is checked only
        // here, so later movement does not change the owner side.
        if (transform.position.y > 2)
        {
            player2 = true;
        }

        if (!player2)
        {
            speed = gameController.speed;
        }
        else {

            // Example: a controller speed of 3 gives a player 1 cup a velocity of (-3, 0) and a
            // player 2 cup a velocity of (3, 0), so the two rows move in opposite directions.
            speed = gameController.speed * -1;
        }

        // Velocity is assigned only here and in ChangeSpeed.
        GetComponent<Rigidbody2D>().velocity = Vector2.left*speed;

        // The order of these colors matches the comparison chain in OnTriggerEnter2D: the color
        // for level n is worth n + 1 points. Yellow (level 0) is worth 1, and the last color
        // (level 14) is worth 15.
        switch (level) {

            case 0:
                color = new Color32(255, 255, 0, 255);
                break;

            case 1:
                color = new Color32(154, 216, 36, 255);
                break;

            case 2:
                color = new Color32(238, 119, 11, 255);
                break;

            case 3:
                color = new Color32(0, 178, 255, 255);
                break;

            case 4:
                color = new Color32(223, 66, 149, 255);
                break;

            case 5:
                color = new Color32(0, 160, 0, 255);
                break;

            case 6:
                color = new Color32(32, 181, 188, 255);
                break;

            case 7:
                color = new Color32(248, 177, 239, 255);
                break;

            case 8:
                color = new Color32(33, 221, 135, 255);
                break;

            case 9:
                color = new Color32(255, 186, 0, 255);
                break;

            case 10:
                color = new Color32(39, 117, 253, 255);
                break;

            case 11:
                color = new Color32(147, 47, 255, 255);
                break;

            case 12:
                color = new Color32(221, 67, 52, 255);
                break;

            case 13:
                color = new Color32(255, 255, 255, 255);
                break;

            case 14:
                color = new Color32(255, 215, 0, 255);
                break;

        }

    }

	/// <summary>
	/// Runs every frame but changes nothing until TempPointFade sets startfade.
	/// </summary>
	void Update () {
        if (startfade) {
            // Each frame moves the text 3 × deltaTime of the remaining way toward Color.clear, so
            // the fade is exponential and does not finish in a fixed time. At 60 fps that is 5%
            // per frame, which halves the alpha in about 13 frames, or roughly 0.23 s. startfade
            // stays true after the text is invisible, until the next score clears it.
            pointMesh.color = Color.Lerp(pointMesh.color, Color.clear, 3* Time.deltaTime);
        }


	}

    /// <summary>
    /// Handles balls and the destroy trigger. The two ball branches differ only in which player's
    /// score and AddScore method they use. Both share ballCounter, ballCounterForLevel, tempScore
    /// and the one-shot sound.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // The tag decides ownership. Retagging the ball below means a ball already counted no
        // longer matches this branch in this cup or any other cup using this script.
        if ( other.tag == "BallPlayer1")
        {


            // The sound plays only on the first scoring hit of this cup, and only when the saved
            // setting is 0.
            if (!onlyOnce && sounds ==0) {
                    onlyOnce = true;
                GetComponent<AudioSource>().Play();
            }
                // The ball is retagged before the color checks. A ball whose color matches none of
                // the branches is still retagged and still plays the sound, but it scores nothing.
                other.tag = "BallPassedPlayer1";

                // The cup's Color32 is converted to Color for the comparison. A level 0 cup leaves
                // the ball's color alone, so the ball scores by whatever color it already carries.
                // Any other cup repaints the ball, so its own level decides the points.
                if (other.GetComponent<SpriteRenderer>().color != color && level != 0)
                {
                    other.GetComponent<SpriteRenderer>().color = color;
                }
                // Worked example: level 3, multiplier 2. The ball is repainted to (0, 178, 255)
                // and falls to the fourth branch, which adds 8 to scorePlayer1 and sets tempScore
                // to 8. A second ball makes tempScore 16 and shows "16+".
                if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 255, 0, 255))
                {

                    // The controller's totals and counters are written before AddScorePlayer1 is
                    // called, so that call runs with the new values already in place.
                    gameController.scorePlayer1 += 1 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 1 * multiplier;
                    // The text shows this cup's accumulated tempScore, not the points for this one
                    // ball.
                    pointMesh.text =tempScore + "+";
                    // Restoring the saved color makes the text fully visible again, even partway
                    // through a fade.
                    pointMesh.color = tempcol;


                // StopAllCoroutines cancels any earlier TempPointFade before a new one starts, so
                // the one-second hold restarts from the latest score. For example, with hits 0.5 s
                // apart, the fade begins 1 s after the second hit.
                StopAllCoroutines();
                    StartCoroutine(TempPointFade());

                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(154, 216, 36, 255))
                {
                    // Same steps as the yellow branch; each later branch raises the value by one
                    // point per multiplier.
                    gameController.scorePlayer1 += 2 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();

                    tempScore += 2 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(238, 119, 11, 255))
                {
                    gameController.scorePlayer1 += 3 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();

                    tempScore += 3 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(0, 178, 255, 255))
                {
                    gameController.scorePlayer1 += 4 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 4 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(223, 66, 149, 255))
                {
                    gameController.scorePlayer1 += 5 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 5 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(0, 160, 0, 255))
                {
                    gameController.scorePlayer1 += 6 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 6 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(32, 181, 188, 255))
                {
                    gameController.scorePlayer1 += 7 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();

                    tempScore += 7 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());

                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(248, 177, 239, 255))
                {
                    gameController.scorePlayer1 += 8 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 8 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(33, 221, 135, 255))
                {
                    gameController.scorePlayer1 += 9 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 9 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 186, 0, 255))
                {
                    gameController.scorePlayer1 += 10 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 10 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(39, 117, 253, 255))
                {
                    gameController.scorePlayer1 += 11 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 11 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(147, 47, 255, 255))
                {
                    gameController.scorePlayer1 += 12 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 12 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(221, 67, 52, 255))
                {
                    gameController.scorePlayer1 += 13 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel++;

                    gameController.AddScorePlayer1();
                    tempScore += 13 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }
                else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 255, 255, 255))
                {
                    gameController.scorePlayer1 += 14 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel += 1;

                    gameController.AddScorePlayer1();
                    tempScore += 14 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color = tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }

                else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 215, 0, 255))
                {

                    gameController.scorePlayer1 += 15 * multiplier;
                    gameController.ballCounter += 1;
                    gameController.ballCounterForLevel += 1;

                    gameController.AddScorePlayer1();
                    tempScore += 15 * multiplier;
                    pointMesh.text = tempScore + "+";
                    pointMesh.color =tempcol;


                StopAllCoroutines();
                    StartCoroutine(TempPointFade());
                }

            
        }
        else if (other.tag == "BallPlayer2")
        {



            if (!onlyOnce && sounds == 0)
            {
                onlyOnce = true;
                GetComponent<AudioSource>().Play();
            }

            // The ball is retagged before scoring, so a player 2 ball is counted at most once
            // across all cups.
            other.tag = "BallPassedPlayer2";
            // The same recolor rule as for player 1: level 0 keeps the ball's color, and every
            // other level paints the ball with the cup color.
            if (other.GetComponent<SpriteRenderer>().color != color && level != 0)
            {
                other.GetComponent<SpriteRenderer>().color = color;
            }
            // The same color-to-value chain as for player 1, from 1 point for yellow up to 15 for
            // the level 14 color, each times multiplier.
            if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 255, 0, 255))
            {

                gameController.scorePlayer2 += 1 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                // scorePlayer2 and the shared counters are updated before this call, as in the
                // player 1 branch.
                gameController.AddScorePlayer2();
                tempScore += 1 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                // This restarts the one-second hold on the point text, exactly as for player 1.
                StopAllCoroutines();
                StartCoroutine(TempPointFade());

            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(154, 216, 36, 255))
            {
                gameController.scorePlayer2 += 2 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();

                tempScore += 2 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(238, 119, 11, 255))
            {
                gameController.scorePlayer2 += 3 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();

                tempScore += 3 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(0, 178, 255, 255))
            {
                gameController.scorePlayer2 += 4 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 4 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(223, 66, 149, 255))
            {
                gameController.scorePlayer2 += 5 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 5 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(0, 160, 0, 255))
            {
                gameController.scorePlayer2 += 6 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 6 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(32, 181, 188, 255))
            {
                gameController.scorePlayer2 += 7 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();

                tempScore += 7 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());

            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(248, 177, 239, 255))
            {
                gameController.scorePlayer2 += 8 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 8 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(33, 221, 135, 255))
            {
                gameController.scorePlayer2 += 9 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 9 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 186, 0, 255))
            {
                gameController.scorePlayer2 += 10 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 10 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(39, 117, 253, 255))
            {
                gameController.scorePlayer2 += 11 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 11 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(147, 47, 255, 255))
            {
                gameController.scorePlayer2 += 12 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 12 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(221, 67, 52, 255))
            {
                gameController.scorePlayer2 += 13 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel++;

                gameController.AddScorePlayer2();
                tempScore += 13 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 255, 255, 255))
            {
                gameController.scorePlayer2 += 14 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel += 1;

                gameController.AddScorePlayer2();
                tempScore += 14 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }

            else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 215, 0, 255))
            {

                gameController.scorePlayer2 += 15 * multiplier;
                gameController.ballCounter += 1;
                gameController.ballCounterForLevel += 1;

                gameController.AddScorePlayer2();
                tempScore += 15 * multiplier;
                pointMesh.text = tempScore + "+";
                pointMesh.color = tempcol;


                StopAllCoroutines();
                StartCoroutine(TempPointFade());
            }
        }
        // This is a separate if, not part of the else chain, so it is checked on every trigger.
        // Unity carries out Destroy at the end of the current frame rather than immediately.
        if (other.tag == "Destroy"){

            Destroy(gameObject);

        }
    }


    /// <summary>
    /// Keeps the point text steady for one second, then hands the fade over to Update. Callers stop
    /// the previous instance first, so only one hold is ever pending.
    /// </summary>
    IEnumerator TempPointFade() {

        // Clearing the flag first stops any fade already running in Update, so the restored color
        // stays put during the hold.
        startfade = false;
        yield return new WaitForSeconds(1);
        startfade = true;

    }


    /// <summary>
    /// Applies a new base speed with the same player 2 sign flip as Start. tempSpeed should be the
    /// unsigned controller speed; passing an already negated value would reverse the direction.
    /// </summary>
    void ChangeSpeed(float tempSpeed)
    {


        if (!player2)
        {
            speed = tempSpeed;
        }
        else
        {

            speed = tempSpeed * -1;
        }

        // The new velocity takes effect immediately.
        GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
    }

    /// <summary>
    /// Only balls scored after this call use the new value. tempScore and the controller totals
    /// keep the points already added.
    /// </summary>
    void ChangeMultiplier(int multiplier1) {

        multiplier = multiplier1;
    }

  
}
