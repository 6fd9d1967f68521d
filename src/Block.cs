/*
 * A numbered block that balls wear down one hit at a time. Collisions count only when the first
 * contact normal has positive y larger than its x in size, the collider is tagged Ball and that
 * Ball's CanHit holds; the block then notifies BallMovementManager, lets the ball react and lowers
 * its value, and at zero Kill returns it to the pool. In a Classic challenge a kill counts toward
 * the target only if the value at first hit met the threshold; in TravelMeter every hit pauses
 * travel for one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Block : SpawnItem {
    public BoxCollider boxCollider;
    public Image colorImage;
    int value;
    public Text valueTextComponent;
    /// <summary>
    /// Value at the moment of the first counted hit, read by Kill for the Classic check.
    /// </summary>
    public int firstHitVal;
    public bool contHit;
    /// <summary>
    /// Keeps ResetTravelMeter scheduled once per pause.
    /// </summary>
    bool canReset = true;
    public bool hitOnce = true;
    protected override float Extent
    {
        get
        {
            return boxCollider.size.y * 0.5f;
        }
    }

    /// <summary>
    /// The setter refreshes the text only when the value actually changes.
    /// </summary>
    public int Value
    {
        get
        {
            return value;
        }
        set
        {
            if ( this.value != value )
            {
                this.value = value;
                OnValueChange();
            }
        }
    }

    /// <summary>
    /// Lowers the backing field directly; e.g. value 1 goes to 0 and Kill runs, value 3 goes to 2
    /// and the text shows 2.
    /// </summary>
    public void Hit()
    {
        value--;

        if ( value <= 0 )
        {
            Kill();
        }
        else
        {
            OnValueChange();
        }
    }
    
    public void Kill()
    {
        if ( GameController.Instance.challengeToPlay != null )
        {
            switch ( GameController.Instance.challengeToPlay.challengeTyp)
            {
                case Challenges2.ChallengeType.Classic:
                    // Only blocks whose first-hit value was at least blockNumToDestroy count; e.g.
                    // threshold 10 counts a block first hit at 12 but not one at 8.
                    if ( firstHitVal >= GameController.Instance.challengeToPlay.blockNumToDestroy)
                    {
                        GameController.Instance.challengeToPlay.blocksDestroyed++;
                        if ( GameController.Instance.challengeToPlay.blocksDestroyed >= GameController.Instance.challengeToPlay.blockDestroyQtyTarget )
                        {
                            StartCoroutine( GameController.Instance.GameOverCall( true, true ) );
                        }
                    }
                    break;
                case Challenges2.ChallengeType.DieWithBalls:
                    break;
                case Challenges2.ChallengeType.ScorePoints:
                    break;
                case Challenges2.ChallengeType.TravelMeter:
                    break;
                case Challenges2.ChallengeType.IncreaseSnakeSize:
                    break;
                case Challenges2.ChallengeType.SurviveWithBalls:
                    break;
                default:
                    break;
            }
        }        
        DestroyPoolInstance();
    }

    /// <summary>
    /// Refreshes the shown number whenever the block is enabled.
    /// </summary>
    void OnEnable()
    {
        OnValueChange();
    }

    void OnValueChange()
    {
        valueTextComponent.text = value.ToString();
        
    }



    void OnCollisionEnter( Collision collision )
    {
        UpdateCollision( collision );
    }

    void OnCollisionStay( Collision collision )
    {
        UpdateCollision( collision );
    }

    void UpdateCollision( Collision collision )
    {
        // Only the first contact point is considered.
        Vector3 normal = collision.contacts[0].normal;

        // Contacts whose normal is mostly sideways or has y at or below zero are ignored.
        if(normal.y > 0)
        {
            float absX = Mathf.Abs(normal.x);
            if ( absX < Mathf.Abs( normal.y ) )
            {
                if ( collision.collider.tag == "Ball" )
                {
                    Ball ball = collision.gameObject.GetComponent<Ball>();

                    if ( ball != null )
                    {
                        if(ball.CanHit )
                        {
                            //if block hit only once
                            if(hitOnce)
                            {
                                hitOnce = false;
                                firstHitVal = value;
                            }

                            BallMovementManager.Instance.NotifyBallHitBlock( this );

                            ball.Hit( this );

                            Hit();

                            contHit = true;

                            // In TravelMeter the hit stops travel and schedules ResetTravelMeter
                            // after one second.
                            if ( GameController.Instance.challengeToPlay != null )
                            {
                                if ( GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.TravelMeter ) )
                                {                                    
                                    GameController.Instance.startTraveling = false;

                                    if ( GameController.Instance.startTraveling == false )
                                    {
                                        if ( canReset )
                                        {
                                            canReset = false;
                                            Invoke( "ResetTravelMeter", 1f );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } 
    }

    /// <summary>
    /// Resumes travel and allows the next hit to pause it again.
    /// </summary>
    void ResetTravelMeter()
    {
        CancelInvoke("ResetTravelMeter");
        GameController.Instance.startTraveling = true;
        canReset = true;
    }
}
