using UnityEngine;

public class UpdateArrow : MonoBehaviour
{
    public LookAt arrow;

    public bool useOnce = true;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Advances the guide arrow by one target. With useOnce set, also disables this component.
    /// </summary>
    public void ArrowUpdate()
    {
        arrow.IncrementTarget();

        if(useOnce)
        {
            gameObject.GetComponent<UpdateArrow>().enabled = false;
        }
    }
}
