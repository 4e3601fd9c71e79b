/*
 * Runs the in-level UI flow: hints, pausing, resuming, restarting, moving to the next level, the
 * complete and failed panels, and switching the car between driven and parked. Pausing sets the
 * global Time.timeScale to 0, and the result panels appear over a frozen game. For that reason the
 * ad poll counts real seconds, and every scene load first sets the scale back to 1, because the
 * value carries over between scenes. Completing a level raises the LevelsUnlocked PlayerPrefs
 * value, which MainMenuController reads to decide how many level buttons are interactable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Characters.ThirdPerson;

public class UIController : MonoBehaviour
{
    public GameManager gameManager;
    public adsmanager adsManager;

    public float setTimeScale;

    public GameObject InGameUI;

	public GameObject PausePanel;
	public GameObject LevelCompleteP;
	public GameObject LevelFailedP;

	public GameObject briefPanel;
	public GameObject levelStartPanel;
    public GameObject loading;

    public GameObject PauseButton;

    public GameObject car_HUD;
    public GameObject TPC_HUD;
    public GameObject FPS_HUD;

    public GameObject[] carObjects;

    public GameObject cam;
    public GameObject minimapCam;

    public FollowTarget2 playerMinimapArrow;

    public GameObject helpText1;

    #region HelicopterBomb
    public int nextlevel;
    public float direction;
    public float paragliderForceZ;
    public bool paraOpened;
    public bool canOpenPara;
    public bool dropped;
    public bool successfulDrop;

    public GameObject personCam;
    public GameObject person;
    public GameObject car;
    #endregion

    /// <summary>
    /// Because the field is serialized, the value set in the Inspector, not this initializer, is
    /// what Awake passes to Initialize.
    /// </summary>
    [SerializeField]
    private string gameID = "YOUR_UNITY_ADS_GAME_ID";

    // Use this for initialization
    void Start ()
    {
        // Lets a scene start slowed or frozen; e.g. setTimeScale 0 keeps the game still until
        // StartLevel sets the scale to 1.
        Time.timeScale = setTimeScale;
    }

    void Awake()
    {
        // Awake runs before any Start, so initialization is already requested by the time a level
        // can end and call ShowAd; test mode is off.
        Advertisement.Initialize(gameID, false);
    }

    /// <summary>
    /// Shows a Unity ad at once if one is ready; otherwise it starts a poll that shows one when it
    /// becomes ready.
    /// </summary>
    public void ShowAd(string zone = "")
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
        else
        {
            StartInvokeRepeatingUnity();
        }
    }

    public void StartInvokeRepeatingUnity()
    {
        // The coroutine is started by name so that callUnityAds can stop it by the same name.
        StartCoroutine("PollUnityAds");
    }

    IEnumerator PollUnityAds()
    {
        // Real seconds, since the complete and failed panels stop scaled time.
        yield return new WaitForSecondsRealtime(0.1f);
        // The loop ends only when callUnityAds stops it. E.g. if an ad becomes ready 2.5 real
        // seconds in, the checks at 0.1, 1.1 and 2.1 seconds fail and the one at 3.1 shows it.
        while (true)
        {
            callUnityAds();
            yield return new WaitForSecondsRealtime(1f);
        }
    }
    public void callUnityAds()
    {
        print("Unity Invoke Repeating");
        if (Advertisement.isReady())
        {
            Advertisement.Show();
            // Stopping by name ends every poll running on this component, so one ready ad ends all
            // pending requests.
            StopCoroutine("PollUnityAds");
        }
    }
    // Update is called once per frame
    void Update ()
    {

    }

    public void HintOk()
    {
        GetComponent<AudioSource>().Play();
        briefPanel.SetActive(false);
    }

    public void StartLevel()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        InGameUI.SetActive(true);
        levelStartPanel.SetActive(false);

        StartLevelsub();
    }

    /// <summary>
    /// The end result is time scale 1, the in-game UI shown and the pause panel hidden. Turning
    /// PausePanel on and off in between still runs its components' OnEnable and OnDisable.
    /// </summary>
    public void StartLevelsub()
    {
        Time.timeScale = 0;
        InGameUI.SetActive(false);
        PausePanel.SetActive(true);
        Time.timeScale = 1;
        InGameUI.SetActive(true);
        PausePanel.SetActive(false);
    }

    public void PauseGame()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 0;
        // Turning off the main camera's listener mutes game audio while paused, and ResumeGame
        // turns it back on. This needs an object tagged MainCamera that has an AudioListener.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
        InGameUI.SetActive(false);
        PausePanel.SetActive(true);
        // Each pause also asks adsmanager to show an interstitial.
        adsManager.loadinit();
    }

    public void ResumeGame()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
        InGameUI.SetActive(true);
        PausePanel.SetActive(false);
    }

	public void Restart()
	{
        loading.SetActive(true);

        GetComponent<AudioSource>().Play();

        // Reset before loading, because a failed or completed level left the global scale at 0.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void BackToMM()
    {
        GetComponent<AudioSource>().Play();

        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    public void LoadNextLevel()
    {
        Time.timeScale = 1;
        loading.SetActive(true);

        // Scene index 8 wraps to index 0; e.g. from index 5 this loads 6, and from index 8 it
        // loads 0.
        if (Application.loadedLevel == 8)
        {
            Application.LoadLevel(0);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    public void LevelComlete()
    {
        // A missing key reads as 0, so the first completion always saves. E.g. finishing scene 3
        // with LevelsUnlocked at 3 stores 4, and the main menu then enables buttons 0 to 3;
        // replaying scene 2 leaves it unchanged, and scene 8 stores nothing.
        if (PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel && Application.loadedLevel<8)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel + 1);
        }

        LevelCompleteP.SetActive(true);
        InGameUI.SetActive(false);
        Time.timeScale = 0;

        ShowAd();
    }

    public void LevelFailed()
    {
        LevelFailedP.SetActive(true);
        InGameUI.SetActive(false);
        Time.timeScale = 0;

        ShowAd();
    }

    public void ShowLockpickHint(GameObject panel)
    {
        // Pauses behind the hint; LockpickHintOK always restores a scale of 1, whatever it was
        // before.
        Time.timeScale = 0;
        panel.SetActive(true);
    }

    public void LockpickHintOK(GameObject panel)
    {
        Time.timeScale = 1f;
        panel.SetActive(false);
    }
        
    public void DisableGameobject(GameObject go)
    {
        go.SetActive(false);
    }

    public void EnableGameobject(GameObject go)
    {
        go.SetActive(true);
    }

    /// <summary>
    /// Enables every script on the car and turns its direct children the other way round: CarDoor
    /// and CarMesh are hidden and all other children shown. DisableCarScripts undoes this in the
    /// reverse order.
    /// </summary>
    public void EnableCarScripts()
    {
        //Find all scripts attached to car
        MonoBehaviour[] carScripts = car.GetComponents<MonoBehaviour>();

        //Activate them
        foreach (MonoBehaviour carScript in carScripts)
        {
            carScript.enabled = true;
        }

        foreach (Transform TargetMemeberCar in car.transform)
        {
            if (TargetMemeberCar.gameObject.name == "CarDoor" || TargetMemeberCar.gameObject.name == "CarMesh")
            {
                TargetMemeberCar.gameObject.SetActive(false);
            }
            else
            {
                TargetMemeberCar.gameObject.SetActive(true);
            }
        }
    }

    public void DisableCarScripts()
    {
        foreach (Transform TargetMemeberCar in car.transform)
        {
            if (TargetMemeberCar.gameObject.name == "CarDoor" || TargetMemeberCar.gameObject.name == "CarMesh")
            {
                TargetMemeberCar.gameObject.SetActive(true);
            }
            else
            {
                TargetMemeberCar.gameObject.SetActive(false);
            }
        }

        //Find all scripts attached to car
        MonoBehaviour[] carScripts = car.GetComponents<MonoBehaviour>();

        //Deactivate them
        foreach (MonoBehaviour carScript in carScripts)
        {
            carScript.enabled = false;
        }
    }
}
