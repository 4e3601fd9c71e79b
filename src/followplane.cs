using UnityEngine;

public class followplane : MonoBehaviour
{
    public GameObject planeTarget;

	// Use this for initialization
	void Start () 
	{
	
	}

    // Update is called once per frame
    void Update()
    {
        // Holds 1000 units above the target and copies only its yaw, keeping this object's own
        // pitch and roll.
        transform.position = new Vector3(planeTarget.transform.position.x, planeTarget.transform.position.y + 1000, planeTarget.transform.position.z);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, planeTarget.transform.eulerAngles.y, transform.eulerAngles.z);
    }
}
