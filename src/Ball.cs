/*
 * A pooled ball that, when it hits a block, adds one point, spawns a hit effect at its own
 * position, passes the block to its owning BallSnake and then returns itself to the pool. Touching
 * the finish line may start the game-over sequence.
 */
using UnityEngine;

public class Ball : PoolInstance {

    BallSnake  ballSnake;
    
    public BallMovement movementController = null;

    public System.Action onFall;

    public SphereCollider sphereCollider;

    void Start()
    {
        // The saved skin index picks the sprite from GameController's skin list, so it must be
        // within that list's range.
        GetComponent<UnityEngine.UI.Image>().sprite = GameController.Instance.snakeSkins[PlayerPrefs.GetInt("SkinSelected")];
    }


    public void Hit(Block block) {
		ScoreManager.Instance.AddScore (1);
		BallFxFactory.Instance.CreateBallFx().transform.position = transform.position;
        // ballSnake must already be set through the BallSnake property. The pool release comes
        // last, after the effect has read this ball's position.
        ballSnake.Hit(this, block);
		DestroyPoolInstance ();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FinishLine")
        {
            print("A");
            // GameOverCall(true, false) runs only in two cases: in challenge play before game
            // over, or after game over outside a challenge. Any other combination does nothing.
            if (!GameController.Instance.gameOver && GameController.Instance.challengeToPlay != null)
            {
                print("B");
                StartCoroutine(GameController.Instance.GameOverCall(true, false));
            }
            else if (GameController.Instance.gameOver && GameController.Instance.challengeToPlay == null)
            {
                print("C");
                StartCoroutine(GameController.Instance.GameOverCall(true, false));
            }
        }
    }

    public BallSnake BallSnake
    {
        get
        {
            return this.ballSnake;
        }
        set
        {
            this.ballSnake = value;
        }
    }

    private bool IfBallCanHit()
    {
        return true;
    }

    public bool CanHit
    {
        get
        {
            // A hit needs both the global cooldown and this ball's snake to allow it.
            return BallMovementManager.Instance.CanHit && this.ballSnake.CanHit(this);
        }
    }

    public float Radius
    {
        get
        {
            return sphereCollider.radius;
        }
    }
}
