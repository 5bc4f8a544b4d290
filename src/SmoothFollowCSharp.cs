	using UnityEngine;
	 
	 
	 
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	public class SmoothFollowCSharp : MonoBehaviour {
		public GameObject tempObj;
		public Transform target;
		public float distance = 6.0f; 
		public float height = 1.5f; 
		public float heightDamping = 2.0f; 
		public float rotationDamping = 3.0f;
		/// <summary>
		/// LateUpdate runs after the target has moved in Update, so the camera uses this frame's
		/// position.
		/// </summary>
		void LateUpdate () {
			// The target is looked up by the Truck tag every frame, so the camera follows
			// whichever object carries it. With none, it stays put.
			tempObj = GameObject.FindGameObjectWithTag("Truck");
		        target = tempObj != null ? tempObj.transform : null;
			if (!target)
				return;
	 
			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y;
			// The camera height is the target's height plus 1.5 units.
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
			// Only the damped yaw sets the offset. The target's pitch and roll are ignored: with
			// distance 6, the camera sits 6 units behind on the ground plane.
			transform.position -= currentRotation * Vector3.forward * distance;
	 
			// Set the height of the camera
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	 
			// Always look at the target
			transform.LookAt (target);
		}
	}
