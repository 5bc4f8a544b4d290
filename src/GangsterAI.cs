/*
 * Enemy gunman behaviour: each frame it measures the distance to the object named Player, faces
 * the object named Sphere, and picks an animation by range, while EnemyAttacks plays the gunfire
 * loop and deals player damage on a cooldown.
 */
using UnityEngine;

public class GangsterAI : MonoBehaviour {
    public GameObject fireParticles;
    public GameObject firePosition;
    private float fireRate = 3f;
    public float distance;
    private float nextFire;
    public int enemyHitCounter;
    public bool enemyKill;
	// Use this for initialization
	void Start () {
        animation.Play("Idle");
	}
	
	// Update is called once per frame
	void Update () {
	    // Once enemyKill is set, or no Player exists, the enemy stops acting and keeps its last
	    // animation.
	    if( (!enemyKill)   &&  (GameObject.Find("Player") != null ) )
        {
            distance = Vector3.Distance (transform.position, GameObject.Find("Player").transform.position);
            if( distance <= 45 )
            {
                animation.Play("Firing");
                transform.LookAt(GameObject.Find("Sphere").transform.position);      
                EnemyAttacks();
                
                
            }
            else
            {
                transform.LookAt(GameObject.Find("Sphere").transform.position);  
                animation.Play("aim");  

            }
            // Checked after the branch above, so beyond 60 Idle replaces aim, and between 45 and
            // 60 the enemy keeps aiming.
            if (distance > 60)
            {
                animation.Play("Idle"); 
            }
        

        }
     
	}
    public void EnemyAttacks()
    {
        if ((!Constants.gamepause) && (!Constants.gameover))
        {
            if (PlayerPrefs.GetInt("SoundEnabled") == 0)
            {
                if (!audio.isPlaying)
                {
                    audio.Play();
                }
            }

            transform.LookAt(GameObject.Find("Sphere").transform.position);  
            // Cooldown example: a shot at Time.time 10 sets nextFire to 13, so the next damage
            // comes only after 13.
            if (Time.time > nextFire)
            {
                nextFire = Time.time + fireRate;
                GameObject shootFire = Instantiate(fireParticles, firePosition.transform.position, firePosition.transform.rotation) as GameObject;
                shootFire.transform.parent = gameObject.transform;
                PlayerHealth.Instance.TakeDamage();
            }
        }
    }
}
