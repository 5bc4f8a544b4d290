/*
 * Drives the level select screen. Start loads level 1 defaults into Constants, reads the saved
 * unlock count and makes that many level buttons clickable, then starts or stops the menu audio
 * from the SoundEnabled pref. Each click in Update casts a ray from HUDCamera and acts on the tag
 * it hits: a number tag stores that level's settings in Constants, Next loads ObjectiveScene with
 * them, Back returns to MainMenu, and down and up page through the level buttons in groups of
 * four, four and three. On Android and iOS the pause and quit callbacks close and reopen analytics
 * through AGameUtils.
 */
using UnityEngine;

public class PlayerActive1 : MonoBehaviour
{
    /// <summary>
    /// Level buttons shown in three pages: Level1 to Level4 at downNumber 0, Level5 to Level8 at 1,
    /// Level9 to Level11 at 2.
    /// </summary>
    public GameObject Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9, Level10, Level11;
    public Camera HUDCamera;
    int numberOfLevels = 11;
    /// <summary>
    /// Number of leading level buttons that are unlocked, read from PlayerPrefs in Start.
    /// </summary>
    int UnlockedLevel = 0;
     public GameObject Level,Loading,backButton;
    int temp = 0;
    /// <summary>
    /// Index of the page of level buttons now shown, starting at 0; down adds one and up takes one
    /// away.
    /// </summary>
    int downNumber=0,upNumver;
    private GameObject up,down;

