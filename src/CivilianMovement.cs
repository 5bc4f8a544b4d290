/*
 * Keeps the civilian's rigidbodies, its own and its children's, kinematic while it is animated.
 * CivilianKill stops the animation and hands those bodies to physics so they fall under gravity.
 */
using UnityEngine;

public class CivilianMovement : MonoBehaviour
{
    private Component[] components;
    public bool civilianKill;

    public void CivilianKill()
    {
        Debug.Log("hi i am here in kill func");
        base.animation.Stop();
        // The rigidbodies are collected again, so bodies added after Start are included. Clearing
        // isKinematic lets the physics engine move them instead of the animation.
        this.components = base.transform.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < this.components.Length; i++)
        {
            this.components[i].rigidbody.isKinematic = false;
            this.components[i].rigidbody.useGravity = false;
            this.components[i].rigidbody.useGravity = true;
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
    }
}
