using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	private static ScoreManager instance;
	private int score;

	public Text scoreText;

	public static ScoreManager Instance {
		get {
			return instance;
		}
	}

	public int Score {
		get {
			return score;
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

	public void AddScore(int points) {
		score += points;
		scoreText.text = score.ToString();
	}

	void OnDestroy() {
		if (ScoreManager.instance == this) {
			ScoreManager.instance = null;
		}
	}
}
