/*
 * Walks a NavMesh agent through a looping list of waypoints by giving each one, in turn, to the AI
 * character controller as its target. FixedUpdate moves to the next index once the agent is within
 * its stopping distance. triggerHit then blocks further advances for two seconds, so a still-small
 * remaining distance is not counted again before the new path takes effect. If destroy is set,
 * reaching the last waypoint destroys the object instead of looping.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class RunCirclesNavMesh : MonoBehaviour
{
    public bool destroy;
    public float speed;
    public GameObject[] waypoint;

    public int previousWaypoint;
    public int currentWaypoint;

    public bool triggerHit;

    public NavMeshAgent nma;

    public AICharacterControl aicc;

	// Use this for initialization
	void Start ()
    {
        previousWaypoint = currentWaypoint = 0;
        nma.speed = speed;

        aicc.target = waypoint[currentWaypoint].transform;
    }

    /// <summary>
    /// Re-enabling the script, for example after a chase turned it off, restarts the route from
    /// waypoint 0 with the configured speed.
    /// </summary>
    void OnEnable()
    {
        previousWaypoint = currentWaypoint = 0;
        nma.speed = speed;

        aicc.target = waypoint[currentWaypoint].transform;
    }

    void FixedUpdate()
    {
        if (nma.remainingDistance <= nma.stoppingDistance && !triggerHit)
        {
            triggerHit = true;

            // With 3 waypoints the order is 0, 1, 2, then the else branch wraps back to 0.
            if (currentWaypoint < waypoint.Length - 1)
            {
                previousWaypoint = currentWaypoint;
                currentWaypoint += 1;
            }
            else
            {
                if(destroy)
                {
                    Destroy(gameObject);
                }

                previousWaypoint = waypoint.Length - 1;
                currentWaypoint = 0;
            }

            aicc.target = waypoint[currentWaypoint].transform;
            StartCoroutine(ResetTriggerHit());
        }
    }

    IEnumerator ResetTriggerHit()
    {
        yield return new WaitForSeconds(2f);
        triggerHit = false;
    }
}
