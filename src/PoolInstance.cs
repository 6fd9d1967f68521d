using UnityEngine;

public class PoolInstance : MonoBehaviour {

	/// <summary>
	/// Hands the instance back to its pool: an inactive instance is free for the next Create call.
	/// </summary>
	public void DestroyPoolInstance() {
		gameObject.SetActive(false);
	}
}
