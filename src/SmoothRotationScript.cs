using UnityEngine;
using UnityEngine.UI;

public class SmoothRotationScript : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	float rotationY = 0F;
	float rotationX = 0F;
	public float rotx = 0.0f;
	float roty = 0.0f;
	public float speed = 1f;
	public float speed_zoomed = 0.06f;
	float xSmooth;
	float ySmooth;
	float xVelocity;
	float yVelocity;
	public float smoothTime = 0.3f;
	bool isZoomed = false; // Flag used to detect if player is aiming down sights 
	public float minRotY = -60.0f;
	public float maxRoty = 60.0f;
	public float minRotx = -30.0f;
	public float maxRotx = 30.0f;
	Ray ray;
	RaycastHit hit;

	void Start ()
	{
		speed = Constants.senstivity;
	}
	
	void HandleZoomButton_Clicked_Event ()
	{
		isZoomed = !isZoomed;
	}

	#region 
	void  Update (){
		speed = Constants.senstivity;
		#if !UNITY_WEBPLAYER && UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0 && !Constants.gamepause && !Constants.gamecomplete && !Constants.gameover && !Constants.settingPressed) 
			{ 
				for (int i = 0; i < Input.touchCount; ++i) 
				{
					Touch t = Input.GetTouch(i);
					ray = Camera.main.ScreenPointToRay(t.position);

					rotx -= t.deltaPosition.x * speed;
				    roty += t.deltaPosition.y * speed;
				    roty = Mathf.Clamp(roty, minRotY, maxRoty);
					
				}
			}

				xSmooth = Mathf.SmoothDamp(xSmooth, rotx, ref xVelocity, smoothTime);
                ySmooth = Mathf.SmoothDamp(ySmooth, roty, ref yVelocity, smoothTime);
                transform.localEulerAngles = new Vector3(-ySmooth,- xSmooth, 0);
		}
			
		#endif	
	}
	#endregion
}
