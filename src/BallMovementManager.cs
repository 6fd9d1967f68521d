/*
 * Global hit cooldown. NotifyBallHitBlock blocks hits for currentDelayBetweenHits seconds and
 * records the block's value. FixedUpdate counts that time down, and CanHit reports when it has run
 * out.
 */
using UnityEngine;

public class BallMovementManager : MonoBehaviour {

	private static BallMovementManager instance;
	
	public float currentDelayBetweenHits = 0.15f;
	/// <summary>
	/// This starts true with zero time left, so the first FixedUpdate clears it.
	/// </summary>
	private bool isHitting = true;
	private float remainingTimeBeforeCanHitAgain;

	public int lastBallHitVal = 0;
	public static BallMovementManager Instance {
      get { 
        return instance;
      }
    }
	
	
    void Awake() {
      if (instance == null) {
        instance = this;
      } else {
        Debug.LogWarning("A singleton can only be instantiated once!"); 
        Destroy(gameObject);
        return;
      }
    } 
	
	void FixedUpdate() {
		if (isHitting) {
			// With the default 0.15 delay and a 0.02 fixed step, eight steps bring the time to
			// zero or below.
			remainingTimeBeforeCanHitAgain -= Time.deltaTime;
			
			if (remainingTimeBeforeCanHitAgain <= 0.0f) {
				remainingTimeBeforeCanHitAgain = 0.0f;
				isHitting = false;
			} 
		}
	}

	public void NotifyBallHitBlock(Block block) {
		isHitting = true;
		lastBallHitVal = block.Value;
		remainingTimeBeforeCanHitAgain = currentDelayBetweenHits;
	}

	public bool CanHit
	{
		get
		{
			return !isHitting;
		}
	}
	
	 void OnDestroy() {
      if (BallMovementManager.instance == this) {
        BallMovementManager.instance = null;
      }
    }
}
