/*
 * Sends a nav-mesh agent between randomly chosen target points. It picks a target at start.
 * Whenever it comes within 3 units of that target, it picks another one, which may be the same,
 * and sets a new route.
 */
using System;
using UnityEngine;

public class CarMovementScript : MonoBehaviour
{
    private float distance;
    private int random;
    public UnityEngine.NavMeshAgent agent;
    public Transform[] target;

    private void Start()
    {
        // This replaces any agent assigned in the inspector. target must not be empty: Range(0, 0)
        // returns 0, and indexing an empty array throws.
        this.agent = base.GetComponent<UnityEngine.NavMeshAgent>();
        this.random = UnityEngine.Random.Range(0, this.target.Length);
        this.agent.SetDestination(this.target[this.random].position);
    }

    private void Update()
    {
        this.distance = Vector3.Distance(base.transform.position, this.target[this.random].position);
        if (this.distance < 3f)
        {
            this.random = UnityEngine.Random.Range(0, this.target.Length);
            this.agent.SetDestination(this.target[this.random].position);
        }
    }
}
