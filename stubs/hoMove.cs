// A small working replacement for the hoMove waypoint walker: walks its waypoints, then stands in its firing state.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 1f;
    public AnimationClip walkAnim;
    public bool isFiringState;
    int next;
    bool stopped;

    public void Stop()
    {
        stopped = true;
    }

    void Update()
    {
        if (stopped || isFiringState) return;
        if (next >= waypoints.Length)
        {
            isFiringState = true;
            return;
        }
        if (walkAnim != null && animation != null) animation.Play(walkAnim.name);
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
        if (transform.position == waypoints[next].position) next++;
    }
}
