using UnityEngine;

/// <summary>
/// An enemy's state, set by its PlayerDetected trigger.
/// </summary>
public class EnemyScript : MonoBehaviour
{
    public bool playerDetected;
    public bool playerInKillRange;
}
