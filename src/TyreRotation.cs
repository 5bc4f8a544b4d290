/*
 * Spins this object about its local x axis at 500 degrees per second.
 */
using UnityEngine;

public class TyreRotation : MonoBehaviour {
	
	void Start () {
	}

	void Update () {
		transform.Rotate(Vector3.right * Time.deltaTime * 500);
	}
}
