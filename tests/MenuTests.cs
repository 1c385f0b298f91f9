/*
 * Drives the menus, pause, messages, ads, social posting and the VIP purchase through typed
 * commands, then checks prefs, printed markers and which named objects exist. Every test starts
 * with Launch, which resets the prefs, so the values each test passes set the case it covers.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Game;

/// <summary>Level select, pause, messages, ads, social and the VIP purchase.</summary>
public class MenuTests
{
    /// <summary>
    /// Reads the level list's scroll offset, which is all the scrolling asserts look at.
    /// </summary>
    static float ListY() => Find("LevelList").GetComponent<RectTransform>().anchoredPosition.y;

    [Fact]
    public void LevelSelectOpensAtTheRowScrollsWithinBoundsAndCloses()
    {
        // With LastLevel 50 the list opens at y 900.
        Launch(("LastLevel", 50));
        Do("send Canvas ShowSettingMenu", "wait 2");
        // The last argument is a count of decimal places, so each check allows rounding to one
        // decimal.
        Assert.Equal(900f, ListY(), 1);
        // Very large swipes either way must stop at 5595 and 100, so the scroll is clamped at both
        // ends.
        Do("swipe 10000", "wait 2");
        Assert.Equal(5595f, ListY(), 1);
        Do("swipe -10000", "wait 2");
        Assert.Equal(100f, ListY(), 1);
        Do("esc");
        Assert.Null(Find("SettingMenu"));
    }

    [Fact]
    public void ChallengeStartSavesRebuildsRecoloursAndRelabels()
    {
        Launch();
        // The level index 11 is saved as LastLevel and builds the object named Level 12, so labels
        // show the index plus one.
        Do("send Canvas ShowSettingMenu", "send GameManager ChallengeStart 11", "wait 0.05");
        Assert.Equal(11, Pref("LastLevel"));
        Assert.NotNull(Find("Level 12(Clone)"));
        Assert.Null(Find("Level 1(Clone)"));
        Assert.Equal("12", Text("LevelNumber"));
        Assert.Equal("12", Field<UnityEngine.UI.Text>(Find("Canvas").GetComponent<MenuManager>(), "PlayLevelText").text);
        Assert.Equal(Field<Color[]>(Find("Cam").GetComponent<CameraManager>(), "Colors")[4], Find("Main Camera").GetComponent<Camera>().backgroundColor);
        Assert.Equal(Color.black, Field<UnityEngine.UI.Text>(Find("MapGenerator").GetComponent<MapGenerator>(), "NextText").color);
        Assert.Null(Find("SettingMenu"));
    }

    [Fact]
    public void EscapeTogglesPauseInPlayButNotOnceFinishedAndFocusPauses()
    {
        Launch();
        // Escape during play pauses by setting timeScale to 0 and opens PauseMenu, and a second
        // escape undoes both.
        Do("send GameManager GameStart", "wait 0.1", "esc");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PauseMenu"));
        Do("esc");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PauseMenu"));
        // Losing focus must pause and return to the menu state, as InMenu shows.
        Do("focus");
        Assert.True(Time.timeScale == 0 && GameManager.InMenu);
        // After Resume and a hit on an obstacle, play is over, so escape no longer pauses and
        // timeScale stays 1.
        Do("send GameManager Resume", "hit Obstacle", "esc");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeInTheMainMenuOpensAndClosesTheExitPanelAndExitQuits()
    {
        Launch();
        Do("esc");
        Assert.NotNull(Find("ExitMenu"));
        Do("esc");
        Assert.Null(Find("ExitMenu"));
        bool quit = false;
        // The handler is attached before ExitGame so that the quitting event can be seen.
        Application.quitting += () => quit = true;
        Do("send Canvas ExitGame");
        Assert.True(quit);
    }

    [Fact]
    public void MessagesOpenPromptsLinksAndVideos()
    {
        // With VideoShow 1, the first message 1 only clears that pref and opens no video message.
        // The second opens it.
        Launch(("VideoShow", 1));
        Do("send Canvas MessageControl 1");
        Assert.Null(Find("VideoMessage"));
        Assert.Equal(0, Pref("VideoShow"));
        Do("send Canvas MessageControl 1");
        Assert.NotNull(Find("VideoMessage"));
        // Message 2 must print the rate link, record RateOpen and close the message menu.
        Do("send Canvas MessageControl 2", "wait 0.2");
        Assert.Contains("[url] market://details?id=com.example.game", Printed);
        Assert.Equal(1, Pref("RateOpen"));
        Assert.Null(Find("MessageMenu"));
        Do("send Canvas MessageControl 3", "send Canvas MessageControl 5");
        Assert.Contains("[url] market://search?q=pub:Example", Printed);
        Assert.Equal(1, Pref("ShowAdsToday"));
    }

    [Fact]
    public void TheRatePromptAndSharePanelOpenAtTheirPlayCountsWhileNotRated()
    {
        // Ten plays open the rate prompt unless RateOpen is already set. Thirty-four plays open
        // the share panel instead.
        Launch(("GamePlayed", 10));
        Assert.NotNull(Find("RateMessage"));
        Launch(("GamePlayed", 10), ("RateOpen", 1));
        Assert.Null(Find("RateMessage"));
        Launch(("GamePlayed", 34));
        Assert.NotNull(Find("ShareMenu"));
        // Escape closes the share panel without falling through to the exit panel.
        Do("esc");
        Assert.Null(Find("ShareMenu"));
        Assert.Null(Find("ExitMenu"));
    }

    /// <summary>
    /// Plays one game that ends on an obstacle, waits a second, and reports whether the video ad
    /// marker was printed.
    /// </summary>
    static bool VideoAfterGameOver(params (string, int)[] prefs)
    {
        Launch(prefs);
        Do("send GameManager GameStart", "wait 0.1", "hit Obstacle", "wait 1");
        return Printed.Contains("[ad] video shown");
    }

    [Fact]
    public void TheVideoFollowsTheAdRule()
    {
        // Cases: 10 plays with 2 today gives a video, and it sets ShowAdsToday and VideoShow to 1.
        // With 1 play today there is none. LastLevel 50 blocks it at 10 plays but not at 12.
        // ShowAdsToday 15 blocks it.
        Assert.True(VideoAfterGameOver(("GamePlayed", 10), ("GamePlayedToday", 2)));
        Assert.Equal((1, 1), (Pref("ShowAdsToday"), Pref("VideoShow")));
        Assert.False(VideoAfterGameOver(("GamePlayed", 10), ("GamePlayedToday", 1)));
        Assert.False(VideoAfterGameOver(("GamePlayed", 10), ("GamePlayedToday", 2), ("LastLevel", 50)));
        Assert.True(VideoAfterGameOver(("GamePlayed", 12), ("GamePlayedToday", 2), ("LastLevel", 50)));
        Assert.False(VideoAfterGameOver(("GamePlayed", 10), ("GamePlayedToday", 2), ("ShowAdsToday", 15)));
    }

    [Fact]
    public void ANewDayStartsTheDailyCountsAgain()
    {
        // An old AdsDay must zero both daily counts and store today as year*10000 + month*100 +
        // day.
        Launch(("AdsDay", 20000101), ("ShowAdsToday", 9), ("GamePlayedToday", 9));
        Assert.Equal((0, 0, Today), (Pref("ShowAdsToday"), Pref("GamePlayedToday"), Pref("AdsDay")));
    }

    [Fact]
    public void TheLevelIsPostedWithTheAchievementsItReachedAndTheUisOpen()
    {
        // Finishing from LastLevel 24 posts 25, which reaches the level 10 and 25 achievements.
        // With GamePlayed 99, the 100-play achievement appears, so this game counts as the
        // hundredth, while the level 50 and 500-play ids never appear.
        Launch(("LastLevel", 24), ("LevelNumber", 24), ("GamePlayed", 99));
        Do("send GameManager GameStart", "wait 0.1", "enter END");
        Assert.Contains("[leaderboard] " + GPGSIds.leaderboard_highest_level_reached + " 25", Printed);
        foreach (var id in new[] { GPGSIds.achievement_level_10, GPGSIds.achievement_level_25, GPGSIds.achievement_play_25, GPGSIds.achievement_play_100 })
            Assert.Contains("[achievement] " + id + " 100", Printed);
        foreach (var id in new[] { GPGSIds.achievement_level_50, GPGSIds.achievement_play_500 })
            Assert.DoesNotContain(id, Printed);
        Do("send Canvas MessageControl 6", "send Canvas MessageControl 7");
        Assert.Contains("[leaderboard] shown", Printed);
        Assert.Contains("[achievement] shown", Printed);
    }

    [Fact]
    public void OnlyAPaidPurchaseMakesAVipMember()
    {
        Launch();
        // By default the store answers unpaid, which must leave vipMember at 0. AnswerNextPaid
        // makes only the following purchase paid.
        Do("send GameManager BuyProduct");
        Assert.Contains("[store] vip_member unpaid", Printed);
        Assert.Equal(0, Pref("vipMember"));
        Store.AnswerNextPaid();
        Do("send GameManager BuyProduct", "wait 2");
        Assert.Equal(1, Pref("vipMember"));
        Assert.False(Find("VipButton").GetComponent<UnityEngine.UI.Button>().interactable);
        // A saved vipMember of 1 must disable the VIP button from launch as well.
        Launch(("vipMember", 1));
        Assert.False(Find("VipButton").GetComponent<UnityEngine.UI.Button>().interactable);
    }
}
