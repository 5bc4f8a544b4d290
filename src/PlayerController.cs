/*
 * Handles the player's aiming and shooting. Start shows the rifle or sniper from the saved gun
 * pref; Update tints the crosshair when the camera's centre ray is on an enemy and eases the field
 * of view and Constants.senstivity toward zoomed or normal values. Fire casts the same centre ray
 * up to gunRange and reacts by the hit collider's tag, updating hit counters on EnemyAi,
 * GangsterAI and CarExplosion and the shared kill counts in Constants, and calling GameController
 * to win or lose. Fire then locks the fire button for 0.25 s, or 3 s on every sixth shot, while
 * GunChange swaps guns and range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public GameObject fireSparkPrefab;
    public Camera playerCam;
    public AudioClip blastSouund;
    public AudioClip sniperSound;
    public AudioClip metalSound;
    public AudioClip lcdBreakSound;
    public AudioClip TVSound;
    public AudioClip enemyDeathSound;
    public AudioClip enemyDeathSound2;
    public GameObject crossAir;
    bool complete = false;
    public GameObject zoomImage;
    public GameObject zoomPressed;
    public GameObject zoomUnpressed;
    bool zoom = false;
    public Camera NormalCamera;
    public Text messageText;
    /// <summary>
    /// Maximum distance of Fire's raycast: 2000 with the saved gun, 50 while GunChange has the
    /// pistol out.
    /// </summary>
    float gunRange = 2000;
    public GameObject bloodPrefab;
    public GameObject groundHitPrefab;
    public GameObject fireExplosion,fireExplosion1;
    public GameObject temp;
    public Button fireButton;
    public Transform bulletPosition;
    /// <summary>
    /// Shared by Update and Fire; each raycast overwrites it before it is read.
    /// </summary>
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// True while GunChange has switched to the pistol.
    /// </summary>
    bool toggleGun;
    public GameObject pistol;
    public GameObject rifle;
    public GameObject sniper;

    /// <summary>
    /// Shots since the last reload; Fire resets it when it reaches 6.
    /// </summary>
    int bulletCounter = 0;
    /// <summary>
    /// Saved in Start so Update can restore the crosshair after tinting it red.
    /// </summary>
    Color oldColorCrossHair;
    // Use this for initialization
    void Start()
    {
        oldColorCrossHair = crossAir.GetComponent<Image>().color;
       
        pistol.SetActive(false);
        rifle.SetActive(false);
        sniper.SetActive(false);

        // Gun pref 0, also the unset default, shows the rifle with both zoom buttons hidden; 1
        // shows the sniper and leaves zoomPressed as set in the scene; any other value leaves all
        // three guns hidden.
        if (PlayerPrefs.GetInt("gun") == 0)
        {
            zoomPressed.SetActive(false);
            zoomUnpressed.SetActive(false);
            pistol.SetActive(false);
            rifle.SetActive(true);
            sniper.SetActive(false);
        }
        if (PlayerPrefs.GetInt("gun") == 1)
        {
            pistol.SetActive(false);
            rifle.SetActive(false);
            sniper.SetActive(true);
        }

        // Starts unzoomed, with both explosion effects hidden until a car blows up.
        zoomImage.SetActive(false);
        zoomUnpressed.SetActive(false);
        messageText.text = string.Empty;
        fireExplosion.SetActive(false);
        fireExplosion1.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // This raycast has no length limit, while Fire stops at gunRange, e.g. 50 with the pistol.
        // Only enemy, enemyparts and movingEnemy turn the crosshair red; enemyHead and every other
        // tag keep the saved colour.
        if (Physics.Raycast(playerCam.transform.position, playerCam.transform.TransformDirection(Vector3.forward), out hit))
        {

            Debug.DrawRay(playerCam.transform.position, playerCam.transform.TransformDirection(Vector3.forward) * 100, Color.green);
            if (hit.collider.tag == "enemy" || hit.collider.tag == "enemyparts" || hit.collider.tag == "movingEnemy")
            {
                crossAir.GetComponent<Image>().color = new Color32(231,4,4,255);
            }
            else
            {
                crossAir.GetComponent<Image>().color = oldColorCrossHair;
            }
        }
        else
        {
            crossAir.GetComponent<Image>().color = oldColorCrossHair;
        }
        
        if (zoom)
        {
            // Eases the view toward 10 each frame: at 60 fps t is about 0.17, so 60 becomes about
            // 51.7 on the first frame and closes in on 10 over the following frames.
            NormalCamera.fieldOfView = Mathf.Lerp(NormalCamera.fieldOfView, 10f, 10 * Time.deltaTime);
            // Sensitivity drops to 0.4 while zoomed; unzoomed it is reread every frame from the
            // saved Senstivity pref, 1 if unset.
            Constants.senstivity = 0.4f;  
            

        }
        else
        {

            NormalCamera.fieldOfView = Mathf.Lerp(NormalCamera.fieldOfView, 60f, 10 * Time.deltaTime);
            Constants.senstivity = PlayerPrefs.GetFloat("Senstivity", 1f); 

        }
    }

    /// <summary>
    /// Shows the scope overlay and swaps the two zoom buttons; Update does the field of view change
    /// from the zoom flag.
    /// </summary>
    public void ZoomPressed()
    {
        zoomImage.SetActive(true);
        zoomPressed.SetActive(false);
        zoomUnpressed.SetActive(true);
        zoom = true;
    }

    /// <summary>
    /// Reverses ZoomPressed; Update then eases the view back to 60.
    /// </summary>
    public void ZoomUnPressed()
    {
        zoomImage.SetActive(false);
        zoomPressed.SetActive(true);
        zoomUnpressed.SetActive(false);
        zoom = false;
    }
    //Fire Gun Method
    public void Fire()
    {
        
        Debug.Log("bulletCounter");
        // Shot sound plays only when SoundEnabled is 0.
        if (PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            audio.PlayOneShot(sniperSound);
        }

        // Counted before the shot resolves; the end of Fire reads it to choose reload or the short
        // lockout.
        bulletCounter++;
        GameObject fire;
        // The spark spawns at the first object found with tag fireposition and is removed after 2
        // s.
        fire = Instantiate(fireSparkPrefab, (GameObject.FindWithTag("fireposition").transform.position),
                                            GameObject.FindWithTag("fireposition").transform.rotation) as GameObject;
        Destroy(fire, 2f);

        //Play Shot Animation
        GameObject.FindWithTag("gun").animation.Play("Single_Shot");
        Constants.firing = true;

        // Same centre ray as Update but limited to gunRange; a miss still counts toward the
        // reload.
        if (Physics.Raycast(playerCam.transform.position, playerCam.transform.TransformDirection(Vector3.forward), out hit, gunRange))
        {
            Debug.DrawRay(playerCam.transform.position, playerCam.transform.TransformDirection(Vector3.forward), Color.green, 20000000, true);

            if (hit.collider.tag == "enemyHead")
            {

                Instantiate(bloodPrefab, hit.point, hit.collider.transform.rotation);
                Debug.Log("i m here "+hit.collider.gameObject.transform.parent.name);
                // A head shot sets the hit counter straight to 3, so the check below passes and
                // kills in one shot, unless the enemy was already killed.
                hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyHitCounter = 3;
                if (hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyHitCounter == 3 && !hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyKill && !hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyKillByBlast)
                {
                    messageText.text = "Head Shot";
                    StartCoroutine(waitForMessageRemove());
                    Handheld.Vibrate();
                    Constants.headShotsCounter++;
                    Constants.enemyCounter++;
                    hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyKill = true;
                    // A hoMove found on the enemy or above is stopped, so a moving enemy halts
                    // where it dies.
                    if (hit.collider.transform.GetComponentInParent<hoMove>() != null)
                    {
                        hit.collider.gameObject.GetComponentInParent<hoMove>().Stop();
                    }
                    hit.collider.gameObject.GetComponentInParent<EnemyAi>().animation.Play("Death");
                    // The whole root object is destroyed after 2 s, leaving time for the Death
                    // animation.
                    Destroy(hit.collider.gameObject.transform.root.gameObject, 2f);

                }
                // Checked after every head hit, even one on an enemy already dead. Reaching
                // enemyPerLevel ends the level: level 2 sets 3 enemies, so the third kill wins if
                // headShotsCounter has reached Constants.headShots and fails otherwise.
                if (Constants.enemyCounter == Constants.enemyPerLevel)
                {
                    if (Constants.headShotsCounter >= Constants.headShots)
                    {
                        GameObject.Find("GameController").GetComponent<GameController>().LevelComplete();
                    }
                    else
                    {
                        GameObject.Find("GameController").GetComponent<GameController>().GameFail();

                    }

                }

            }

            else if (hit.collider.tag == "enemy" || hit.collider.tag == "enemyparts" || hit.collider.tag == "movingEnemy")
            {
                
                Instantiate(bloodPrefab, hit.point, hit.collider.transform.rotation);
                if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                {
                    audio.PlayOneShot(enemyDeathSound);
                }
                // Body shots kill on the second hit; further hits on a dying enemy go past 2 and
                // do not count again, nor do hits on an enemy a blast killed.
                hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyHitCounter++;
                if (hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyHitCounter == 2 && !hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyKillByBlast)
                {
                    Constants.enemyCounter++;
                    hit.collider.gameObject.GetComponentInParent<EnemyAi>().enemyKill = true;
                    // Only movingEnemy hits call hoMove.Stop; enemy and enemyparts hits skip it.
                    if (hit.collider.tag == "movingEnemy")
                    {
                        hit.collider.gameObject.GetComponentInParent<hoMove>().Stop();
                    }
                    hit.collider.gameObject.GetComponentInParent<EnemyAi>().animation.Play("Death");
                    if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                    {
                        audio.PlayOneShot(enemyDeathSound2);
                    }
                    Destroy(hit.collider.gameObject.transform.root.gameObject, 2f);
                }
                // Same end check as the head shot branch, also run on hits that kill no one.
                if (Constants.enemyCounter == Constants.enemyPerLevel)
                {
                    if (Constants.headShotsCounter >= Constants.headShots)
                    {
                        GameObject.Find("GameController").GetComponent<GameController>().LevelComplete();
                    }
                    else
                    {
                        GameObject.Find("GameController").GetComponent<GameController>().GameFail();
                    }

                }

            }
            else if (hit.collider.tag == "Gangster")
            {

                Instantiate(bloodPrefab, hit.point, hit.collider.transform.rotation);
                Debug.Log("i m here " + hit.collider.gameObject.name);
                if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                {
                    audio.PlayOneShot(enemyDeathSound);
                }
                // Gangsters have no head shot case and no kill or blast flag check: the second hit
                // kills, and the counter then passes 2 so later hits add nothing.
                hit.collider.gameObject.GetComponentInParent<GangsterAI>().enemyHitCounter++;
                if (hit.collider.gameObject.GetComponentInParent<GangsterAI>().enemyHitCounter == 2)
                {
                    Constants.enemyCounter++;
                    hit.collider.gameObject.GetComponentInParent<GangsterAI>().enemyKill = true;
                    // The first BoxCollider found from the hit object upward is turned off, so
                    // later rays pass through it.
                    hit.collider.gameObject.GetComponentInParent<BoxCollider>().enabled = false;
                    hit.collider.gameObject.GetComponentInParent<GangsterAI>().animation.Play("Death");
                    if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                    {
                        audio.PlayOneShot(enemyDeathSound2);
                    }
                    Destroy(hit.collider.gameObject.transform.root.gameObject, 2f);
                }
                if (Constants.enemyCounter == Constants.enemyPerLevel)
                {
                    if (Constants.headShotsCounter >= Constants.headShots)
                    {
                        GameObject.Find("GameController").GetComponent<GameController>().LevelComplete();
                    }
                    else
                    {
                        GameObject.Find("GameController").GetComponent<GameController>().GameFail();
                    }

                }

            }
            else if (hit.collider.tag == "civilian")
            {

                messageText.text = "You Shot the Civilian";
                StartCoroutine(waitForMessageRemove());
                if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                {
                    audio.PlayOneShot(enemyDeathSound);
                }
                // Any hit on a civilian ends the level through GameFail, whatever the kill count.
                hit.collider.gameObject.GetComponentInParent<CivilianMovement>().CivilianKill();
                GameObject.Find("GameController").GetComponent<GameController>().GameFail();

            }
                
            else if (hit.collider.tag == "car")
            {
                
                if (PlayerPrefs.GetInt("SoundEnabled")==0)
                {
                    audio.PlayOneShot(metalSound);
                }
                // Hits are counted per car on CarExplosion: the first shows the hint, the fifth
                // (four more) blows it up, and hits beyond 5 do nothing more.
                if (hit.collider.gameObject.GetComponent<CarExplosion>().carHitCounter == 0)
                {
                    messageText.text = "Hit more 4 bullets to car for blast";
                    StartCoroutine(waitForMessageRemove());
                }

                hit.collider.gameObject.GetComponent<CarExplosion>().carHitCounter++;
                if (hit.collider.gameObject.GetComponent<CarExplosion>().carHitCounter == 5)
                {
                    // Both explosion effects are single objects held by this player, moved to the
                    // hit point and parented to the car so they follow it as it tumbles; a later
                    // car blast moves them away from the first car.
                    fireExplosion.SetActive(true);
                    fireExplosion1.SetActive(true);
                    fireExplosion.transform.position = hit.point;
                    fireExplosion1.transform.position = hit.point;
                    
                    fireExplosion.transform.parent = hit.collider.gameObject.transform;
                    fireExplosion1.transform.parent = hit.collider.gameObject.transform;
                    // An upward force of 100 and a random rotation throw the car; this needs a
                    // Rigidbody on the hit object.
                    hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 100);
                    hit.collider.gameObject.transform.rotation = UnityEngine.Random.rotation;
                    if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                    {
                        audio.PlayOneShot(blastSouund);
                    }
                    Vector3 center = hit.collider.gameObject.transform.position;
                    // Every collider within 10 units of the car's centre is checked.
                    Collider[] hitColliders = Physics.OverlapSphere(center, 10f);


                    
                    foreach (Collider col in hitColliders)
                    {
                        // Colliders tagged enemyparts or enemyHead are skipped; only enemy and
                        // movingEnemy ones are handled.
                        if (col.gameObject.tag == "enemy" || col.gameObject.tag == "movingEnemy")
                        {
                            // Enemies already killed by shots or by an earlier blast are not
                            // counted again.
                            if (col.gameObject.GetComponentInParent<BoxCollider>() != null && !col.gameObject.GetComponentInParent<EnemyAi>().enemyKill && !col.gameObject.GetComponentInParent<EnemyAi>().enemyKillByBlast)
                            {
                                // Each newly blasted enemy runs the same win or lose check, so the
                                // level can end partway through this loop.
                                Constants.enemyCounter++;
                                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                                col.gameObject.GetComponentInParent<EnemyAi>().enemyKillByBlast = true;
                                if (col.gameObject.GetComponent<hoMove>() != null)
                                {
                                    col.gameObject.GetComponentInParent<hoMove>().Stop();
                                }
                                if (Constants.enemyCounter == Constants.enemyPerLevel)
                                {
                                    if (Constants.headShotsCounter >= Constants.headShots)
                                    {
                                        GameObject.Find("GameController").GetComponent<GameController>().LevelComplete();
                                    }
                                    else
                                    {
                                        GameObject.Find("GameController").GetComponent<GameController>().GameFail();
                                    }

                                }
                            }
                            // The rest runs for every enemy in range, dead or not: all its
                            // rigidbodies, its own included, become non-kinematic with their
                            // Animation components off, so the body falls loose.
                            foreach (Rigidbody rb in col.transform.GetComponentsInChildren<Rigidbody>())
                            {
                                rb.isKinematic = false;
                                if (rb.GetComponent<Animation>() != null)
                                {
                                    rb.GetComponent<Animation>().enabled = false;
                                }
                            }
                            if (col.gameObject.GetComponentInParent<EnemyAi>() != null)
                            {
                                col.gameObject.GetComponentInParent<EnemyAi>().animation.Stop();
                            }


                            // Child index 4 of the enemy is hidden, so the enemy needs at least
                            // five children.
                            col.gameObject.transform.GetChild(4).transform.gameObject.SetActive(false);
                            col.gameObject.GetComponent<BoxCollider>().enabled = false;
                            temp = col.gameObject;
                            // The enemy is destroyed after 2.5 s; temp keeps a reference to the
                            // last one handled.
                            Destroy(col.gameObject, 2.5f);
                            // The first Rigidbody found from the enemy upward, its own if it has
                            // one, is made kinematic again after the loop, so physics stops moving
                            // that body while its children still fall.
                            col.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;
                        }
                    }
                }


            }
            else if (hit.collider.tag == "glass")
            {
                if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                {
                    audio.PlayOneShot(TVSound);
                }
                // Breaking the glass is left to SplitMeshIntoTriangles on the hit object.
                hit.collider.gameObject.GetComponent<SplitMeshIntoTriangles>().BulletHitToGlass();
            }
            else if (hit.collider.tag == "Banner")
            {
                if (PlayerPrefs.GetInt("SoundEnabled") == 0)
                {
                    audio.PlayOneShot(TVSound);
                }
                // Adding a Rigidbody hands the banner over to physics, so it falls.
                hit.collider.gameObject.AddComponent<Rigidbody>();
            }
            else 
            {
                // Any other surface gets groundHitPrefab 0.1 units back along this object's
                // forward axis, with a fixed 90 degree turn about y.
                Instantiate(groundHitPrefab, hit.point - transform.TransformDirection(new Vector3(0f, 0f, 0.1f)),
                            Quaternion.Euler(new Vector3(0, 90, 0)));
                
                
            }
        }
        // Six shots per magazine: shots 1 to 5 lock the button for 0.25 s, the sixth resets the
        // count, plays Reload and locks it for 3 s.
        if (bulletCounter == 6)
        {
            bulletCounter = 0;
            GameObject.FindWithTag("gun").animation.Play("Reload");
            fireButton.enabled = false;
            StartCoroutine(waitForNextFire(3f));

        }
            
        else
        {
            fireButton.enabled = false;
            StartCoroutine(waitForNextFire(0.25f));
        }
        
    }


    /// <summary>
    /// Re-enables the fire button once the delay given by Fire has passed.
    /// </summary>
    IEnumerator waitForNextFire(float time)
    {
        yield return new WaitForSeconds(time);
        fireButton.enabled = true;
    }

    /// <summary>
    /// Each call clears whatever text is showing 3 s later, so a message set 2 s after another is
    /// cleared after only 1 s.
    /// </summary>
    IEnumerator waitForMessageRemove()
    {
        yield return new WaitForSeconds(3f);
        messageText.text = string.Empty;
    }
    /// <summary>
    /// Toggles between the pistol and the saved gun. To the pistol: zoom turns off, both zoom
    /// buttons hide and range drops to 50. Back: range returns to 2000, and gun pref 0 gives the
    /// rifle while any other value gives the sniper with its zoom button shown.
    /// </summary>
    public void GunChange()
    {
        if (!toggleGun)
        {
            
            // Clearing zoom lets Update ease the view back to 60.
            zoom = false;
            zoomImage.SetActive(false);
            zoomUnpressed.SetActive(false);
            zoomPressed.SetActive(false);
            gunRange = 50;
            zoomPressed.SetActive(false);
            zoomUnpressed.SetActive(false);
            toggleGun = true;
            pistol.SetActive(true);
            rifle.SetActive(false);
            sniper.SetActive(false);
            
        }
        else
        {
            
            gunRange = 2000;
            toggleGun = false;
            if (PlayerPrefs.GetInt("gun") == 0)
            {
               
                pistol.SetActive(false);
                rifle.SetActive(true);
                sniper.SetActive(false);
            }
            else
            {
                zoomPressed.SetActive(true);
                zoomUnpressed.SetActive(false);
                pistol.SetActive(false);
                rifle.SetActive(false);
                sniper.SetActive(true);
            }
        }
    }
   
}
