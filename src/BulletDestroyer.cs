/*
 * Destroys its own game object 1.5 seconds after its first frame. Update starts a new timer only
 * when none is pending.
 */
using System;
using UnityEngine;

public class BulletDestroyer : MonoBehaviour
{
    private void AutoDestruct()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void Update()
    {
        if (!base.IsInvoking("AutoDestruct"))
        {
            base.Invoke("AutoDestruct", 1.5f);
        }
    }
}
