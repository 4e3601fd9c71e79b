using UnityEngine;
using UnityEngine.UI;
public class TreeScript : MonoBehaviour {

	public int health = 100;                 // This is the tree's health
	public GameManager gameManager;          // This is our game manager
	private bool broken;                     // Is the tree completely broken?
	public GameObject brokenTreeObject;      // The broken tree to spawn
	public AudioClip treeCutSound;           // Play sound on axe hit.
	public GameObject woodPoppup;         // Display for our wood resource
	public Text woodText;                    // The wood text
	void Start()
	{
	}
	void Update()
	{
	}
	// Inflict damage onto the tree
	public void DamageTree()	
	{
		if(broken == false && health > 0) {
			// Starting at 100, four hits bring health to 0 (100, 75, 50, 25, 0); the broken flag
			// stops any later hit from firing OnDeath twice.
			health -= 25;	            // Take 25 points of damage away.
			if (health <= 0)         // If we don't have health left
			{
				broken = true;         // The tree is broken.
				OnDeath();             // Tree is destroyed
			}
		}
	}
	// Tree destruction
	public void OnDeath()
	{
		
		if (treeCutSound) {                                // If we have a sound effect
			AudioSource.PlayClipAtPoint (treeCutSound, transform.position);      // Played apart from the tree, which is disabled below
		} 
		
		Instantiate (brokenTreeObject , transform.position, Quaternion.identity);    // Instantiate the broken tree.
		gameManager.wood++;                 // We get to collect a wood
		woodPoppup.SetActive(true) ;     // our wood image will appear
		woodText.text = gameManager.wood.ToString() + "/4";          // we show our wood total
		gameManager.arrow.IncrementTarget ();
		
		// An exact match fires only on the fourth wood, not on later ones.
		if (gameManager.wood == 4)                      // If we have 4 woods
		{
			// The coroutine runs on the game manager because this tree is disabled right after.
			gameManager.StartCoroutine ("LevelComplete", 2);  // LevelComplete after two seconds.
		}
		
		// Disabling comes last so the wood count, popup and arrow update before the tree leaves
		// the scene.
		this.gameObject.SetActive (false);     // Disable our tree object from scene.
	}
}
