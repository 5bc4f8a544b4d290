/*
 * Gun picker screen: the buttons move an index i, and Update shows the gun and model at that
 * index, hides the rest, and saves the index in the "gun" preference for later scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {

    public int gun;
    bool pressed;
    int i;
    public GameObject[] guns;
    public GameObject[] gunsModel;
    public Button left;
    public Button right;
    public AudioClip buttonSound;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.Play();
        }
        // The first Update overwrites this with 0, because i starts at 0 and pressed starts false.
        PlayerPrefs.SetInt("gun", 1);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
        // pressed marks that the current index is already shown, so hiding and saving happen once
        // per button press, not every frame; gunsModel needs at least as many entries as guns.
        if (!pressed)
        {
            for (int j = 0; j < guns.Length; j++)
            {
                guns[j].SetActive(false);
                gunsModel[j].SetActive(false);
            }
        }

        // Example with three guns: RightPressed from 0 sets i to 1 and clears pressed, so the next
        // frame shows entry 1 and saves 1.
        if ((i < guns.Length) && (i >= 0) && (!pressed))
        {
            pressed = true;
            guns[i].SetActive(true);
            gunsModel[i].SetActive(true);
            PlayerPrefs.SetInt("gun", i);
            Debug.Log("gun selected  " + PlayerPrefs.GetInt("gun"));

        }
        // Left is disabled at the first gun and right at the last.
        if (i == 0)
        {
            left.enabled=false;
        }
        else
        {
            left.enabled = true;
        }
        if (i == guns.Length-1)
        {
            right.enabled = false;
        }
        else
        {
            right.enabled = true;
        }
	}
    public void RightPressed()
    {
        pressed = false;
        if (i< guns.Length)
        {
            i++;
        }
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }

        Debug.Log(" i = " + i+" guns "+guns.Length);
    }
    public void LeftPressed()
    {
        pressed = false;
        if (i > 0)
        {
            i--;
        }
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }

    }

    /// <summary>
    /// Leaves the saved "gun" value as it is and moves on to level selection.
    /// </summary>
    public void selectGun()
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }
        Application.LoadLevel("LevelSelection");
    }
    public void back()
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(buttonSound);
        }
        Application.LoadLevel("MainMenu");
    }

    private void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
            AGameUtils.closeAnalytics();
        }
    }

    /// <summary>
    /// On mobile, analytics close when the app pauses and reopen on resume, the reopen only on
    /// Android.
    /// </summary>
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
  

}
