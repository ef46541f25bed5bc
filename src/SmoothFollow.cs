using UnityEngine;

public class SmoothFollow : MonoBehaviour {
 
	public Transform target;
	public float angle =0, distance = 10.0f, height = 5.0f, heightDamping=2.0f, rotationDamping=3.0f, viewAngle = 24.0f,rotateSensitivity = 1;
	
	// Use this for initialization
	void Start () {
	}
	void LateUpdate () 
	{
		// Early out if we don't have a target
		if (!target)
			return;
		//Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + angle;
       
        float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The damped angle is used here, so the camera trails behind while the target turns.
		transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt (target);
		// Replaces LookAt's pitch with a fixed viewAngle and zero roll, keeping only its yaw.
		transform.localEulerAngles = new Vector3(viewAngle, transform.localEulerAngles.y, 0);
	}
	
}
