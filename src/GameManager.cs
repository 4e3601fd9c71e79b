using UnityEngine;
using System.Collections;

/// <summary>
/// Level state shared by the pickups and trees: whether the level has ended, the wood collected,
/// the guide arrow, and the level's UIController that completes it.
/// </summary>
public class GameManager : MonoBehaviour
{
    public bool ended;
    public int wood;
    public LookAt arrow;
    public UIController uiController;

    // Started by name with a delay (TreeScript passes 2, PickupItemScript 2f). The level counts as
    // ended at once, so later clicks do nothing while the delay runs.
    IEnumerator LevelComplete(float delay)
    {
        ended = true;
        yield return new WaitForSeconds(delay);
        uiController.LevelComlete();
    }
}