    public GameObject[] LevelsArray;
    public  AudioClip buttonSound;
    public AudioClip levelselectSound;
    // Use this for initialization
    void Start()
    {
        // Level 1 defaults, so Next works even before any level is tapped; Timing here is 100,
        // while tapping tag "1" sets 300.
        Constants.Level = 1;
        Constants.enemyPerLevel = 2;
        Constants.Timing = 100;
        Constants.Steering_Flag = true;
        // On first run the unlock count is saved as 1, so only the first level button opens.
        if (!PlayerPrefs.HasKey(Constants.Player_Last_Unlock))
        {
            PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 1);
        }
        // The saved unlock value sets how many level buttons are unlocked.
        UnlockedLevel =   PlayerPrefs.GetInt(Constants.Player_Last_Unlock);
        // Children of Level are taken as the level buttons in order: with a saved value of 3,
        // children 0, 1 and 2 are unlocked. For each, its own first child is hidden and a
        // BoxCollider is added, which the click raycast in Update needs in order to hit it.
        for (int i = 0; i < Level.transform.GetChildCount(); i++)
        {
            if (i < UnlockedLevel)
            {
                Debug.Log(UnlockedLevel);
                Level.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
                Level.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
            }
        }
           // SoundEnabled 1 means sound off and stops the menu audio; 0, which is also what an
           // unset key returns, plays it. Every one-shot sound below follows the same rule.
           if(PlayerPrefs.GetInt("SoundEnabled")==1)
            {
                audio.Stop();
            }
            else
            {
                audio.Play();
            }
		   Constants.objectiveText = "Drive car to safe point and Kill all 4 Criminals and save the civilians!";
    }
    // Update is called once per frame
    void Update()
    {
        // Escape, which Unity also reports for the Android back key, leaves for MainMenu without
        // resetting Constants.Level.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			Application.LoadLevel("MainMenu");
        }
        // Only a press is handled; the collider under the pointer, seen from HUDCamera, decides
        // the action by its tag.
        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit hit;
            Ray ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // This sound plays for any collider hit, so Back, Next, up and down play it along
                // with buttonSound.
                if(PlayerPrefs.GetInt("SoundEnabled")==0)
                {
                    audio.PlayOneShot(levelselectSound);
                }

                // A level tag only sets Constants and the "score" pref; no scene loads until Next
                // is tapped. The branches differ only in their values, e.g. tag "8" gives 12
                // enemies, Timing 500 and score 10.
                if (hit.transform.tag == "1")
                {
			    Constants.objectiveText="Drive car to safe point and Kill all 4 Criminals and save the civilians!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 1;       
                    Constants.enemyPerLevel = 2;
                    PlayerPrefs.SetInt("score", 2);
                    Constants.Timing = 300;
                    
                }
               else if (hit.transform.tag == "2")
                {
				 Constants.objectiveText="Drive car to safe point and kill all 7 Criminals with 1 Head Shot to save civilians !"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 2;
                    Constants.enemyPerLevel = 3;
                    PlayerPrefs.SetInt("score", 4);
                    Constants.Timing = 300;
                }
                else if (hit.transform.tag == "3")
                {
				  Constants.objectiveText="Drive car to safe point and Kill 8 Criminals and save Civilians in time to Complete Level!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 3;
                    Constants.enemyPerLevel = 5;
                    PlayerPrefs.SetInt("score", 5);
                    Constants.Timing = 300;
                }
                  else if (hit.transform.tag == "4")
                {
					 Constants.objectiveText="Drive car to safe point and Kill all 10 Criminals to save life of Civilians!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 4;
                    Constants.enemyPerLevel = 6;
                    PlayerPrefs.SetInt("score", 6);
                    Constants.Timing = 300 ;
                }
                  else if(hit.transform.tag == "5")
                  {
					 Constants.objectiveText=" Drive car to safe point and Kill 8 Enemies and save Civilians in time to Complete Level!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 5;
                    Constants.enemyPerLevel = 6;
                    PlayerPrefs.SetInt("score", 8);
					Constants.Timing = 300;
                }
                  else if(hit.transform.tag == "6")
                  {
					 Constants.objectiveText="Drive car to safe point and Kill 12 Enemies with minimum 2 Head Shots in time to Complete Level!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 6;
                    Constants.enemyPerLevel = 7; 
                    PlayerPrefs.SetInt("score", 10);
					Constants.Timing = 300 ;
                }
                  else if(hit.transform.tag == "7")
                  {
					   Constants.objectiveText="Drive car to safe point and Its a big challenge for you to drive car to safe point and Kill all 14 Criminals!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 7;        
                    Constants.enemyPerLevel = 10; 
                    PlayerPrefs.SetInt("score", 8);
					Constants.Timing = 300 ;
                }
                  else if(hit.transform.tag == "8")
                  {
				   Constants.objectiveText="Drive car to safe point and Kill 6 Enemies with only Head Shots and save life of Civilians!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 8;
                    PlayerPrefs.SetInt("score", 10);
                    Constants.enemyPerLevel = 12; 
					Constants.Timing = 500 ;
                }
                 else if(hit.transform.tag == "9")
                 {
				   Constants.objectiveText="Drive car to safe point and Kill 15 Enemies with 3 Head Shots and save life of Civilians!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 9;
                    PlayerPrefs.SetInt("score", 6);
					Constants.Timing = 500;
                    Constants.enemyPerLevel = 18; 
                 }
                  else if(hit.transform.tag == "10")
                  {
					   Constants.objectiveText="Drive car to safe point and Kill 20 Enemies with 6 Head Shots and save life of Civilians!"   ;
                    Constants.Steering_Flag = true;
                    Constants.Level = 10;
					Constants.Timing = 500;
                    Constants.enemyPerLevel = 15; 
                    PlayerPrefs.SetInt("score", 20);
                  }
          else if (hit.transform.tag == "Back")
          {
              // Back sets Constants.Level to 0 before loading MainMenu, which Escape does not do.
              Constants.Level = 0;
              if(PlayerPrefs.GetInt("SoundEnabled")==0)
              {
                  audio.PlayOneShot(buttonSound);
              }
             MainMenu.hzapp=false;
             Application.LoadLevel("MainMenu");
          }
          else if (hit.transform.tag == "videobutton")
          {
              Debug.Log("Video button pressed");
          }
          else if (hit.transform.tag == "Next")
          {
              // ObjectiveScene gets whatever Constants now hold: the last level tapped, or the
              // Start defaults if none was.
              Debug.Log("Constants.Level  " + Constants.Level);
              if(PlayerPrefs.GetInt("SoundEnabled")==0)
              {
                  audio.PlayOneShot(buttonSound);
              }
              Application.LoadLevel("ObjectiveScene");

          }
          // Page change: after the counter moves, all eleven buttons are set so that only that
          // page's group is active.
          if (hit.transform.tag == "down")
          {
              if(PlayerPrefs.GetInt("SoundEnabled")==0)
              {
                  audio.PlayOneShot(buttonSound);
              }

               // There is no upper bound: a third down press sets downNumber to 3, matches neither
               // case and leaves the page as it was, and then two up presses are needed before the
               // page changes.
               downNumber++;
              if (downNumber == 1)
              {
                  Level1.SetActive(false);
                  Level2.SetActive(false);
                  Level3.SetActive(false);
                  Level4.SetActive(false);

                  Level5.SetActive(true);
                  Level6.SetActive(true);
                  Level7.SetActive(true);
                  Level8.SetActive(true);
                  Level9.SetActive(false);
                  Level10.SetActive(false);
                  Level11.SetActive(false);
              }
              if (downNumber == 2)
              {
                  Level1.SetActive(false);
                  Level2.SetActive(false);
                  Level3.SetActive(false);
                  Level4.SetActive(false);

                  Level5.SetActive(false);
                  Level6.SetActive(false);
                  Level7.SetActive(false);
                  Level8.SetActive(false);
                  Level9.SetActive(true);
                  Level10.SetActive(true);
                  Level11.SetActive(true);
              }
          }
          if (hit.transform.tag == "up")
          {
              if(PlayerPrefs.GetInt("SoundEnabled")==0)
              {
                  audio.PlayOneShot(buttonSound);
              }
              // Up only has cases for 1 and 0: a press at 0 makes the counter -1 and keeps the
              // first page, and the next down press brings it back to 0 with no change shown.
              downNumber--;

              if (downNumber == 1)
              {
                  Level1.SetActive(false);
                  Level2.SetActive(false);
                  Level3.SetActive(false);
                  Level4.SetActive(false);

                  Level5.SetActive(true);
                  Level6.SetActive(true);
                  Level7.SetActive(true);
                  Level8.SetActive(true);
                  Level9.SetActive(false);
                  Level10.SetActive(false);
                  Level11.SetActive(false);
              }
              if(downNumber==0)
              {
                  Level1.SetActive(true);
                  Level2.SetActive(true);
                  Level3.SetActive(true);
                  Level4.SetActive(true);

                  Level5.SetActive(false);
                  Level6.SetActive(false);
                  Level7.SetActive(false);
                  Level8.SetActive(false);
                  Level9.SetActive(false);
                  Level10.SetActive(false);
                  Level11.SetActive(false);
              }
          }
            }
        }
    }
    /// <summary>
    /// Shows the Loading object and hides the back button.
    /// </summary>
    void LoadingScreen()
    {
        Loading.SetActive(true);
        backButton.SetActive(false);
    }
	
	/// <summary>
	/// On Android and iOS players, analytics are closed through AGameUtils when the app quits.
	/// </summary>
	void OnApplicationQuit()
	{
	if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
		AGameUtils.closeAnalytics();
	}
	}

	/// <summary>
	/// Pausing closes analytics on Android and iOS; resuming reopens them only on Android, so on
	/// iOS this method leaves them closed after a resume.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (pauseStatus)
            {

                //On App Pause
                AGameUtils.closeAnalytics();

            }
            else if (Application.platform == RuntimePlatform.Android)
            {

                //On App Resume
                AGameUtils.initAnalytics();
            }
        } 
	}

}
