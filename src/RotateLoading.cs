using UnityEngine;

public class RotateLoading : MonoBehaviour {
	public float speed;
	// Update is called once per frame
	void Update () {
		// The turn is per frame, not scaled by time. For example, speed 150 turns 2 degrees each
		// frame.
		transform.Rotate (0, 0, speed / 75f);
	}
}
