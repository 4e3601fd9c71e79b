using UnityEngine;

/// <summary>
/// The guide arrow. Each frame it turns toward its current target; IncrementTarget moves it on to
/// the next target and stays on the last.
/// </summary>
public class LookAt : MonoBehaviour
{
    public Transform[] targets;
    public int currentTarget;

    void Update()
    {
        if (currentTarget < targets.Length && targets[currentTarget])
        {
            transform.LookAt(targets[currentTarget]);
        }
    }

    public void IncrementTarget()
    {
        if (currentTarget < targets.Length - 1)
        {
            currentTarget++;
        }
    }
}
