using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Slider senstivitySlider;
    public GameObject senstivityPopup;
    public GameObject minimapPressedAgain;
    public GameObject blast;
    public Camera minimapCamera;
    public GameObject minimap;
    public GameObject Player;
    public GameObject HudCamera;
    public GameObject UI;
    public GameObject PauseDialogue;
    public GameObject LevelCompleteDialogue;
    public GameObject LevelFailDialogue;
    public GameObject PlayerControls;
    public GameObject joyStick;
    Rect minimapRect;
    public AudioClip buttonSound;
    public AudioSource LevelFailSound;
    public AudioSource LevelCompleteSound;
    public AudioSource gamepauseSound;
    Vector3 position;
    public GameObject carControls;
    // Use this for initialization
    void Start()
    {
        if (Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Scene2" || Application.loadedLevelName == "Scene3")
        {
            Debug.Log("hello");
            carControls.SetActive(false);
            
        }
        Constants.settingPressed = false;
        Constants.senstivity = PlayerPrefs.GetFloat("Senstivity", 1f);
        senstivityPopup.SetActive(false);
     
        position = minimapCamera.transform.position;
        minimapRect = minimapCamera.rect;
        blast = GameObject.Find("Blast");
        blast.SetActive(false);

        Constants.carActive = false;
        Constants.headShots = 0;
        Constants.headShotsCounter = 0;
        Constants.cameraToggle = 0;
      
        Constants.gameover = false;
        Constants.gamecomplete = false;
        Constants.gamepause = false;
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.Play();
        }

        Constants.firing = false;
        Constants.anim = false;
        Constants.gamepause = false;
        Time.timeScale = 1;


       
        minimap = GameObject.Find("MiniMapCam");
        PlayerControls = GameObject.Find("Player Controls");
        UI = GameObject.Find("UI");
        PauseDialogue = GameObject.Find("PauseBg");
        LevelCompleteDialogue = GameObject.Find("LevelCompleteBg");
        LevelFailDialogue = GameObject.Find("LevelFailBg");
        joyStick.SetActive(false);
        PlayerControls.SetActive(false);
        PauseDialogue.SetActive(false);
        LevelFailDialogue.SetActive(false);
        LevelCompleteDialogue.SetActive(false);
        UI.SetActive(false);



        Constants.enemyCounter = 0;
        switch (Constants.Level)
        {
            case 1:
                Constants.enemyPerLevel = 9;
                Constants.headShots = 0;
                Constants.Timing = 300f;
                break;
            case 2:
                Constants.enemyPerLevel = 12;
                Constants.headShots = 0;
                Constants.Timing = 300f;
                break;
            case 3:
                Constants.enemyPerLevel = 16;
                Constants.headShots = 0;
                Constants.Timing = 300f;
                break;
            case 4:
                Constants.enemyPerLevel = 7;
                Constants.headShots = 0;
                Constants.Timing = 300f;
                break;
            case 5:
                Constants.enemyPerLevel = 11;
                Constants.headShots = 0;
                Constants.Timing = 300f;
                break;
            case 6:
                Constants.enemyPerLevel = 10;
                Constants.headShots = 0;
                Constants.Timing = 300f;
                break;
            case 7:
                Constants.enemyPerLevel = 14;
                Constants.headShots = 0;
                Constants.Timing = 500f;
                break;
            case 8:
                Constants.enemyPerLevel = 16;
                Constants.headShots = 0;
                Constants.Timing = 500f;
                break;
            case 9:
                Constants.enemyPerLevel = 12;
                Constants.headShots = 0;
                Constants.Timing = 500f;
                break;
            case 10:
                Constants.enemyPerLevel = 17;
                Constants.headShots = 0;
                Constants.Timing = 500f;
                break;

        }
        //for ads
        #if  UNITY_ANDROID
        MoPubAds.hideBanner(true);
        #endif
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !Constants.gameover && !Constants.gamecomplete)
        {
            #if UNITY_ANDROID
            MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnPauseId);
            #endif
            if (PlayerPrefs.GetInt("SoundEnabled") == 0)
            {
                audio.Stop();
                gamepauseSound.Play();
            }

            minimap.SetActive(false);
            PauseDialogue.SetActive(true);
            UI.SetActive(false);
            HudCamera.SetActive(false);
            PlayerControls.SetActive(false);
            Constants.gamepause = true;
            carControls.SetActive(false);
            Time.timeScale = 0;
        }
	}
    public void ButtonPressed(Button pressedButton)
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }

        if (pressedButton.name == "PauseButton")
        {
            #if UNITY_ANDROID
            MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnPauseId);
            #endif
            if (PlayerPrefs.GetInt("SoundEnabled") == 0)
            {
                audio.Stop();
                gamepauseSound.Play();
            }

            minimap.SetActive(false);
            PauseDialogue.SetActive(true);
            UI.SetActive(false);
            HudCamera.SetActive(false);
            PlayerControls.SetActive(false);
            Constants.gamepause = true;
            carControls.SetActive(false);

            Time.timeScale = 0;
        }
       
        if (pressedButton.name == "ResumButton")
        {
            if (PlayerPrefs.GetInt("SoundEnabled") == 0)
            {
                audio.Play();
                gamepauseSound.Stop();
            }

            minimap.SetActive(true);
            PauseDialogue.SetActive(false);
            UI.SetActive(true);
            HudCamera.SetActive(true);
            joyStick.SetActive(true);
            Constants.gamepause = false;
            if (Constants.carActive)
            {
                carControls.SetActive(true);
            }
            else
            {
                PlayerControls.SetActive(true);
            }

           

            Time.timeScale = 1;
        }
        if (pressedButton.name == "HomeButton")
        {
            Time.timeScale = 1;
            Application.LoadLevel("MainMenu");
        }
        if (pressedButton.name == "RetryButton")
        {

            Application.LoadLevel(Application.loadedLevel);
            
        }

    }

    public void GameFail()
    {
        StartCoroutine(GameOverFail());
    }

    public void LevelComplete()
    {
        StartCoroutine(LevelCompleteWait());
    }
   
    public void Home()
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void Retry()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Next()
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

   
    IEnumerator LevelCompleteWait()
    {
        UI.SetActive(false);
        Constants.gamecomplete = true;
        yield return new WaitForSeconds(3);
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.Stop();
            LevelCompleteSound.Play();
       }
      

        PlayerControls.SetActive(false);
        minimap.SetActive(false);
        HudCamera.SetActive(false);
        Constants.gamecomplete = true;
        LevelCompleteDialogue.SetActive(true);
        Time.timeScale = 0;
        if (Constants.Level == PlayerPrefs.GetInt(Constants.Player_Last_Unlock))
        {
            PlayerPrefs.SetInt(Constants.Player_Last_Unlock, PlayerPrefs.GetInt(Constants.Player_Last_Unlock) + 1);
        }

        #if UNITY_ANDROID
        MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.hideBanner(false);
        #endif


    }
    IEnumerator GameOverFail()
    {
        UI.SetActive(false);
        Constants.gameover = true;
        yield return new WaitForSeconds(2);
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.Stop();
            LevelFailSound.Play();
        }
         

        PlayerControls.SetActive(false);
        minimap.SetActive(false);
        HudCamera.SetActive(false);
        Constants.gameover = true;
        LevelFailDialogue.SetActive(true);
        Time.timeScale = 0;
