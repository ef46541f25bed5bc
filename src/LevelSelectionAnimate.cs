/*
 * Drives the level-select screen: unlock progress is stored in PlayerPrefs under LevelsComplete,
 * and every level button up to and including that index is made interactable. FixedUpdate applies
 * the saved value once, RewardComplete raises it by one, and UnlockedAllLevels sets it to the
 * number of levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class LevelSelectionAnimate : MonoBehaviour
{
    public GameObject[] LevelCompletion;

    public GameObject[] LevelSelectionBtn;

    /// <summary>
    /// Read at Start; RewardComplete refreshes it and compares it against the number of levels
    /// before unlocking another.
    /// </summary>
    public int levelsUnlocked = 0;
    bool LevelUpdate = true;

    private void Start()
    {
        LevelUpdate = true;
        levelsUnlocked = PlayerPrefs.GetInt("LevelsComplete", 0);
    }


    public void LevelSelectionAnimation()
    {
        for (int i = 0; i < LevelSelectionBtn.Length; i++)
        {
            LevelSelectionBtn[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }


    void FixedUpdate()
    {
       

        if(LevelUpdate)
        {
            int levelsUnlocked = PlayerPrefs.GetInt("LevelsComplete", 0);

            // With a stored value of 2, buttons 0, 1 and 2 become interactable; the Length check
            // keeps larger values in range.
            for (int i = 0; i <= levelsUnlocked && i < LevelCompletion.Length; i++)
            {
                LevelCompletion[i].GetComponent<Button>().interactable = true;
            }

            // Clearing the flag makes this unlock pass run only once per component instance.
            LevelUpdate = false;
        }
    }

    public void RewardComplete()
    {
        if(levelsUnlocked < LevelCompletion.Length)
        {
            Debug.Log("RewardComplete"+ PlayerPrefs.GetInt("LevelsComplete", 0));
            PlayerPrefs.SetInt("LevelsComplete", PlayerPrefs.GetInt("LevelsComplete", 0) + 1);
            Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("LevelsComplete", 0));
            levelsUnlocked = PlayerPrefs.GetInt("LevelsComplete", 0);
            Debug.Log(levelsUnlocked);
            for (int i = 0; i <= levelsUnlocked && i < LevelCompletion.Length; i++)
            {
                LevelCompletion[i].GetComponent<Button>().interactable = true;
            }

            FirebaseAnalytics.LogEvent("ShowReward", "RewardGive", "RewardComplete");
        }
    }

    public void UnlockedAllLevels()
    {
        PlayerPrefs.SetInt("LevelsComplete", LevelCompletion.Length);


        for (int i = 0; i < LevelCompletion.Length; i++)
        {
            LevelCompletion[i].GetComponent<Button>().interactable = true;
        }
    }
}
