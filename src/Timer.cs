/*
 * Counts the shared level time down each frame, shows it as minutes:seconds, and fails the game
 * once when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	private float TimerForMinutes;
	private float TimerForSeconds;
	private bool isAdDisplayed;
	public Text timer;
	// Use this for initialization
	void Start () 
	{
	}
		
	void Update () 
	{

		// For example, 125.7 seconds left shows as 02:05.
		if (Constants.Timing > 0.4) 
		{
			Constants.Timing -= Time.deltaTime;
			TimerForMinutes = Mathf.Floor(Constants.Timing / 60);
			TimerForSeconds = Mathf.Floor(Constants.Timing % 60);
			timer.text = TimerForMinutes.ToString("00") + ":" + TimerForSeconds.ToString("00");
		}
		else if(Constants.Timing < 0.5 && !isAdDisplayed)
		{
			// The flag keeps GameFail to a single call.
			isAdDisplayed = true;
			Constants.Steering_Flag = false;
			GameObject.Find("GameController").GetComponent<GameController> ().GameFail ();
		}
		
			
	}
}
