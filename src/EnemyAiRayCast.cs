/*
 * Controls an enemy that reacts once the shared firing flag is set. It sets speed 3 and the run
 * clip on its hoMove component. While hoMove reports isFiringState, it faces the player, plays the
 * rifle animation and sphere-casts forward. If the cast hits the player, or the player is within
 * 13 units, EnemyAttacks plays sound and, at most once per fireRate seconds, spawns a muzzle
 * effect and damages the player. Start makes its own and its children's rigidbodies kinematic.
 */
using System;
using UnityEngine;

public class EnemyAiRayCast : MonoBehaviour
{
    public bool enemyKillByBlast;
    public UnityEngine.AnimationClip run;
    public GameObject fireParticles;
    public GameObject firePosition;
    private Component[] components;
    private float nextFire;
    private float fireRate = 3f;
    private RaycastHit hit;
    private float distance;

    /// <summary>
    /// The sound check and LookAt run on every call, unlike the rate-limited effect and damage.
    /// LookAt needs an object named "Player", or it throws.
    /// </summary>
    public void EnemyAttacks()
    {
        if (!Constants.gamepause && !Constants.gameover)
        {
            if ((PlayerPrefs.GetInt("SoundEnabled") == 0) && !base.audio.isPlaying)
            {
                base.audio.Play();
            }
            base.transform.LookAt(GameObject.Find("Player").transform.position);
            if (Time.time > this.nextFire)
            {
                this.nextFire = Time.time + this.fireRate;
                GameObject shootFire = (GameObject)Instantiate(this.fireParticles, this.firePosition.transform.position, this.firePosition.transform.rotation);
                UnityEngine.Object.Destroy(shootFire, 2f);
                shootFire.transform.parent = base.gameObject.transform;
                // Damage is dealt directly, with no projectile. At fireRate 3, a player in range
                // takes one hit every 3 seconds.
                PlayerHealth.Instance.TakeDamage();
            }
        }
    }

    private void Start()
    {
        this.components = base.transform.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < this.components.Length; i++)
        {
            this.components[i].rigidbody.isKinematic = true;
        }
    }

    private void Update()
    {
        // distance starts at 0 and keeps its last value while no Player object is found.
        if (GameObject.Find("Player") != null)
        {
            this.distance = Vector3.Distance(base.transform.position, GameObject.Find("Player").transform.position);
        }
        if (Constants.firing)
        {
            // These hoMove settings are reapplied every frame while firing is set. Nothing in this
            // class restores them when firing clears.
            base.transform.GetComponent<hoMove>().speed = 3f;
            if (!base.animation.IsPlaying("Death") && !this.enemyKillByBlast)
            {
                base.transform.GetComponent<hoMove>().walkAnim = this.run;
            }
            if (base.transform.GetComponent<hoMove>().isFiringState)
            {
                if ((GameObject.Find("Player") != null) && !this.enemyKillByBlast)
                {
                    base.transform.LookAt(GameObject.Find("Player").transform.position);
                    if (!base.animation.IsPlaying("Death") && !this.enemyKillByBlast)
                    {
                        base.animation.Play("Shot_Rifle");
                    }
                }
                // The cast starts 0.7 above and 2 units ahead of the pivot, has radius 1 and
                // reaches 2000 units. With no layer mask, it tests every layer.
                if (Physics.SphereCast(new Vector3(base.transform.position.x, base.transform.position.y + 0.7f, base.transform.position.z) + base.transform.TransformDirection(UnityEngine.Vector3.forward) * 2f, 1f, base.transform.TransformDirection(UnityEngine.Vector3.forward), out this.hit, 2000f))
                {
                    Debug.DrawRay(new Vector3(base.transform.position.x, base.transform.position.y + 0.7f, base.transform.position.z) + base.transform.TransformDirection(UnityEngine.Vector3.forward) * 2f, base.transform.TransformDirection(UnityEngine.Vector3.forward), UnityEngine.Color.green, 1000, true);
                    // Both branches test the same condition, so Scene1 and Scene3 behave like
                    // every other scene.
                    if ((Application.loadedLevelName == "Scene1") || (Application.loadedLevelName == "Scene3"))
                    {
                        // The enemy attacks on a Player-tagged hit, or within 13 units even when
                        // the cast hit something else. For example, at 10 units behind a wall it
                        // still attacks.
                        if ((((this.hit.collider.tag == "Player") && Constants.firing) && !this.enemyKillByBlast) || (((this.distance <= 13f) && Constants.firing) && !this.enemyKillByBlast))
                        {
                            this.EnemyAttacks();
                        }
                    }
                    else if ((((this.hit.collider.tag == "Player") && Constants.firing) && !this.enemyKillByBlast) || (((this.distance <= 13f) && Constants.firing) && !this.enemyKillByBlast))
                    {
                        this.EnemyAttacks();
                    }
                }
            }
        }
    }
}
