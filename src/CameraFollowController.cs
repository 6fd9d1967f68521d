/*
 * Moves the camera vertically after the main ball with SmoothDamp, keeping the y offset measured
 * at Start, and in a TravelMeter challenge also counts distance travelled and ends the game once
 * the target is met.
 */
using UnityEngine;

public class CameraFollowController : MonoBehaviour {

    public float smoothTime = 0.5f;
    public float camMoveSpeed = 1f;
    Ball ball;

    float currentVelocity;
    float offset = 0;
    float tm = 0;

    void FixedUpdate()
    {
        UpdateFollow( Time.deltaTime );
    }

    private void Start()
    {
        // Offset between camera and main ball, measured once and kept for the rest of play.
        offset = transform.position.y - BallManager.Instance.MainBall.movementController.Position_Visual.y;
    }

    void UpdateFollow( float deltaTime )
    {
        if ( GameController.Instance.challengeToPlay != null )
        {
            if ( GameController.Instance.challengeToPlay.challengeTyp.Equals( Challenges2.ChallengeType.TravelMeter ) )
            {           
                if ( GameController.Instance.startTraveling == true && GameController.Instance.gameOver == false )
                {
                    // Checked before the increment, so the win starts on the step after the target
                    // is reached.
                    if ( GameController.Instance.travelledInMeters >= GameController.Instance.challengeToPlay.targetTravelInMeters )
                    {
                        StartCoroutine( GameController.Instance.GameOverCall( true, true ) );
                    }

                    // Adds 4 meters per second of fixed time, truncated; e.g. 2.6 s gives tm 10.4
                    // and 10 meters.
                    tm = tm + ( Time.fixedDeltaTime * 4 );
                    GameController.Instance.travelledInMeters = ( int )tm;
                    GameController.Instance.UpdateUIData();
                }

            }
        }     

        if ( BallManager.Instance.MainBall != null )
        {
            Vector3 ballPos = BallManager.Instance.MainBall.transform.position;
            Vector3 pos = transform.position;
            // Damps in ball-relative coordinates, then restores the offset; scaling deltaTime by
            // camMoveSpeed makes larger speeds converge faster, with no top speed.
            pos.y = Mathf.SmoothDamp( pos.y - offset, ballPos.y, ref currentVelocity, smoothTime , float.PositiveInfinity, deltaTime * camMoveSpeed) + offset;
            transform.position = pos;
        }
    }
}
