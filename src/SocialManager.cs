/*
 * Signs in to Play Games on start, then reports a level to the highest-level leaderboard along
 * with level and play-count achievements, and opens the leaderboard and achievement screens. Each
 * callback ignores the success flag it gets.
 */
using UnityEngine;
using GooglePlayGames;

public class SocialManager : MonoBehaviour {

    void Start()
    {
        PlayGamesPlatform.Instance.Authenticate((bool success) => { });
    }

    /// <summary>
    /// Posts the level and unlocks every level achievement it reached and every play achievement
    /// that the saved play count reached.
    /// </summary>
    void PostLeaderboardScore(int level)
    {
        PlayGamesPlatform.Instance.ReportScore(level, GPGSIds.leaderboard_highest_level_reached, (bool success) => { });

        // The thresholds are checked one by one, so level 30 unlocks the level 10 and level 25
        // achievements, and reached ones are reported again on every post.
        Unlock(level >= 10, GPGSIds.achievement_level_10);
        Unlock(level >= 25, GPGSIds.achievement_level_25);
        Unlock(level >= 50, GPGSIds.achievement_level_50);
        Unlock(level >= 75, GPGSIds.achievement_level_75);
        Unlock(level >= 100, GPGSIds.achievement_level_100);

        // Reads the total play count under "GamePlayed", not the daily "GamePlayedToday"; a
        // missing key reads as 0 and unlocks nothing.
        int played = PlayerPrefs.GetInt("GamePlayed");
        Unlock(played >= 25, GPGSIds.achievement_play_25);
        Unlock(played >= 100, GPGSIds.achievement_play_100);
        Unlock(played >= 500, GPGSIds.achievement_play_500);
    }

    void Unlock(bool reached, string id)
    {
        if (reached)
        {
            // Progress 100.0 reports the achievement as fully reached.
            PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) => { });
        }
    }

    void ShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    void ShowAchievement()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }
}
