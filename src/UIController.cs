/*
 * Runs the menu and in-level UI: main menu, level selection, loading, the objective and tutorial
 * sequence, pause, game over and retry. Pausing sets timeScale on each controller in Character to
 * 0, and resuming sets it back to 1. Inspector-wired UnityEvents make most of the panel changes.
 * The selected level goes through PlayerPrefs "Level", which Loader reads as a build index. The
 * static BackFromGame flag makes the MainMenu scene reopen level selection. In a level, Start
 * shows the objective text, and ObjectiveOkay then begins either the tutorial, which PlayerOkay
 * steps through using count, or the mission directly.
 */
using System;
using System.Collections;
using Invector;
using Invector.UI;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EControl;
using Firebase.Analytics;


public class UIController : MonoBehaviour
{
    [Header("UI Components")]
    public GameObject MainMenu;
    public GameObject Loading;
    public GameObject LevelSelection;
    public GameObject Winner;
    public GameObject Objective;
    public GameObject GameOver;
    public GameObject LevelSelectionAnimate;
    [Header("Trigger Events")]
    public TriggerEvents Next_Mission;
    public TriggerEvents ObjectiveComplete_Trigger;
    public TriggerEvents NotNow_Trigger;
    public TriggerEvents Paper_Trigger;
    public TriggerEvents Start_mission;
    public TriggerEvents GameOverMenu;
    public TriggerEvents PausePlayer_Events;
    public TriggerEvents ResumePlayer_Events;
    public TriggerEvents Level_Success;

    [Space(10)]
    public GameObject Timer;
    public GameObject PlayerUI;
    public GameObject JoyStick;
    public GameObject PlayerTutorial;
    public GameObject TextEditorPlayer;
    public string[] ConversationPlayer;
    public Text DescriptionText;
    public string[] LevelDescription;
    public Button Selection;
    public GameObject[] GamePlayBtn;
    public GameObject[] PauseMenu;
    public EasyTween LoadingImage;
    public GameObject SummaryPointsBar;
    /// <summary>
    /// Index of the current tutorial step in GamePlayBtn and ConversationPlayer. It is static, so
    /// it keeps its value across scene loads until Start, LoadingWaitImage or ObjectiveOkay resets
    /// it to 0.
    /// </summary>
    static int count;
    public GameObject Pause;
    public GameObject MiniMap;
    public Button OkayButton;
    /// <summary>
    /// Armed in FixedUpdate on return from a level and cleared once the rate popup is shown.
    /// </summary>
    bool RateOption;
    public GameObject RateUsPopUp;
    public GameObject WatchVideo;
    public GameObject[] Character;
    public GameObject[] Texts;
    public GameObject Texting;
    public string[] Conversation;
    public GameObject Joy;
    public bool UIOption = true;
    public bool GetPlayerTutorial = true;
    /// <summary>
    /// Parameterless event type marked Serializable so the trigger fields above can be wired in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class TriggerEvents : UnityEngine.Events.UnityEvent
    {

    }

    [Space(10)]
    public static bool BackFromGame = false;
    /// <summary>
    /// Polled every physics step. After handling a return it clears BackFromGame, so the level
    /// selection setup runs once per return.
    /// </summary>
    private void FixedUpdate()
    {
        if (BackFromGame)
        {

            MainMenu.SetActive(false);
            Loading.SetActive(false);
            LevelSelection.SetActive(true);
            LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            BackFromGame = false;
            MainMenu.GetComponent<MainMenuAnimate>().MainMenuAnimation();

            // Odd saved levels arm the rate prompt. For example, returning from level 3 arms it
            // and returning from level 2 does not.
            if (PlayerPrefs.GetInt("Level") % 2 == 1)
            {
                RateOption = true;
            }


        }
        // The popup shows only while RateUs is still 0. RateUs() sets it to 1, so after that it no
        // longer appears.
        if (RateOption && PlayerPrefs.GetInt("RateUs") == 0)
        {
            RateOption = false;

            RateUsPopUp.SetActive(true);

        }
    }

    /*========================================ALl The Mission System=============================================================*/

    #region Game Over Scene

    public void GameOverScreen()
    {
        // Freezes every character before the game over panel is raised by the event.
        foreach(GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 0f;

        }
        GameOverMenu.Invoke();

    }

    #endregion
 
    #region Objective Scene
   public void NotNow()
    {
        // Hides every dialogue text object before the NotNow event runs.
        foreach(GameObject item in Texts)
        {
            item.SetActive(false);

        }
        NotNow_Trigger.Invoke();
    }

    #endregion

    /*========================================UI GamePlay=============================================================*/

    #region MainMenuScene

