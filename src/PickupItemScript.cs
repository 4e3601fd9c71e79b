/*
 * Shows the interact button while the player stands in this object's trigger and hides it when the
 * player leaves. The six click handlers are alternative actions for that button. Most of them
 * switch on every object in activateObjects and switch off every object in deactivateObjects. Some
 * also hide the button, hide or animate this object, play its sound, advance the manager's arrow,
 * or start the manager's LevelComplete coroutine. Handlers that check gameManager.ended do nothing
 * visible after the game has ended, apart from hiding the button.
 */
using UnityEngine;

public class PickupItemScript : MonoBehaviour
{
    public GameManager gameManager;

    public GameObject interactButton;
    public GameObject[] activateObjects;
    public GameObject[] deactivateObjects;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// This runs on every physics step while the player is inside, so the button comes back even if
    /// a handler hid it, unless this object or its trigger is switched off.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            interactButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            interactButton.SetActive(false);
        }
    }

    public void InteractButtonClicked1()
    {
        foreach (GameObject activateObject in activateObjects)
        {
            activateObject.SetActive(true);
        }

        foreach (GameObject deactivateObject in deactivateObjects)
        {
            deactivateObject.SetActive(false);
        }

        interactButton.SetActive(false);
        // Deactivating this object ends its trigger callbacks, so OnTriggerStay cannot show the
        // button again.
        gameObject.SetActive(false);
    }

    public void InteractButtonClicked2()
    {
        // This object stays active, so the button reappears on the next OnTriggerStay while the
        // player is still inside.
        interactButton.SetActive(false);

        if (!gameManager.ended)
        {
            // The sound is optional here: the missing-component result tests false, so objects
            // without an AudioSource only toggle objects.
            if(gameObject.GetComponent<AudioSource>())
            {
                gameObject.GetComponent<AudioSource>().Play();
            }

            foreach (GameObject activateObject in activateObjects)
            {
                activateObject.SetActive(true);
            }

            foreach (GameObject deactivateObject in deactivateObjects)
            {
                deactivateObject.SetActive(false);
            }
        }
    }

    public void InteractButtonClicked3()
    {
        // Switching this collider off stops the trigger callbacks that would show the button
        // again, while the object stays visible for its animation. This works when the trigger is
        // this BoxCollider.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        interactButton.SetActive(false);
        foreach (GameObject activateObject in activateObjects)
        {
            activateObject.SetActive(true);
        }

        foreach (GameObject deactivateObject in deactivateObjects)
        {
            deactivateObject.SetActive(false);
        }

        // Unlike the sound, an Animation component is expected on this object.
        gameObject.GetComponent<Animation>().Play();

        if (gameObject.GetComponent<AudioSource>())
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void InteractButtonClicked4()
    {
        if (!gameManager.ended)
        {
            // The coroutine is started on the manager, with 2f as its argument, so it belongs to
            // the manager's object rather than to this one.
            gameManager.StartCoroutine("LevelComplete", 2f);
        }
    }

    public void InteractButtonClicked5()
    {
        if (!gameManager.ended)
        {
            gameManager.StartCoroutine("LevelComplete", 2f);
            // Deactivating this object after starting the coroutine does not stop it, because the
            // coroutine runs on the manager.
            gameObject.SetActive(false);
        }
    }

    public void InteractButtonClicked6()
    {
        foreach (GameObject activateObject in activateObjects)
        {
            activateObject.SetActive(true);
        }

        foreach (GameObject deactivateObject in deactivateObjects)
        {
            deactivateObject.SetActive(false);
        }

        gameManager.arrow.IncrementTarget();

        interactButton.SetActive(false);
        gameObject.SetActive(false);
    }
}
