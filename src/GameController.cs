using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	private static GameController instance;

	public Sprite[] snakeSkins;
	/// <summary>
	/// Null for a round without a challenge.
	/// </summary>
	public Challenges2 challengeToPlay;
	public bool gameOver;
	public bool startTimer;
	public bool startTraveling = true;
	public int travelledInMeters;
	public Text travelText;
	public Text outcomeText;

	public static GameController Instance {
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
		}
	}

	public void UpdateUIData() {
		travelText.text = travelledInMeters + " m";
	}

	/// <summary>
	/// Everything happens before the first yield, since the caller may go back to its pool at once.
	/// </summary>
	public IEnumerator GameOverCall(bool win, bool challenge) {
		gameOver = true;
		startTraveling = false;
		if (challenge) {
			outcomeText.text = win ? "Challenge complete" : "Challenge failed";
		} else {
			outcomeText.text = win ? "Level complete" : "Game over";
		}
		InterAds.instace.ShowInterstitial();
		yield break;
	}

	void OnDestroy() {
		if (GameController.instance == this) {
			GameController.instance = null;
		}
	}
}
