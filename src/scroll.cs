using UnityEngine;

public class scroll : MonoBehaviour {

	public ScrollTo  scrolOption;
	public float speed;
	 
	// Update is called once per frame
	void Update () {
		if (scrolOption == ScrollTo.up) {
			// Offset is game time times speed; speed 0.5 at 10 seconds gives y offset 5.
			Vector2 offSet = new Vector2 (0, Time.time * speed);
			GetComponent<Renderer> ().material.mainTextureOffset = offSet;
		} else if (scrolOption == ScrollTo.down) {
			
		}
	}

	public enum ScrollTo
	{
		up,down
	}

}
