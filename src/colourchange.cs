/*
 * Cycles its Image's colour back and forth between colorStart and colorEnd every duration seconds,
 * using scaled time. If disable is set, it deactivates its object after disableDelay seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class colourchange : MonoBehaviour
{
	public Image image;

    public bool disable;

    public Color colorStart = Color.red;
    public Color colorEnd = Color.green;
    public float duration = 1.0f;

    public float disableDelay = 10.0f;

	// Use this for initialization
	void Start ()
    {
		image = GetComponent<Image>();

        if(disable)
        {
            StartCoroutine(Disable());
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // PingPong uses scaled time, so the cycle stops while paused; e.g. duration 1 at Time.time
        // 1.25 gives PingPong 0.75, so t is 0.75.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        image.color = Color.Lerp(colorStart, colorEnd, t);
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(disableDelay);
        gameObject.SetActive(false);
    }
}
