using UnityEngine;

public class BallManager : MonoBehaviour {

	private static BallManager instance;
	private Ball mainBall;

	public static BallManager Instance {
		get {
			return instance;
		}
	}

	public Ball MainBall {
		get {
			return mainBall;
		}
	}

	void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
		}
	}

	public void SetMainBall(Ball ball) {
		mainBall = ball;
	}

	void OnDestroy() {
		if (BallManager.instance == this) {
			BallManager.instance = null;
		}
	}
}
