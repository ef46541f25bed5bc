/*
 * Holds the level's progress counters (enemies, missions, boxes, chemicals, game-over score) and
 * fires a UnityEvent when a counter first reaches its total. When AllKilledComplete is set, some
 * increments also start LEVELDONE or GameOverWait. Each of those waits two seconds, shows its UI,
 * locks every character, may show one interstitial ad and logs an analytics event. Then TimeZero
 * sets each character's time scale to zero two seconds later. It also switches between the
 * third-person and follow cameras for the banana and slow-motion views.
 */
using Invector.CharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{


    [SerializeField]
    public TriggerEvent Enemies_Trigger;

    [SerializeField]
    public TriggerEvent Mission_Trigger;

    [SerializeField]
    public TriggerEvent Chemicals_Trigger;

    [SerializeField]
    public TriggerEvent Boxes_Trigger;

    [SerializeField]
    public TriggerEvent Submit_Trigger;

    /// <summary>
    /// Only when this is set do the increment methods check whether the level is won or lost.
    /// </summary>
    public bool AllKilledComplete;

    public UIController UI;

    [Header("Level Enemies")]
    public int LevelEnemies;
    public int EnemyDefeated;

    [Header("Missions")]
    public int MissionsCompleted;
    public int MissionsTotal;

    [Header("Boxes")]
    public int TotalBoxes;
    public int BoxesDelivered;

    [Header("Chemicals")]
    public int TotalChemicals;
    public int ChemicalsThrown;

    [Header("Gameover Score")]
    public int GameOverTotal;
    public int GameOverScore;


    public GameObject Character;

    public GameObject ThirdPersonCam;

    public GameObject MainCam;

    public GameObject PlayerUI;

    /// <summary>
    /// Allows at most one interstitial per scene load. Whichever of LEVELDONE or GameOverWait runs
    /// first clears it.
    /// </summary>
    bool canShowAd;

    // Use this for initialization
    void Start ()
    {
        // A missing "ShowAds" key reads as 0, which hides the banner and allows the one
        // interstitial.
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.HideBanner();
            canShowAd = true;
        }

        // Resets the global time scale, which TimeZeroDone may have left at 0 before this scene
        // loaded.
        Time.timeScale = 1;

        Screen.SetResolution(1024, 576, true);

        UI = GameObject.Find("UIController").GetComponent<UIController>();

        Firebase.Analytics.FirebaseAnalytics.LogEvent("LevelProgression", "Started", "Level" + SceneManager.GetActiveScene().buildIndex);

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void EnemyIncrement()
    {
        EnemyDefeated++;
        // Uses equality, so Enemies_Trigger fires once, when the count first reaches LevelEnemies,
        // and not on later increments.
        if (LevelEnemies == EnemyDefeated)
        {
            Enemies_Trigger.Invoke();
        }
        if (AllKilledComplete )
        {
            // This check looks at enemies and missions only. ChemicalIncrement also needs
            // TotalBoxes to equal BoxesDelivered, and MissionIncrement needs BoxesDelivered to be
            // at least TotalBoxes.
            if(EnemyDefeated>=LevelEnemies && MissionsCompleted>= MissionsTotal)
           StartCoroutine(LEVELDONE());
            
        }
    }

    public void GameOverIncrement()
    {
        GameOverScore++;
        if (AllKilledComplete )
        {
            if (GameOverScore >= GameOverTotal)
                StartCoroutine(GameOverWait());

        }
    }

    public void BoxesIncrement()
    {
        BoxesDelivered++;
        if (BoxesDelivered == TotalBoxes)
        {
            Boxes_Trigger.Invoke();
        }
    }

    /// <summary>
    /// Fires Submit_Trigger only if every box has been delivered. It counts nothing.
    /// </summary>
    public void SubmitResult()
    {
        if (BoxesDelivered == TotalBoxes)
        {
            Submit_Trigger.Invoke();
        }
    }

    public void ChemicalIncrement()
    {
        ChemicalsThrown++;
        if (ChemicalsThrown == TotalChemicals)
        {
            Chemicals_Trigger.Invoke();
        }

        if (AllKilledComplete)
        {
            if (EnemyDefeated >= LevelEnemies && MissionsCompleted >= MissionsTotal && TotalBoxes==BoxesDelivered)
                StartCoroutine(LEVELDONE());

        }
    }

    public void MissionIncrement()
    {
        MissionsCompleted++;
        if (MissionsCompleted == MissionsTotal)
        {
            Mission_Trigger.Invoke();
        }
        if (AllKilledComplete)
        {
            Debug.Log("Idhr aya");
            if (EnemyDefeated >= LevelEnemies && MissionsCompleted >= MissionsTotal && BoxesDelivered>=TotalBoxes)
                StartCoroutine(LEVELDONE());
        }
    }

    /// <summary>
    /// Switches to the main camera and has its SmoothFollow track the given object.
    /// </summary>
    public void BananaCamera(GameObject obj)
    {
        ThirdPersonCam.SetActive(false);
        MainCam.SetActive(true);
        MainCam.GetComponent<SmoothFollow>().target = obj.transform;
    }

    public void BananaCameraOff()
    {
        ThirdPersonCam.SetActive(true);
        MainCam.SetActive(false);
        MainCam.GetComponent<SmoothFollow>().target =null;
        // Puts the character controller's own time scale back to normal after a slow-motion view.
        Character.GetComponent<vTopDownController>().timeScale = 1f;

    }

    IEnumerator LEVELDONE()
    {
        yield return new WaitForSeconds(2f);
        UI.Winner.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        UI.Level_Success.Invoke();
        foreach (GameObject hero in UI.Character)
        {
            hero.GetComponent<vTopDownController>().LockMovement = true;

        }
        // Keeps the highest level reached, below 15. For example, finishing level 3 with 2 stored
        // saves 3, and replaying level 1 saves nothing.
        if (Application.loadedLevel > PlayerPrefs.GetInt("LevelsComplete", 0) && Application.loadedLevel < 15)
        {
            PlayerPrefs.SetInt("LevelsComplete", Application.loadedLevel);
        }
        if (canShowAd && PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            canShowAd = false;
            ConsoliAds.Instance.ShowInterstitial(4);
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent("LevelProgression", "Completed", "Level" + SceneManager.GetActiveScene().buildIndex);
        StartCoroutine(TimeZero());

    }

    public void PlayerDied()
    {
        StartCoroutine(GameOverWait());
    }

    IEnumerator GameOverWait()
    {
        yield return new WaitForSeconds(2f);
        UI.GameOverMenu.Invoke();
        foreach(GameObject hero in UI.Character)
        {
            hero.GetComponent<vTopDownController>().LockMovement = true;
       
        }
        if (canShowAd && PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            canShowAd = false;
            ConsoliAds.Instance.ShowInterstitial(4);
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent("LevelProgression", "Failed", "Level" + SceneManager.GetActiveScene().buildIndex);
        StartCoroutine(TimeZero());

    }

    /// <summary>
    /// Starts two seconds after the win or game-over screen, so characters freeze about four
    /// seconds after the trigger. It changes only each controller's own time scale, not
    /// Time.timeScale.
    /// </summary>
    IEnumerator TimeZero()
    {
        yield return new WaitForSeconds(2f);
        foreach (GameObject hero in UI.Character)
        {
            hero.GetComponent<vTopDownController>().timeScale = 0f;

        }

    }


    /// <summary>
    /// Freezes the whole game through the global time scale, separately from the per-character
    /// freeze in TimeZero.
    /// </summary>
    public void TimeZeroDone()
    {
        Time.timeScale = 0f;
    }



    public void SlowMoActive()
    {
        MainCam.gameObject.GetComponentInChildren<Camera>().enabled = true;
        ThirdPersonCam.SetActive(false);
        PlayerUI.SetActive(false);
        Character.GetComponent<vTopDownController>().timeScale = 0.5f;

        // Started by name, so it can also be stopped by name with StopCoroutine("Slowmofalse").
        StartCoroutine("Slowmofalse");

    }


    IEnumerator Slowmofalse()
    {
        yield return new WaitForSeconds(2f);
        PlayerUI.SetActive(true);
    }


    [System.Serializable]
    public class TriggerEvent : UnityEvent
    {


    }

}
