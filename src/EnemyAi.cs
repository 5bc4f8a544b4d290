/*
 * Controls a shooting enemy. While a "Player" object exists, it turns each frame toward an object
 * named "Cube1" and measures its distance to the object tagged "FireToPlayer". Each frame it also
 * sphere-casts forward from its seventh child. When the cast hits the player within range, or
 * whenever enemyHitCounter is nonzero and the cast hits anything, it calls EnemyAttacks.
 * EnemyAttacks plays the rifle animation and, at most once per fireRate seconds, plays sound,
 * damages the player, spawns a muzzle effect and fires a bullet. Those names and tags are looked
 * up every frame, so the scene must contain them.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyAi : MonoBehaviour
{
    private Vector3 lookPos;
    /// <summary>
    /// deltaTime times 100000 is far above 1, and Slerp clamps t to 1, so each turn completes in a
    /// single frame.
    /// </summary>
    public float damping = 100000f;
    public float distanceCar;
    public UnityEngine.AnimationClip anim;
    public GameObject fireParticles;
    public GameObject firePosition;
    private Component[] components;
    /// <summary>
    /// 0x400 is the mask for layer 10. Start inverts it once, so the cast tests every layer except
    /// layer 10.
    /// </summary>
    private LayerMask layermask = 0x400;
    private float nextFire;
    /// <summary>
    /// nextFire starts at 0, so the first attack can fire at once.
    /// </summary>
    private float fireRate = 3f;
    private RaycastHit hit;
    private UnityEngine.Quaternion bulletRotation = new UnityEngine.Quaternion(0.7f, 0f, 0f, 0.7f);
    /// <summary>
    /// Starting at 100 keeps the 30- and 40-unit attack checks false until a real distance is
    /// measured.
    /// </summary>
    private float distance = 100f;
    private float distance1 = 40f;
    public EnemyState enemyState;
    public UnityEngine.NavMeshAgent agent;
    private int ran;
    public int enemyHitCounter;
    public bool enemyKill;
    public bool enemyKillByBlast;
    public Transform muzzleTransform;
    private GameObject bullet;
    private GameObject instantiatedBullet;
    private float rayHight;

    /// <summary>
    /// Does nothing while the game is paused or over. The rifle animation restarts on every call,
    /// but shots are rate-limited.
    /// </summary>
    public void EnemyAttacks()
    {
        if (!Constants.gamepause)
        {
            if (!Constants.gameover)
            {
                if (UnityEngine.GameObject.Find("Player") != null)
                {
                    UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.lookPos);
                    base.transform.rotation = UnityEngine.Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * this.damping);
                }
                if (!base.animation.IsPlaying("Death") && !this.enemyKillByBlast)
                {
                    base.animation.Play("Shot_Rifle");
                }
                // For example, a shot at Time.time 10 with fireRate 3 blocks the next shot until
                // after 13.
                if (Time.time > this.nextFire)
                {
                    // Sound plays only when the SoundEnabled preference is 0, which is also what
                    // GetInt returns for a key that was never saved.
                    if ((PlayerPrefs.GetInt("SoundEnabled") == 0) && !base.audio.isPlaying)
                    {
                        base.audio.Play();
                    }
                    this.nextFire = Time.time + this.fireRate;
                    // Starting the coroutine by name lets StopCoroutine("DelayedShot") stop it.
                    // Damage is dealt before its yield, and the bullet spawns after it.
                    base.StartCoroutine("DelayedShot", 0f);
                    GameObject shootFire = (GameObject)Instantiate(this.fireParticles, this.firePosition.transform.position, this.firePosition.transform.rotation);
                    UnityEngine.Object.Destroy(shootFire, 2f);
                    // The effect is parented to the enemy so it follows it, and it is destroyed
                    // after 2 seconds.
                    shootFire.transform.parent = base.gameObject.transform;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same gating, animation, sound and muzzle effect as EnemyAttacks, but does not turn
    /// and does not start DelayedShot. It therefore deals no damage and spawns no bullet.
    /// </summary>
    public void EnemyAttacksOnCar()
    {
        if (!Constants.gamepause)
        {
            if (!Constants.gameover)
            {
                if (!base.animation.IsPlaying("Death") && !this.enemyKillByBlast)
                {
                    base.animation.Play("Shot_Rifle");
                }
                if (Time.time > this.nextFire)
                {
                    if ((PlayerPrefs.GetInt("SoundEnabled") == 0) && !base.audio.isPlaying)
                    {
                        base.audio.Play();
                    }
                    this.nextFire = Time.time + this.fireRate;
                    GameObject shootFire = (GameObject)Instantiate(this.fireParticles, this.firePosition.transform.position, this.firePosition.transform.rotation);
                    UnityEngine.Object.Destroy(shootFire, 2f);
                    shootFire.transform.parent = base.gameObject.transform;
                }
            }
        }
    }

    /// <summary>
    /// Damage is applied before the bullet exists, so it does not depend on the bullet hitting
    /// anything. The bullet needs the prefab loaded in Start and an object tagged FireToPlayer.
    /// </summary>
    private IEnumerator DelayedShot(float delay)
    {
        if (UnityEngine.GameObject.Find("Player") != null)
        {
            PlayerHealth.Instance.TakeDamage();
        }
        yield return new WaitForSeconds(delay);
        this.instantiatedBullet = (GameObject)UnityEngine.Object.Instantiate(this.bullet, this.muzzleTransform.position, this.muzzleTransform.rotation);
        this.instantiatedBullet.transform.LookAt(GameObject.FindWithTag("FireToPlayer").transform.position);
        // Gives the bullet a speed of 500 units per second along the direction LookAt just set.
        // The prefab must have a Rigidbody.
        this.instantiatedBullet.rigidbody.velocity = this.instantiatedBullet.transform.TransformDirection((UnityEngine.Vector3.forward * 500f));
        base.StopCoroutine("DelayedShot");
    }

    private void Start()
    {
        // In Scene4, Scene6 and Scene9 the cast starts 0.4 below the seventh child's position. In
        // every other scene it starts 0.2 above.
        if (((Application.loadedLevelName == "Scene4") || (Application.loadedLevelName == "Scene6")) || (Application.loadedLevelName == "Scene9"))
        {
            this.rayHight = -0.4f;
        }
        else
        {
            this.rayHight = 0.2f;
        }
        this.layermask = ~this.layermask;
        this.bullet = (GameObject)Resources.Load("Bullet");
        // anim must be assigned, and its name must match a clip on the Animation component.
        base.animation.Play(this.anim.name);
        this.components = base.transform.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < this.components.Length; i++)
        {
            this.components[i].rigidbody.isKinematic = true;
        }
    }

    private void Update()
    {
        if (GameObject.Find("Player") != null)
        {
            // Facing uses "Cube1" while distance uses the FireToPlayer object, so both must exist
            // whenever "Player" does. Zeroing y keeps the turn horizontal.
            this.lookPos = GameObject.Find("Cube1").transform.position - base.transform.position;
            this.lookPos.y = 0f;
            UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.lookPos);
            base.transform.rotation = UnityEngine.Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * this.damping);
        }
        if (GameObject.Find("Player") != null)
        {
            Debug.Log("hi i m in");
            this.distance = Vector3.Distance(base.transform.position, GameObject.FindWithTag("FireToPlayer").transform.position);
        }
        if ((this.distance <= 100f) && (GameObject.Find("Player") != null))
        {
            if (!Constants.firing)
            {
                UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.lookPos);
                base.transform.rotation = UnityEngine.Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * this.damping);
            }
        }
        // The cast has radius 1 and runs 2000 units along child 6's forward axis, offset by
        // rayHight. The enemy therefore needs at least seven children.
        if (Physics.SphereCast(new Vector3(base.transform.GetChild(6).position.x, base.transform.GetChild(6).transform.position.y + this.rayHight, base.transform.GetChild(6).transform.position.z), 1f, base.transform.GetChild(6).transform.TransformDirection(UnityEngine.Vector3.forward), out this.hit, 2000f, this.layermask))
        {
            Debug.DrawRay(new Vector3(base.transform.GetChild(6).transform.position.x, base.transform.GetChild(6).transform.position.y + this.rayHight, base.transform.GetChild(6).transform.position.z), base.transform.GetChild(6).transform.TransformDirection(UnityEngine.Vector3.forward) * 100f, UnityEngine.Color.green);
            Debug.Log(this.hit.collider.name);
            // The enemy attacks on a Player-tagged hit when firing is set and the player is within
            // 40, or at any time within 30. For example, at 35 units it attacks only while firing.
            if ((((this.hit.collider.tag == "Player") && Constants.firing) && (this.distance <= 40f)) || ((this.distance <= 30f) && (this.hit.collider.tag == "Player")))
            {
                if (!this.enemyKillByBlast)
                {
                    this.EnemyAttacks();
                }
            }
            // Once enemyHitCounter is nonzero, the enemy attacks whenever the cast hits anything
            // at any range. EnemyAttacks may then run twice in one frame, but the rate limit still
            // allows only one shot.
            if ((this.enemyHitCounter != 0) && !this.enemyKillByBlast)
            {
                this.EnemyAttacks();
            }
        }
    }
}
