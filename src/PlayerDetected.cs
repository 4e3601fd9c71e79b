/*
 * A trigger on an enemy that, on first contact with the player, switches the parent enemy to
 * chasing. It sets the AI controller's target to the player, sets agent speed to 4, sets
 * playerDetected true and playerInKillRange false, then deactivates itself so it fires once.
 */
using UnityEngine;

public class PlayerDetected : MonoBehaviour
{   
    public GameObject parentEnemyObject;

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if(parentEnemyObject.GetComponent<RunCirclesNavMesh>())
            {
                // Disabling the patrol script first keeps its FixedUpdate from setting a waypoint
                // target after the player has been made the target.
                parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled = false;
            }
            parentEnemyObject.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().target = col.gameObject.transform;
            parentEnemyObject.GetComponent<EnemyScript>().playerDetected = true;
            parentEnemyObject.GetComponent<NavMeshAgent>().speed = 4;
            parentEnemyObject.GetComponent<EnemyScript>().playerInKillRange = false;
            gameObject.SetActive(false);
        }
    }
}
