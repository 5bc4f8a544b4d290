/*
 * Driving controls for the vehicle tagged Truck: touches on the HUD camera are raycast against
 * sprite buttons for race, brake and gear, and UI button handlers offer the same actions; both
 * paths write accelerator, raceOn and brake state into the DriveScript found on that vehicle.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudCameraScript : MonoBehaviour
{

    public GameObject gear1, gear2, gear3;
    public Camera HudCamera;


    public GameObject raceButton;
    public GameObject breakButton;
    public GameObject gearButton;
    public GameObject hudObj;
    public GameObject Truck;
    static public float outsideCamHeight = 6f;
    public float direction;
    public AudioClip breakClip;
    public AudioSource raceAudioSource;
    public DriveScript driveScript;

    RaycastHit hit;
    Ray myRay;
    Ray ray;
    Touch touch;

    bool racePressed;

    void Awake()
    {
    }
    void Start()
    {
        gear1.SetActive(false);
        gear2.SetActive(true);
        gear3.SetActive(false);

    }
    void Update()
    {
        // Looked up again every frame, so a replaced Truck is picked up; the handlers below need
        // one to exist.
        Truck = GameObject.FindGameObjectWithTag("Truck");
        driveScript = (DriveScript)Truck.GetComponent("DriveScript");
        Debug.Log(driveScript);


        // A touch that ends off every collider still goes to touchEndFunctions, where hit has no
        // collider, so the pedals are still released.
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            ray = this.HudCamera.ScreenPointToRay(touch.position);

            if (Physics.Raycast(ray, out hit))
            {
                if (touch.phase == TouchPhase.Began)
                {

                    touchBegainFunctions(hit);

                }
                if (touch.phase == TouchPhase.Ended)
                {

                    touchEndFunctions(hit);

                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                touchEndFunctions(hit);
            }
        }

        // The mouse path only passes a release over a collider to BtnFunctions.
        myRay = HudCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(myRay, out hit))
        {

            if (Input.GetMouseButtonUp(0))
            {

                BtnFunctions(hit);
            }
        }
    }
    /// <summary>
    /// Reads the shared hit field rather than mhit; both hold the same raycast when called from
    /// Update, and a collider is known to exist here.
    /// </summary>
    void touchBegainFunctions(RaycastHit mhit)
    {

        if (hit.collider.gameObject == raceButton.gameObject)
        {

            startFunction();
            raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race1", typeof(Sprite));

            // direction is the gear, so the accelerator is 1 in forward, -1 in reverse and 0 in
            // neutral, where pressing race gives no drive.
            driveScript.accelerator = direction;
            driveScript.raceOn = true;
            playRaceSound();


        }

        if (hit.collider.gameObject == breakButton.gameObject)
        {

            breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break1", typeof(Sprite));
            playBreakSound();
            driveScript.applyBreak();

        }
    }


    void touchEndFunctions(RaycastHit mhit)
    {

        // The gear cycles 0 to 1 to -1 and back to 0, each step swapping the gear sprite.
        if (hit.collider != null && hit.collider.gameObject == gearButton.gameObject)
        {
            //gear toggle
            if (direction == 0)
            {
                gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear1", typeof(Sprite));
                direction = 1f;
            }
            else if (direction == 1)
            {
                gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear3", typeof(Sprite));
                direction = -1f;
            }
            else if (direction == -1)
            {
                gearButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Gear2", typeof(Sprite));
                direction = 0;
            }
        }

        // Any touch ending, on a collider or over empty screen, resets both pedal sprites and
        // releases accelerator and brake, even if it began elsewhere.
        raceButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Race", typeof(Sprite));
        breakButton.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/GamePlay/Break", typeof(Sprite));
        // Sound checks in this class use the "SoundToggle" key, with 1 meaning on.
        if (PlayerPrefs.GetInt("SoundToggle") == 1)
        {
            raceAudioSource.Stop();
            Debug.Log("This Method");
        }
        driveScript.accelerator = 0f;
        driveScript.raceOn = false;
        driveScript.releaseBreak();
    }

    void startFunction()
    {

        // Only the first race press changes engineStart, from 0 to 1; later presses leave it.
        if (driveScript.engineStart == 0)
        {
            driveScript.engineStart = 1f;

        }

    }

    public void playBreakSound()
    {
        if (PlayerPrefs.GetInt("SoundToggle") == 1)
        {
            audio.PlayOneShot(breakClip);
        }
    }

    public void playRaceSound()
    {

        if (PlayerPrefs.GetInt("SoundToggle") == 1)
        {
            raceAudioSource.Play();
            Debug.Log("This Method");
        }
    }


    void BtnFunctions(RaycastHit mhit)
    {

    }

    /// <summary>
    /// UI button version of the race touch: same engine start, accelerator and sound, without
    /// sprite changes.
    /// </summary>
    public void race()
    {

        racePressed = true;
        this.startFunction();
        driveScript.accelerator = direction;
        driveScript.raceOn = true;
        playRaceSound();

    }

    /// <summary>
    /// Clears the accelerator and stops the race sound but leaves raceOn as it was.
    /// </summary>
    public void raceFinsih()
    {
        racePressed = false;
        driveScript.accelerator = 0f;
        raceAudioSource.Stop();
    }
    public void brake()
    {
        // The brake sound plays only above busSpeed 10 and when "Sound" is 0, a key distinct from
        // the "SoundToggle" checked inside playBreakSound, so both must allow it.
        if (driveScript.busSpeed > 10 && PlayerPrefs.GetInt("Sound") == 0)
        {
            playBreakSound();
        }

        driveScript.raceOn = false;
        driveScript.applyBreak();
    }

    public void brakeFinsih()
    {
        Debug.Log("brake finished");
        driveScript.accelerator = 0f;
        // Releasing the brake turns raceOn back on with zero accelerator.
        driveScript.raceOn = true;
        driveScript.releaseBreak();
    }

    /// <summary>
    /// Same 0, 1, -1 cycle as the touch gear button, shown by enabling one of gear1, gear2 and
    /// gear3; gear2 matches neutral, as set in Start.
    /// </summary>
    public void GearButtonPressed()
    {
        if (direction == 0)
        {
            gear1.SetActive(true);
            gear2.SetActive(false);
            gear3.SetActive(false);
            direction = 1f;
        }
        else if (direction == 1)
        {
            gear1.SetActive(false);
            gear2.SetActive(false);
            gear3.SetActive(true);
            direction = -1f;
        }
        else if (direction == -1)
        {
            gear1.SetActive(false);
            gear2.SetActive(true);
            gear3.SetActive(false);
            direction = 0;
        }
    }



}
