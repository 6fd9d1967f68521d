/*
 * Keeps a chain of balls that follows a lead ball along a recorded trail of positions. The lead
 * ball is balls[0] and the last ball made lead has its movement enabled. Every LateUpdate the
 * object moves to the lead, the count text is refreshed, and UpdateSnake records the lead's
 * position into points and lays the following balls along that trail, spacing apart. Hit removes
 * the lead when it strikes a block, promotes the next ball and trims the trail; once no balls are
 * left it saves the best score and ends the game through GameController.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallSnake : MonoBehaviour {

    /// <summary>
    /// Set by Awake for the first instance; any later instance destroys its own game object.
    /// </summary>
    static BallSnake instance;
    /// <summary>
    /// balls[0] is the lead; the rest follow in list order along the trail.
    /// </summary>
    List<Ball> balls = new List<Ball>();
    Ball mainBall;
    /// <summary>
    /// Trail of lead positions with the newest at index 0; UpdateSnake cuts it to just the length
    /// needed to place every ball.
    /// </summary>
    List<Vector3> points = new List<Vector3>();

    public float spacing = 0.75f;
    [SerializeField]
    public int startBallCount = 5;
    /// <summary>
    /// Minimum distance the lead must move before a new trail point is inserted; compared as a
    /// squared length.
    /// </summary>
    public float trailResolution = 0.1f;

    public int BallCount
    {
        get
        {
            return balls.Count;
        }
    }

    /// <summary>
    /// Lets the IncreaseSnakeSize win coroutine start at most once.
    /// </summary>
    bool challengeCompletedOnce = true;

    public static BallSnake Instance
    {
        get
        {
            return instance;
        }
    }

    public Ball MainBall
    {
        get
        {
            return mainBall;
        }
    }

    public Text valueTextComponent;

    public AudioSource audi;

    private void Start()
    {
        LaunchSnake(transform.position);
    }

    /// <summary>
    /// Only the current lead ball may strike blocks; any follower gets false.
    /// </summary>
    public bool CanHit( Ball ball )
    {
        if ( ball != mainBall )
        {
            return false;
        }

        return true;
    }

    void CreateBalls()
    {
        CreateBalls( startBallCount );
    }


    /// <summary>
    /// New balls are appended at the tail with movement off, so only UpdateSnake places them.
    /// </summary>
    internal void CreateBalls( int ballCount )
    {
        for ( int i = 0; i < ballCount; ++i )
        {
            Ball b = BallFactory.Instance.CreateBall();
            b.BallSnake = this;

            b.movementController.Active = false;
            balls.Add( b );
        }

        // With an IncreaseSnakeSize challenge, reaching the target ends the game as a win; e.g.
        // target 20, 18 balls, Give(3) gives 21 and triggers it.
        if ( GameController.Instance.challengeToPlay != null )
        {
            if ( GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.IncreaseSnakeSize ) )
            {         
                if ( balls.Count >= GameController.Instance.challengeToPlay.snakeTargetSize )
                {
                    if ( challengeCompletedOnce )
                    {
                        challengeCompletedOnce = false;
                        StartCoroutine( GameController.Instance.GameOverCall( true, true ) );
                    }                                         
                }
            }
        }
    }

    public void Give( int ballCount )
    {
        CreateBalls( ballCount );
    }



    /// <summary>
    /// Returns false and changes nothing for a non-lead ball; otherwise it refreshes the trail
    /// first so oldPos is the lead's current spot.
    /// </summary>
    public bool Hit( Ball ball, Block block )
    {
        if ( CanHit(ball) == false)
        {
            return false;
        }
        UpdateSnake();
        Vector3 oldPos = Vector3.zero;

        if ( balls.Count > 0 )
        {
            oldPos = balls[0].movementController.Position_Visual;
            balls.RemoveAt( 0 );
        }

        // Snake is empty: store the score under BestScore if it beats the saved one.
        if ( balls.Count <= 0 )
        {
            int score = PlayerPrefs.GetInt("BestScore");
            if(ScoreManager.Instance.Score > score)
            {
                PlayerPrefs.SetInt("BestScore", ScoreManager.Instance.Score);
            }
           //func- called when all balls fell and snake fully destroyed
            audi.Stop();

            // DieWithBalls ends as a win, the other listed types as a loss; without a challenge
            // CallNow ends the game one second later.
            if ( GameController.Instance.challengeToPlay != null )
            {
                if ( GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.DieWithBalls ) )
                {
                    GameController.Instance.startTimer = false;
                    StartCoroutine( GameController.Instance.GameOverCall( true, true ) );
                }
                else if (
                    GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.ScorePoints ) ||
                    GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.TravelMeter ) ||
                    GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.IncreaseSnakeSize ) ||
                    GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.SurviveWithBalls ) ||
                    GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.Classic )
                    )
                {
                    GameController.Instance.startTimer = false;
                    StartCoroutine( GameController.Instance.GameOverCall( false, true ) );
                }
            }
            else
            {
                Invoke("CallNow", 1);
            }
            GetComponent<AudioSource>().Play();
        }
        else
        {
            // The former second ball is now the lead; norm points from it back toward where the
            // struck lead was.
            Vector3 mainBallPos = balls[0].movementController.Position_Visual;
            Vector3 v = oldPos - mainBallPos;
            Vector3 norm = v.normalized;

            // Finds trail points lying ahead of the new lead along norm; e.g. points 0 to 2 ahead
            // and 3 behind gives removeIndex 2, removing 0 and 1, and the former point 2 becomes
            // index 0.
            int removeIndex = 0;
            for ( int i = 0; i < points.Count; ++i )
            {
                float dist = Vector3.Dot( ( mainBallPos - points[i] ), norm );
                if ( dist >= 0 )
                {
                    break;
                }
                removeIndex = i;
            }

            points.RemoveRange( 0, removeIndex );



            // Keeps the struck lead's x while keeping the new lead's own y.
            mainBallPos.x = oldPos.x;
            SetMainBall();
            mainBall.movementController.Position_Visual = mainBallPos;
            // Trail now starts exactly at the new lead, replacing the last point that lay ahead of
            // it.
            points[0] = mainBallPos;

            UpdateSnake();
        }
        return true;
    }

    /// <summary>
    /// Called by name through Invoke one second after the snake empties with no challenge.
    /// </summary>
    private void CallNow()
    {
        StartCoroutine(GameController.Instance.GameOverCall(false, false));
    }
    /// <summary>
    /// Shows the follower count, hiding the text when empty; with 4 balls it shows 3.
    /// </summary>
    void UpdateText()
    {
        if(BallCount <= 0)
        {
            valueTextComponent.enabled = false;
        }
        else
        {
            valueTextComponent.enabled = true;
        }

        valueTextComponent.text = (BallCount - 1).ToString();

        if ( MainBall != null )
        {
            transform.position = mainBall.transform.position;
        }
    }


    /// <summary>
    /// LateUpdate runs after every Update of the frame, so the object, text and trail use the
    /// lead's position for this frame.
    /// </summary>
    void LateUpdate()
    {
        transform.position = mainBall.transform.position;
        UpdateText();
        UpdateSnake();
    }

    /// <summary>
    /// Clears both lists without destroying old balls, builds startBallCount new ones, makes the
    /// first the lead and seeds the trail with two copies of its position.
    /// </summary>
    public void LaunchSnake(Vector3 position)
    {
        points.Clear();
        balls.Clear();
        CreateBalls();
        SetMainBall();

        mainBall.movementController.Position_Physical = position;
        points.Add( mainBall.movementController.Position_Visual );
        points.Add( points[0] );

    }

    /// <summary>
    /// Runs before Start, so instance is set before LaunchSnake uses the singletons.
    /// </summary>
    void Awake()
    {
        if ( instance == null )
        {
            BallSnake.instance = this;
        }
        else
        {
            Debug.LogWarning( "A singleton can only be instantiated once!" );
            Destroy( gameObject );
        }
    }

    /// <summary>
    /// Reads balls[0], so at least one ball must exist.
    /// </summary>
    void SetMainBall()
    {
        this.mainBall = balls[0];
        BallManager.Instance.SetMainBall(this.mainBall);
        mainBall.movementController.Active = true;

    }



    /// <summary>
    /// Walks trail segments from the lead, with s the distance still needed to the next ball; e.g.
    /// spacing 0.75, segments 0.5 then 1.0: s drops to 0.25, ball 1 lands 0.25 into the second
    /// segment and ball 2 at its end.
    /// </summary>
    void UpdateSnake()
    {
        if ( points.Count > 0 )
        {
            points[0] = mainBall.movementController.Position_Visual;

            if ( points.Count == 1 )
            {
                points.Add( points[0] );
            }
            else
            {
                // A new point is inserted only after the lead moves trailResolution from the last
                // one; otherwise index 0 just tracks the lead.
                if ( ( points[0] - points[1] ).sqrMagnitude >= trailResolution * trailResolution )
                {
                    points.Insert( 1, points[0] );
                }
            }

            int iBall = 1;
            float s = spacing;

            int iPoint = 0;
            for ( ; iPoint < points.Count - 1 && iBall < balls.Count; ++iPoint )
            {
                Vector3 p = points[iPoint];
                Vector3 pNext = points[iPoint + 1];


                Vector3 diff = pNext - p;
                float d = diff.magnitude;

                if ( d > 0 )
                {
                    Vector3 pd = diff.normalized;

                    Vector3 pos = p;
                    while ( s <= d && iBall < balls.Count )
                    {
                        pos = pos + pd * s;
                        d -= s;

                        balls[iBall].transform.position = pos;

                        s = spacing;
                        ++iBall;
                    }

                    s -= d;
                }
            }

            // Balls the trail is too short to reach are stacked on its last point.
            Vector3 lastPos = points[points.Count - 1];

            for ( int i = iBall; i < balls.Count; ++i )
            {
                balls[i].transform.position = lastPos;
            }


            // Keeps points up to the end of the last segment that placed a ball and drops the
            // older ones; if every point was used nothing is removed.
            ++iPoint;

            if ( iPoint < points.Count )
            {
                points.RemoveRange( iPoint, points.Count - iPoint );
            }
        }

    }



}
