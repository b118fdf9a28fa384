/*
 * One cup of the normal game, spawned by GameController under itself. It moves left at the
 * controller's speed; a ball tagged "Ball" entering it scores the cup's value (level + 1) times the
 * multiplier and is retagged, so that the controller no longer counts it lost. The cup destroys
 * itself on reaching "Destroy".
 */
using UnityEngine;

public class CupScriptNormal : MonoBehaviour {

    public float speed;
    public int multiplier;
    public int level;
    GameController gameController;

    public void Start() {
        gameController = GetComponentInParent<GameController>();
        multiplier = gameController.scoreMultiplier;
        ChangeSpeed(gameController.speed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ball")
        {
            other.tag = "BallPassed";
            int points = (level + 1) * multiplier;
            gameController.score += points;
            GameStateManager.UpdateScore(points);
            gameController.ballCounter += 1;
            gameController.ballCounterForLevel++;
            gameController.AddScore();
        }
        if (other.tag == "Destroy") {
            Destroy(gameObject);
        }
    }

    void ChangeSpeed(float tempSpeed)
    {
        speed = tempSpeed;
        GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
    }

    void ChangeMultiplier(int multiplier1) {
        multiplier = multiplier1;
    }
}