#if UNITY_ANDROID
        MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.hideBanner(false);
#endif
    }

    public IEnumerator gameOver(float delay)
    {
        UI.SetActive(false);
        Constants.gameover = true;
        yield return new WaitForSeconds(delay);
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.Stop();
            LevelFailSound.Play();
        }
        

        PlayerControls.SetActive(false);
        minimap.SetActive(false);
        HudCamera.SetActive(false);
        Constants.gameover = true;
        LevelFailDialogue.SetActive(true);
        Time.timeScale = 0;

#if UNITY_ANDROID
        MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.hideBanner(false);
#endif
    }

    public void MiniMapPressed()
    {
        minimapPressedAgain.SetActive(true); 
        minimapCamera.rect = new Rect(0.03f, 0.06f, 3.41f, 4.61f);
        minimapCamera.orthographicSize = 230.8186f;
        minimapCamera.transform.position = new Vector3(minimapCamera.transform.position.x, minimapCamera.transform.position.y, 231);



    }
    public void MiniMapPressedAgain()
    {
        Debug.Log("hi");
        minimapPressedAgain.SetActive(false);
        minimapCamera.rect = minimapRect;
        minimapCamera.transform.position = position;
        minimapCamera.orthographicSize = 178;
    }

    public void MiniMapPressedSubway()
    {
        minimapPressedAgain.SetActive(true);
        minimapCamera.rect = new Rect(0.02f, 0.09f, 1.16f, 0.88f);
        minimapCamera.orthographicSize = 53.74638f;
        minimapCamera.transform.position = new Vector3(minimapCamera.transform.position.x, minimapCamera.transform.position.y, 211);



    }
    public void MiniMapPressedAgainSubway()
    {
        minimapPressedAgain.SetActive(false);
        minimapCamera.rect = minimapRect;
        minimapCamera.transform.position = position;
        minimapCamera.orthographicSize = 54.20901f;
    }


    private void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
            AGameUtils.closeAnalytics();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (pauseStatus)
            {
                AGameUtils.closeAnalytics();
            }
            else
            {
                if (Application.platform == RuntimePlatform.Android)
                    AGameUtils.initAnalytics();
            }
        }
    }



   
    public void Senstivitychange()
    {
        Constants.senstivity = senstivitySlider.value;
        PlayerPrefs.SetFloat("Senstivity", Constants.senstivity);
        Debug.Log(Constants.senstivity);
    }

    public void CancelButtonPressed()
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }

        Constants.settingPressed = false;
        senstivityPopup.SetActive(false);

    }
    public void SettingPressed()
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }

        Constants.settingPressed = true;
        senstivitySlider.value = Constants.senstivity;
        senstivityPopup.SetActive(true);
    }
}
