using UnityEngine;

/// <summary>
/// The hit effect. It goes back to its pool lifeTime seconds after each activation.
/// </summary>
public class BallFx : PoolInstance {

	public float lifeTime = 0.5f;

	void OnEnable() {
		Invoke("DestroyPoolInstance", lifeTime);
	}
}
