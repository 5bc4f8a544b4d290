/*
 * Scales positions from an 800x480 reference layout to the current screen, and wraps the Escape
 * key check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Utils
{
	public Utils ()
	{
	}
	public static float getX (float valX)
	{
		// For example, 400 on a 1600-pixel-wide screen gives 50 percent, so 800.
		float x = (valX / 800) * 100;
		return (x / 100) * Screen.width;
	}

	public static float getY (float valY)
	{
		float y = (valY / 480) * 100;
		return (y / 100) * Screen.height;
	}

	
	public bool isBackKeyPressed ()
	{
		return Input.GetKeyDown (KeyCode.Escape);
	}
}
