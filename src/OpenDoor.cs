/*
 * Swings a door open about its z axis once the object named Player is within 3 units and
 * Constants.anim is true: thirteen frames turn it by 1, 2, up to 13 degrees, 91 in all.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    float nextFire;
    float i;
    public GameObject position;
    float fireRate = 10f;
    float distance=9f;
    void Start()
    {
        position.transform.rotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("Player") != null)
        {
            distance = Vector3.Distance(transform.position , GameObject.Find("Player").transform.position);
        }
        if (distance < 3 && i < 13 && Constants.anim == true)
        {
            i++;
            transform.Rotate(new Vector3(0,0,i));
        }
    }
}
