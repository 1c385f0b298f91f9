/*
 * Drives the game through the static Game helpers: each test calls Launch, sometimes seeding saved
 * prefs as name/value pairs, then feeds Do script steps such as sends, waits, taps, hits and
 * enters, and asserts on scene objects, velocities, prefs and lines in Printed. Steps run in
 * order, so each wait lets timed behaviour finish before the next step or assertion. Some tests
 * launch more than once to start over with other saved levels.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Launch, play, taps, walls, death, revive and level end, as typed into the example.</summary>
public class PlayTests
{
    [Fact]
    public void LaunchBuildsTheSavedLevelWithItsThemeAndLabels()
    {
        Launch();
        Assert.NotNull(Find("Level 1(Clone)"));
        // The number label shows the one-based level and the count label shows it out of 250, so a
        // fresh launch reads "1" and "1/250".
        Assert.Equal(("1", "1/250"), (Text("LevelNumber"), Text("levelCount")));
        PlayerPrefs.SetInt("LastLevel", 4);
        // LastLevel is zero-based: the saved 4 is read on Restart and builds Level 5, labelled
        // "5".
        Do("send GameManager Restart", "wait 0.05");
        Assert.NotNull(Find("Level 5(Clone)"));
        Assert.Null(Find("Level 1(Clone)"));
        Assert.Equal("5", Text("LevelNumber"));
        // The camera background uses the same zero-based index, so level 5 takes Colors[4].
        Assert.Equal(Field<Color[]>(Find("Cam").GetComponent<CameraManager>(), "Colors")[4], Find("Main Camera").GetComponent<Camera>().backgroundColor);
    }

    [Fact]
    public void PlayCountsTheGameShowsThePlayMenuAndLaunchesBothBalls()
    {
        Launch(("GamePlayed", 3));
        Do("send GameManager GameStart", "wait 0.4");
        // GamePlayed seeded at 3 becomes 4 after one start, while the daily count starts from 1.
        Assert.Equal((4, 1), (Pref("GamePlayed"), Pref("GamePlayedToday")));
        Assert.Null(Find("MainMenu"));
        Assert.NotNull(Find("PlayMenu"));
        Assert.NotNull(Find("HelpMenu"));
        // The balls launch in opposite directions, blue to the left and red to the right.
        Assert.True(Body("BlueBall").velocity.x < 0 && Body("RedBall").velocity.x > 0);
        Assert.True(Find("BlueBall").transform.position.y > -2 && Find("RedBall").transform.position.y > -2);
    }

    [Fact]
    public void TapsJumpAfterTheFirstHalfSecondAndScoreCountsFloors()
    {
        Launch();
        Do("send GameManager GameStart", "wait 0.2", "tap");
        // A tap 0.2 seconds after start plays no tap sound, because taps are ignored for the first
        // half second.
        Assert.Equal(0, Count("[sound] tap"));
        // By now 0.6 seconds have passed, so this tap plays its sound and sends the ball upward.
        Do("wait 0.4", "tap");
        Assert.Equal(1, Count("[sound] tap"));
        Assert.True(Body("BlueBall").velocity.y > 7.5f);
        // Raising the blue ball 9.1 units above its start height of -2 gives a score of 3.
        Find("BlueBall").transform.position = new Vector3(0, -2 + 9.1f, 0);
        Do("wait 0.01");
        Assert.Equal(3, GameManager.Score);
        // A score of 400 maps to stage 6.
        GameManager.Score = 400;
        Do("wait 0.01");
        Assert.Equal(6, GameManager.Stage);
    }

    [Fact]
    public void WallHitsTurnTheBallWithEffectsAtMostEveryThirdOfASecond()
    {
        Launch();
        // Both hits come within a third of a second, so the blue ball ends up moving left but only
        // one wall sound is counted.
        Do("send GameManager GameStart", "wait 0.1", "hit LeftWall", "hit RightWall");
        Assert.True(Body("BlueBall").velocity.x < 0);
        Assert.Equal(1, Count("[sound] wall"));
        // This hit comes 0.3 seconds after the pair, outside the window, so it turns the ball
        // right and adds a second sound.
        Do("wait 0.3", "hit LeftWall");
        Assert.True(Body("BlueBall").velocity.x > 0);
        Assert.Equal(2, Count("[sound] wall"));
    }

    [Fact]
    public void BallsMeetingTurnBothWithOneSound()
    {
        Launch();
        // One contact reverses both balls, sending blue right and red left, and plays a single
        // contact sound.
        Do("send GameManager GameStart", "wait 0.1", "hit RedBall");
        Assert.True(Body("BlueBall").velocity.x > 0 && Body("RedBall").velocity.x < 0);
        Assert.Equal(1, Count("[sound] ball contact"));
    }

    [Fact]
    public void TheLevelsNamedInMyPlayerChangeColoursOnContacts()
    {
        // Levels 8, 10 and 33 each apply index 1 of a different colour set to a different target:
        // the camera background, the wall material and the blue ball's sprite.
        Launch(("LastLevel", 8));
        var blue = Find("BlueBall").GetComponent<MyPlayer>();
        Do("send GameManager GameStart", "wait 0.1", "hit RightWall");
        Assert.Equal(Field<Color[]>(blue, "ColorSet3")[1], Find("Main Camera").GetComponent<Camera>().backgroundColor);
        Launch(("LastLevel", 10));
        Do("send GameManager GameStart", "wait 0.1", "hit RightWall");
        Assert.Equal(Field<Color[]>(blue, "ColorSet2")[1], Field<Material>(Find("MapGenerator").GetComponent<MapGenerator>(), "WallMaterial").color);
        Launch(("LastLevel", 33));
        Do("send GameManager GameStart", "wait 0.1", "hit RedBall");
        Assert.Equal(Field<Color[]>(blue, "ColorSet1")[1], Find("BlueBall").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AnObstacleKillsBothBallsSavesTheScoreAndReloads()
    {
        // The seeded best of 5 is kept because this run ends with a score of 0.
        Launch(("BestScore", 5));
        var canvas = Find("Canvas");
        Do("send GameManager GameStart", "wait 0.1", "hit Obstacle");
        Assert.False(Find("BlueBall").GetComponent<SpriteRenderer>().enabled || Find("RedBall").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(2, Count("[sound] explode"));
        Assert.NotNull(Find("Explosion(Clone)"));
        // A camera x offset away from zero shows the shake.
        Assert.NotEqual(0f, Find("Main Camera").transform.localPosition.x);
        Assert.NotNull(Find("GameOverMenu"));
        Assert.Equal((0, 5), (Pref("LastScore"), Pref("BestScore")));
        Do("wait 1.4");
        // The canvas still exists 1.5 seconds after death; 0.3 seconds later it is gone and the
        // main menu is back.
        Assert.True(canvas);
        Do("wait 0.3");
        Assert.False(canvas);
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void DeadZoneKillsAndALevelDeadLineFiresOnce()
    {
        Launch();
        Do("send GameManager GameStart", "wait 0.1", "enter DeadLine");
        Assert.NotNull(Find("GameOverMenu"));
        // Entering DeadLine disables its own collider, so it fires once, while DeadZone stays
        // active.
        Assert.False(Find("DeadLine").GetComponent<Collider2D>().enabled);
        Assert.True(Find("DeadZone").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void ReviveBringsTheBallsBackWhereTheyDiedAndPlayGoesOn()
    {
        Launch();
        var canvas = Find("Canvas");
        // The half-second wait after the hit lets the dead balls settle before their position is
        // recorded.
        Do("send GameManager GameStart", "wait 0.6", "hit Obstacle", "wait 0.5");
        var died = Find("BlueBall").transform.position;
        Do("send GameManager Revive");
        Assert.Null(Find("GameOverMenu"));
        Assert.True(Find("BlueBall").GetComponent<SpriteRenderer>().enabled && Find("RedBall").GetComponent<SpriteRenderer>().enabled);
        // Revival sends the blue ball upward from within half a unit of where it died.
        Assert.True(Body("BlueBall").velocity.y > 0 && Find("BlueBall").transform.position.y - died.y < 0.5f);
        Do("enter Obstacle");
        // After revival, entering an obstacle leaves no tagged obstacle in the scene.
        Assert.Null(GameObject.FindWithTag("Obstacle"));
        Do("wait 2", "tap");
        // Two seconds later the canvas still exists, so no reload has started and taps still play
        // their sound.
        Assert.True(canvas);
        Assert.Equal(1, Count("[sound] tap"));
    }

    [Fact]
    public void TheEndLineWinsAdvancesTheLevelAndPostsIt()
    {
        Launch();
        Do("send GameManager GameStart", "wait 0.1", "enter END");
        Assert.True(Body("BlueBall").velocity.y > 20 && Body("RedBall").velocity.y > 20);
        // Reaching END throws both balls upward faster than 20 and moves the camera root to y 73.
        Assert.Equal(73f, Find("Cam").transform.position.y);
        // Finishing level 1 saves both zero-based level prefs as 1, and the leaderboard gets the
        // one-based count of levels reached.
        Assert.Equal((1, 1), (Pref("LastLevel"), Pref("LevelNumber")));
        Assert.Contains("[leaderboard] " + GPGSIds.leaderboard_highest_level_reached + " 1", Printed);
        Assert.Contains("[analytics] LevelNumber Level=1", Printed);
        Do("wait 0.7");
        // After 0.7 seconds the blue ball is back at (-0.5, -2, 0).
        Assert.Equal(new Vector3(-0.5f, -2, 0), Find("BlueBall").transform.position);
        Assert.NotNull(Find("ChallengeOverMenu"));
        Do("send GameManager NextLevel", "wait 0.05");
        Assert.NotNull(Find("Level 2(Clone)"));
    }

    [Fact]
    public void TheLastLevelStaysAtTheCapAndShowsTheLastPanel()
    {
        // Index 249 is the last of the 250 levels, so both prefs stay at 249, the leaderboard gets
        // 250 and the last panel is shown.
        Launch(("LastLevel", 249), ("LevelNumber", 249));
        Do("send GameManager GameStart", "wait 0.1", "enter END", "wait 0.7");
        Assert.Equal((249, 249), (Pref("LastLevel"), Pref("LevelNumber")));
        Assert.Contains("[leaderboard] " + GPGSIds.leaderboard_highest_level_reached + " 250", Printed);
        Assert.NotNull(Find("ChallengeOverMenuLast"));
    }
}
