/*
 * Weapon idle sway: while play is running, each frame adds a small sine-driven step to the local
 * position, so the motion accumulates frame to frame; the peak step is 0.45 / 600 = 0.00075 units.
 */
using UnityEngine;

public class GunSway : MonoBehaviour {
    float idleX;
    float idleY;
    float swayX = 0.45F;
    float swayY = 0.45F;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if ((Constants.gamepause == false) && (Constants.gamecomplete == false) && (Constants.gameover == false))
        {
            idleX = Mathf.Sin(Time.time * 3.25f) * swayX / 600f;
            idleY = Mathf.Sin(Time.time * 3.25f) * swayY / 600f;
            transform.localPosition = new Vector3(transform.localPosition.x + idleX, transform.localPosition.y + idleY, transform.localPosition.z);
       }
	}
}
