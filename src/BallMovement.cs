using UnityEngine;

/// <summary>
/// While Active, moves the ball forward (+y) and sideways by the Horizontal axis. Both positions are
/// the transform's.
/// </summary>
public class BallMovement : MonoBehaviour {

	public float speed = 3f;
	public float sideSpeed = 2f;

	public bool Active { get; set; }

	public Vector3 Position_Visual {
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Vector3 Position_Physical {
		set { transform.position = value; }
	}

	void FixedUpdate() {
		if (Active) {
			transform.position = transform.position + new Vector3(Input.GetAxis("Horizontal") * sideSpeed, speed, 0) * Time.deltaTime;
		}
	}
}
