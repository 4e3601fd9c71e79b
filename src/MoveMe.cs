/*
 * Moves and spins its object every frame at per-second rates taken from translation and rotation,
 * on its own local axes, but only while the time scale is exactly 1, so pausing or slowing time
 * freezes it.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour
{

    public bool translate;
    public Vector3 translation;
    public bool rotate;
    public Vector3 rotation;
    public float direction = 1f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (translate==true && Time.timeScale==1)
        {
            // Scaling by deltaTime makes the vector a per-second rate, and direction flips only z;
            // e.g. translation z 2 with direction -1 moves -2 units a second.
            transform.Translate(translation.x * Time.deltaTime, translation.y * Time.deltaTime, translation.z * direction * Time.deltaTime);
        }

        if (rotate==true && Time.timeScale == 1)
        {
            transform.Rotate(rotation.x * Time.deltaTime, rotation.y * Time.deltaTime, rotation.z * Time.deltaTime);
        }
    }
}
