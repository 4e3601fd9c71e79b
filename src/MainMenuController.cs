using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives the main menu. It shows the loading splash for four seconds, then the main panel, and
/// makes level buttons usable from the saved progress.
/// </summary>
public class MainMenuController : MonoBehaviour 
{
	public GameObject MainPanel;					//To store main panel	
	public GameObject LevelSelectionPanel;			//To store level selection panel
	public GameObject[] LevelsButton;				//To store all level buttons in an array.
	public GameObject LoadingSplash;				//To store loading splash panel object
	public GameObject[] LockSprites;				//To store locks sprites on level buttons.

	//To store which level button to interactable. 
	//Intially be diactivated except level 1.
	int MaxLevelsUnlocked;				

	public int soundCheck;

	public GameObject aaaag;


	void Start()
	{
		// WaitForSeconds runs on scaled time, so a timeScale of 0 left over from a level would
		// keep the splash up forever.
		Time.timeScale = 1;

		if (soundCheck == 0) {
		}

		if (soundCheck == 1) {
		}


		//Ends loading splash after 4 seconds.
		StartCoroutine("EndLoading");
		//Get number of unlocked levels from player prefs


		MaxLevelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);

		//Makes available buttons interactable
		for (int i = 0; i < MaxLevelsUnlocked; i++) 
		{
			// "LevelsUnlocked" defaults to 1, so the first button is always usable. The stored
			// count must not exceed LevelsButton.Length. UIController stores at most 8.
			LevelsButton [i].GetComponent<Button> ().interactable = true;
		}
	}

	IEnumerator EndLoading()
	{
		yield return new WaitForSeconds (4f);
		LoadingSplash.SetActive (false);
		aaaag.SetActive (true);
		BackToMainPanel();
		Chartboost ();

	}

	public void Chartboost()
	{
		AlternateAdCall.CallInterstitialAd ("MainMenu");
		// Polls every 0.4 s, starting after 0.1 s. It caches until Chartboost has an interstitial,
		// then shows it and stops polling.
		InvokeRepeating ("callChartAds", 0.1f, 0.4f);
	}
	void callChartAds()
	{

		if (ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			CancelInvoke ("callChartAds");
		} else {
			ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		}
	}
	void Update()
	{
	}




	//Button Methods
	public void Play()
	{
		gameObject.GetComponent<AudioSource>().Play();		
		MainPanel.SetActive (false);
		LevelSelectionPanel.SetActive (true);
	}

	public void PlayButtonAdCall()
	{
		AlternateAdCall.CallInterstitialAd ("LevelSelection");
	}

	public void More()
	{
		gameObject.GetComponent<AudioSource>().Play();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void Rate()
	{
		gameObject.GetComponent<AudioSource>().Play();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.survival.island.escape.jailbreak");
	}	

	public void BackToMainPanel()
	{
		gameObject.GetComponent<AudioSource>().Play();
		LevelSelectionPanel.SetActive (false);
		MainPanel.SetActive (true);
	}

	public void LoadParticularLevel(int levelNo)
	{
		gameObject.GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		MainPanel.SetActive (false);
		// The coroutine is started by name, so the string must match LoadingLevel exactly.
		StartCoroutine ("LoadingLevel",levelNo);
	}


	IEnumerator LoadingLevel(int lvlNo)
	{
		// The level number is used directly as the scene index. Scene 0 is this menu, which is why
		// buttons start at 1.
		yield return new WaitForSeconds(1f);
		LoadingSplash.SetActive (true);
		LevelSelectionPanel.SetActive (false);
		Application.LoadLevel (lvlNo);
	}
}
