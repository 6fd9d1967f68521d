using UnityEngine;

/// <summary>
/// A pick-up worth ballCount balls, given to the snake of the ball that enters its trigger.
/// </summary>
public class BallItem : PoolInstance {

	public int ballCount = 5;

	void OnTriggerEnter(Collider other) {
		Ball ball = other.GetComponent<Ball>();
		if (ball != null) {
			ball.BallSnake.Give(ballCount);
			DestroyPoolInstance();
		}
	}
}
