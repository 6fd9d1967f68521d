/*
 * Pooled source of balls. The first instance becomes the shared Instance. Each CreateBall call
 * takes a ball from the pool, plays the attached sound and parents the ball under inSpawnObj.
 */
using UnityEngine;

public class BallFactory : Pool<Ball> {
	
	public Transform ballsRoot;
	
	private static BallFactory instance;
    public Transform inSpawnObj;
	public static BallFactory Instance
	{
		get
		{
			return BallFactory.instance;
		}
	}
	
	override protected void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning("A singleton can only be instantiated once!"); 
			Destroy(this.gameObject);
			return;
		}
		
		base.Awake();
	}
	
	public Ball CreateBall() {
		Ball ball = CreatePoolInstance();
        GetComponent<AudioSource>().Play();
		// Passing false keeps the ball's local position values instead of its world position.
		ball.transform.SetParent(inSpawnObj,false);
		return ball;
	}
	
	void OnDestroy() {
		if (BallFactory.instance == this) {
			BallFactory.instance = null;
		}
	}
}
