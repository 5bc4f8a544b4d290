/*
 * Spins this object about its local z axis at 50 degrees per second.
 */
using UnityEngine;

public class gunRotationScript : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * 50);
    }
}
