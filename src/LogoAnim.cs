/*
 * Shows ads unless the "ShowAds" pref is nonzero, turns on the sound object and hides the logo's
 * parent when the logo animation ends; a static flag makes later Awake calls jump straight to that
 * end state.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using CodeStage.AntiCheat.Storage;

public class LogoAnim : MonoBehaviour
{
    /// <summary>
    /// Static, so it stays set across scene reloads.
    /// </summary>
    public static bool OnAnimDone = false;
    public GameObject SoundObj;
    

    private void Awake()
    {
        if(OnAnimDone == true)
        {
            if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
            {
                ConsoliAds.Instance.ShowBanner(7);
                ConsoliAds.Instance.ShowInterstitial(0);
            }
            SoundObj.SetActive(true);
            // Deactivates the whole parent, not just this logo object.
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    private void CallAd()
    {
    }

    void OnAnimEnd()
    {
       
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowBanner(7);
            ConsoliAds.Instance.ShowInterstitial(0);
        }
        OnAnimDone = true;
        SoundObj.SetActive(true);
        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
