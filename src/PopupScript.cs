/*
 * When the player enters, hides the gameplay UI, shows the popup and sets Time.timeScale to
 * timeScale, so 0 pauses the game. The trigger switches itself off only when disableTrigger is
 * true; otherwise it can fire on every entry.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour
{
    public GameObject gameplayUI;
    public GameObject popup;

    public float timeScale;

    public bool disableTrigger = true;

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
            ActivatePopup();
            gameObject.SetActive(!disableTrigger);
        }
    }

    public void ActivatePopup()
    {
        gameplayUI.SetActive(false);
        popup.SetActive(true);
        Time.timeScale = timeScale;
    }
}