    public void PlayGame()
    {
        StartCoroutine(PlayGameWaiting());
        // Logs right away, while the panel switch waits one second. The parameter name carries the
        // build index, for example "Level0" in scene 0.
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": PlayClicked");
    }
    IEnumerator PlayGameWaiting()
    {
        yield return new WaitForSeconds(1f);
        MainMenu.SetActive(false);
        LevelSelection.SetActive(true);
        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        
    }

   
    #endregion

    #region GameOver


    public void Continue()
    {
        // Unfreezes the characters before leaving, because the level's controllers stopped at 0 on
        // game over.
        foreach (GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 1f;

        }
        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": NextClicked");

        SceneManager.LoadScene("MainMenu");
        // SceneManager.LoadScene finishes on a later frame, so the flag is set before the MainMenu
        // scene's FixedUpdate runs.
        BackFromGame = true;
    }

    #endregion

    #region MainMenu

    public void RateUs()
    {


        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.simulator");
        // Saving 1 here stops FixedUpdate from showing the popup again.
        PlayerPrefs.SetInt("RateUs", 1);
        RateUsPopUp.SetActive(false);
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": RateUsClicked");

    }
    public void MoreBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": MoreAppsClicked");

    }
    #endregion

    #region Paused

    /// <summary>
    /// Returns to the main menu two seconds later without setting BackFromGame, so the menu opens
    /// normally rather than on level selection.
    /// </summary>
    public void MainMenuScene()
    {

        foreach (GameObject item in PauseMenu)
        {
            item.SetActive(false);

        }
        foreach (GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 1f;

        }
        StartCoroutine(MainMenuWait());


    }
    IEnumerator MainMenuWait()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Hides the main menu and runs the level selection tween. BackWait then reshows the main menu
    /// after two seconds and replays its animation with Starter cleared.
    /// </summary>
    public void Back()
    {
        MainMenu.SetActive(false);
        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(BackWait());
    }
    IEnumerator BackWait()
    {
        yield return new WaitForSeconds(2f);
        MainMenu.SetActive(true);
        MainMenu.GetComponent<MainMenuAnimate>().Starter = false;
        MainMenu.GetComponent<MainMenuAnimate>().MainMenuAnimation();
    }
    /// <summary>
    /// Freezes every character, then raises the pause event. An interstitial is shown only while
    /// ShowAds is 0.
    /// </summary>
    public void PausePlayer()
    {
        foreach (GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 0f;

        }
        PausePlayer_Events.Invoke();
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        { 
            ConsoliAds.Instance.ShowInterstitial(3);
        }
        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": PauseClicked");

    }

    public void ClosePaper()
    {
        Paper_Trigger.Invoke();
    }
    /// <summary>
    /// Restores timeScale to 1 on each character before raising the resume event.
    /// </summary>
    public void ResumingPlayer()
    {
        foreach (GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 1f;

        }
        ResumePlayer_Events.Invoke();
    }
    /// <summary>
    /// Unfreezes the characters and hides the pause menu, then reloads the current scene after one
    /// second.
    /// </summary>
    public void Retry()
    {
        foreach (GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 1f;

        }
        foreach (GameObject item in PauseMenu)
        {
            item.SetActive(false);

        }
        StartCoroutine(RetryWait());
    }
    #endregion

    #region RetryScene
    IEnumerator RetryWait()
    {
        yield return new WaitForSeconds(1f);
        // Reloads the scene by its current build index, so the level restarts from its initial
        // state.
        Application.LoadLevel(Application.loadedLevel);
    }

    #endregion

    #region LevelSelectionScene
    public void LevelSelected(int level)
    {
        // level is 1-based: level 1 reads LevelDescription[0]; 0 or a value past the array length
        // throws. The Play button stays disabled until a level is chosen.
        PlayerPrefs.SetInt("Level", level);

        DescriptionText.text = LevelDescription[level - 1];
        Selection.interactable = true;


    }
    /// <summary>
    /// While ShowAds is 0, hides the banner and shows an interstitial. It then plays the level
    /// selection tween and starts Loader.
    /// </summary>
    public void PlayLevelSelected()
    {
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.HideBanner();

        }
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(2);

        }
            LevelSelectionAnimate.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(Loader());

    }

   
    /// <summary>
    /// After one second, tells the level selection component that the reward is complete.
    /// </summary>
    public void RewardedVideoWatch()
    {   
      StartCoroutine(UnlockE());
        
    }
    IEnumerator UnlockE()
    {
        yield return new WaitForSeconds(1f);
        LevelSelectionAnimate.GetComponent<LevelSelectionAnimate>().RewardComplete();
    }
    /// <summary>
    /// Follows the same path as PlayLevelSelected, but hides WatchVideo and shows no ads.
    /// </summary>
    public void VideoUpdate()
    {
        WatchVideo.SetActive(false);
        LevelSelectionAnimate.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(Loader());
    }

    public void Reset()
    {
        
    }


    /// <summary>
    /// After two seconds, swaps level selection for the loading panel and loads the scene whose
    /// build index equals the saved level. For example, Level 3 loads build index 3.
    /// </summary>
    IEnumerator Loader()
    {
        yield return new WaitForSeconds(2f);
        LevelSelection.SetActive(false);


        Loading.SetActive(true);
        SceneManager.LoadScene(PlayerPrefs.GetInt("Level"));
    }
    #endregion

    #region Loading
    private void Start()
    {
        // The play button stays disabled until LevelSelected enables it.
        if (Selection != null)
            Selection.interactable = false;
        PlayerPrefs.SetInt("VideosWatched", 2);
        PlayerPrefs.GetInt("RateUs", 0);
        // When LoadingImage is set, the objective opens after the 3 s loading wait. Otherwise the
        // characters are unfrozen and the objective opens at once.
        if (LoadingImage != null)
            StartCoroutine(LoadingWaitImage());
        else
        {
            count = 0;
            if (Character.Length != 0)
            {
                foreach (GameObject item in Character)
                {
                    item.GetComponent<vTopDownController>().timeScale = 1f;

                }
            }
            if (Objective != null)
            {
                Objective.SetActive(true);
                Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                StartCoroutine(ObjectiveWait());
            }

        }
    }
    
    
    /// <summary>
    /// Waits three seconds, runs the loading image tween, resets the tutorial step and unfreezes
    /// the characters before showing the objective.
    /// </summary>
    IEnumerator LoadingWaitImage()
    {
        yield return new WaitForSeconds(3f);
        LoadingImage.OpenCloseObjectAnimation();
        count = 0;
        foreach (GameObject item in Character)
        {
            item.GetComponent<vTopDownController>().timeScale = 1f;

        }
        if (Objective != null)
        {
            Objective.SetActive(true);
            Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            StartCoroutine(ObjectiveWait());
        }
    }
    IEnumerator ObjectiveWait()
    {
        yield return new WaitForSeconds(1f);

        // Types the first conversation line into Texting at 0.05 s per character. WriteMyText
        // enables its OK button after the last character.
        StartCoroutine(Texting.GetComponent<WriteMyText>().writetheText(Texting.GetComponent<Text>(), Conversation[0], 0.05f));

    }
    /// <summary>
    /// Does nothing when UIOption is false.
    /// </summary>
    public void ObjectiveOkay()
    {
        if (UIOption)
        {

            if (GetPlayerTutorial)
            {
                count = 0;
                PlayerUI.SetActive(true);
                // Shows only the first tutorial button; PlayerOkay reveals the rest one by one.
                GamePlayBtn[count].SetActive(true);
                PlayerTutorial.SetActive(true);
                Objective.SetActive(false);
                StartCoroutine(TextEditorPlayer.GetComponent<WriteMyText>().writetheText(TextEditorPlayer.GetComponent<Text>(), ConversationPlayer[0], 0.05f));




            }
            else
            {
                // Without the tutorial, shows all gameplay buttons with their scale tween off and
                // starts the mission.
                foreach (GameObject item in GamePlayBtn)
                {
                    item.GetComponent<TweenScale>().enabled = false;
                    item.SetActive(true);
                }
                Start_mission.Invoke();
            }
        }
    }
   
    #endregion
    private void Update()
    {
       
    }

    /*========================================Player Tutorial=============================================================*/

    #region Player Tutorial

    public void PlayerOkay()
    {

        // Locks every character's movement on each step. With 3 buttons, calls move count from 0
        // to 1, then to 2, and the third call reaches 3, which shows all buttons, closes the
        // tutorial and raises ObjectiveComplete. ConversationPlayer needs an entry for each index
        // from 1 up to GamePlayBtn.Length - 1.
        if (Character.Length != 0)
        {
            foreach (GameObject item in Character)
            {
                item.GetComponent<vTopDownController>().LockMovement = true;
            }
        }
        if (count != GamePlayBtn.Length)
        {
            // Sets the finished button's tween to play once before hiding it.
            GamePlayBtn[count].GetComponent<TweenScale>().style = UITweener.Style.Once;
            GamePlayBtn[count].SetActive(false);
        }
        count++;
        if (count != GamePlayBtn.Length)
        {
            GamePlayBtn[count].SetActive(true);
            GamePlayBtn[count].GetComponent<TweenScale>().enabled = true;
            StartCoroutine(TextEditorPlayer.GetComponent<WriteMyText>().writetheText(TextEditorPlayer.GetComponent<Text>(), ConversationPlayer[count], 0.05f));
            // Disabled while the next line types. WriteMyText only turns on its own OkBtn when the
            // typing ends.
            OkayButton.interactable = false;

        }
        if (count == GamePlayBtn.Length)
        {
            SummaryPointsBar.SetActive(true);
            foreach(GameObject item in GamePlayBtn)
            {
                item.SetActive(true);

            }
            
            PlayerTutorial.SetActive(false);
			
            if (Timer != null)
                Timer.SetActive(true);
            if (Joy != null)
                Joy.SetActive(false);

            ObjectiveComplete_Trigger.Invoke();
        }
    }

    #endregion
}
