/// <summary>
/// A challenge to play and its targets; blocksDestroyed counts the Classic blocks so far.
/// </summary>
[System.Serializable]
public class Challenges2 {

	public enum ChallengeType { Classic, DieWithBalls, ScorePoints, TravelMeter, IncreaseSnakeSize, SurviveWithBalls }

	public ChallengeType challengeTyp;
	public int snakeTargetSize;
	public int blockNumToDestroy;
	public int blocksDestroyed;
	public int blockDestroyQtyTarget;
	public int targetTravelInMeters;
}
