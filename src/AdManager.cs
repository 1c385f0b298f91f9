/*
 * Keeps daily ad counters in PlayerPrefs: on start a new calendar day resets the shown-ads and
 * games-played counts, and each video ad shown adds one to the shown-ads count.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    [SerializeField] private string VideoPlacement = "video";

    void Start()
    {
        // "ShowAdsToday" and "GamePlayedToday" count one day; a new day starts both again at 0.
        int today = System.DateTime.Today.Year * 10000 + System.DateTime.Today.Month * 100 + System.DateTime.Today.Day;
        // On the first run AdsDay reads 0, so the counters are reset then as well.
        if (PlayerPrefs.GetInt("AdsDay") != today)
        {
            PlayerPrefs.SetInt("AdsDay", today);
            PlayerPrefs.SetInt("ShowAdsToday", 0);
            PlayerPrefs.SetInt("GamePlayedToday", 0);
        }
    }

    void ShowVideoAd()
    {
        Advertisement.Show(VideoPlacement);
        PlayerPrefs.SetInt("ShowAdsToday", PlayerPrefs.GetInt("ShowAdsToday") + 1);
    }
}
