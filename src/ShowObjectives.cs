/*
 * Types the current level's objective one character every 0.13 seconds, then reveals the play
 * button. Start hides the buttons, requests an ad, picks the text from Constants.Level and starts
 * the typing coroutine. Play and Back load scenes, and quit or pause events close analytics on
 * mobile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowObjectives : MonoBehaviour
{

    public AudioClip LetterSound;
    public AudioClip buttonSound;

    public GameObject playButton;
	public GameObject loading;
    public Text text;
	string letter = string.Empty;
	int i = 0; 

    void Start()
    {
        playButton.SetActive(false);
		loading.SetActive (false);
		text.text = string.Empty;
		// The interstitial is requested up front, before any text is typed.
		MoPubAds.requestInterstitalAd (MoPubAds._interstitialOnObjectiveId);
		// Levels outside 1 to 10 match no branch, so objectiveText keeps whatever value it already
		// held.
		if (Constants.Level == 1) {
			Constants.objectiveText = "Drive Car to goto Bank and Kill all 9 Robbers inside the Bank and Save Civilians!";		
		}
		if (Constants.Level == 2) {
			Constants.objectiveText = "Robbers stole the money and came outside the bank, Drive Car to goto Bank and kill all 12 of them !";		
		}
		if (Constants.Level == 3) {
			Constants.objectiveText = "Inside the Bank Robbers hostage the Civilians,Drive Car to goto Bank and save Civilians!";		
		}
		if (Constants.Level == 4) {
			Constants.objectiveText = "Robbers attack on Subway Station kill all Robbers and save Civilians life !";		
		}
		if (Constants.Level == 5) {
			Constants.objectiveText = "Outside the Bank Robber take a civilian on gun point go and save Civilians life !";		
		}
		if (Constants.Level == 6) {
			Constants.objectiveText = "Go to Subway Station and save Civilians from Robbers!";		
		}
		if (Constants.Level == 7) {
			Constants.objectiveText = "Go to Bank and save the Bank Robbery from Robbers!";		
		}
		if (Constants.Level == 8) {
			Constants.objectiveText = "Kill all Robbers inside or outside the Bank!";		
		}
		if (Constants.Level == 9) {
			Constants.objectiveText = "Save the Passengers life at Subway Station from Robbers!";		
		}
		if (Constants.Level == 10) {
			Constants.objectiveText = "Kill all Robbers inside or outside Bank to save Bank Robbery and Civilians Life !";		
		}
		// The coroutine starts once the level text is set, since its loop reads the text's length
		// before its first wait.
		StartCoroutine (waitForNext ());

    }
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("LevelSelection");
		}
	}
    IEnumerator waitForNext()
    {
		// j only counts passes while the field i picks the character; both step once per pass, so
		// an 80-character text finishes after about 80 × 0.13 = 10.4 seconds.
		for (int j = 0; j < Constants.objectiveText.Length; j++) 
		{
			yield return new WaitForSeconds (0.13f);
			letter = string.Empty + Constants.objectiveText [i];
			i++;
			text.text = text.text + letter;
			// A SoundEnabled value of 0, which is also what GetInt returns for a missing key, is
			// the case that plays sounds.
			if (PlayerPrefs.GetInt ("SoundEnabled") == 0) {
				audio.PlayOneShot (LetterSound);
			}
		}
		playButton.SetActive (true);

    }

    public void Play()
    {
		if (PlayerPrefs.GetInt ("SoundEnabled") == 0) {
			audio.PlayOneShot(buttonSound);
		}
		Debug.Log (Constants.Level);
		LoadingScreen ();
		// Level scenes sit three build indices after the level number, so level 1 loads scene 4.
		Application.LoadLevel (Constants.Level+3);
    }
    public void Back()
    {
		if (PlayerPrefs.GetInt ("SoundEnabled") == 0) {
			audio.PlayOneShot (buttonSound);
		}
		Application.LoadLevel("LevelSelection");
    }
	/// <summary>
	/// Only shows the overlay; the caller then starts the scene load.
	/// </summary>
	private void LoadingScreen()
	{
		loading.SetActive (true);
	}



	void OnApplicationQuit() 
	{	
		// Quitting closes analytics only on Android or iOS players.
		if(Application.platform == RuntimePlatform.Android  || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");	
			AGameUtils.closeAnalytics();
		}
	}


	void OnApplicationPause (bool pauseStatus) 
	{
		if(Application.platform == RuntimePlatform.Android  || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
			// Pausing closes analytics, but resuming reopens it only on Android, so on iOS it
			// stays closed after a pause.
			if (pauseStatus) 
			{
				AGameUtils.closeAnalytics();
			} 
			else 
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					AGameUtils.initAnalytics();	
				}
			}
		}

	}


}
