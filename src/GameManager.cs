/*
 * Drives a round and links the menu, both players, the map and helper objects found by name or tag
 * through SendMessage. Start resets the public statics, which outlive scene reloads, and builds
 * the level saved under "LastLevel". GameStart counts plays and starts the menu and players.
 * ChallengeEnd advances the saved level, posts progress and signals the camera and analytics.
 * GameOver schedules a scene reload that Revive can cancel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    [SerializeField] private MyPlayer Player;
    [SerializeField] private MyPlayer Player2;
    [SerializeField] private MenuManager MenuManager;
    [SerializeField] private MapGenerator Map;

    public static int Score;
    public static int Stage;
    public static bool Enable;
    public static bool InMenu;
    public static int ReviveNumber = 10;
    public static float EndPos;
    public static bool GameInProcess;
    public static bool GameFinished;

    bool PlayBtnDisable;

    private GameObject AdManager;
    private GameObject _Social;

    // Use this for initialization
    void Awake()
    {
        AdManager = GameObject.Find("AdManager");
    }

    void Start ()
    {
        Score = 0;
        Stage = 0;
        Enable = false;
        InMenu = false;
        ReviveNumber = 10;
        EndPos = 0;
        GameInProcess = false;
        GameFinished = false;

        Map.GenerateChallenge(PlayerPrefs.GetInt("LastLevel"));

        _Social = GameObject.Find("Social");
    }

    // Update is called once per frame
    void Update ()
    {

        // Stage rises by one every 50 points and stops at 6: a score of 120 gives 2, and a score
        // of 400 gives 8, which is capped to 6.
        Stage = Score / 50;
        if (Stage > 6)
        {
            Stage = 6;
        }



	}

    public void GameStart()
    {
        // Both play counters and GameInProcess change before the PlayBtnDisable check, so they
        // update even when the start is blocked.
        PlayerPrefs.SetInt("GamePlayed", PlayerPrefs.GetInt("GamePlayed") + 1);
        PlayerPrefs.SetInt("GamePlayedToday", PlayerPrefs.GetInt("GamePlayedToday") + 1);

        GameInProcess = true;
        
        if (PlayBtnDisable)
            return;
            MenuManager.GameStart();
            Player.GameStart();
            Player2.GameStart();
        
    }

    public void ChallengeStart(int LevelNumber)
    {
        // The level is saved first because MapGenerator.ReselectLevel picks its colour set from
        // "LastLevel", not from its argument.
        PlayerPrefs.SetInt("LastLevel", LevelNumber);
        Map.ReselectLevel(LevelNumber);
        MenuManager.ReselectLevel();
    }

    public void ChallengeEnd()
    {
        MenuManager.ChallengeOver();

        GameFinished = true;

        // Levels run 0 to 249. After level 10 the saved level becomes 11; at 249 it stays, and the
        // leaderboard gets the best level plus one.
        if (PlayerPrefs.GetInt("LastLevel") + 1 < 250)
        {

            PlayerPrefs.SetInt("LastLevel", PlayerPrefs.GetInt("LastLevel") + 1);

            // "LevelNumber" keeps the highest level reached, so finishing an older level leaves it
            // unchanged.
            if(PlayerPrefs.GetInt("LastLevel") >= PlayerPrefs.GetInt("LevelNumber"))
            {
                PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LastLevel"));
            }

            GameObject.Find("Social").SendMessage("PostLeaderboardScore", PlayerPrefs.GetInt("LevelNumber"));
        }
        else
        {
            GameObject.Find("Social").SendMessage("PostLeaderboardScore", PlayerPrefs.GetInt("LevelNumber") + 1);
        }


        Enable = false;
        GameObject.FindWithTag("Cam").SendMessage("Win");
        GameObject.Find("MyAnalytics").SendMessage("SendLevelNumber", PlayerPrefs.GetInt("LevelNumber"));
    }

    public void NextLevel()
    {
        Restart();
    }

    public void Pause()
    {
        MenuManager.Pause();
    }

    public void Resume()
    {
        MenuManager.Resume();
    }

    public void Restart()
    {
        // Time scale is global and lasts across scene loads, so it goes back to 1 before build
        // index 1 is reloaded.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void GameOver()
    {

        MenuManager.GameOver();

        GameFinished = true;

        // The reload runs 1.6 seconds later unless Revive cancels it first.
        Invoke("Restart", 1.6f);
    }

    public void Revive()
    {
        // Play goes on, so the reload that GameOver scheduled is called off.
        CancelInvoke("Restart");
        GameFinished = false;
        MenuManager.Revive();
        Player.Revive();
        Player2.Revive();
    }

    void RestartLevels1()
    {
        
    }

    void RestartLevels2()
    {
        
    }

    void ShowVideoAd()
    {
        AdManager.SendMessage("ShowVideoAd");
    }

    void SocialState(int type)
    {
        // Type 1 opens the leaderboard and type 2 the achievements; any other value does nothing.
        if (type == 1)
        {
            _Social.SendMessage("ShowLeaderboard");
        }

        if (type == 2)
        {
            _Social.SendMessage("ShowAchievement");
        }
    }

    public void BuyProduct()
    {
        GameObject.Find("IAPPanel").GetComponent<Purchaser>().OnBuyProduct();
    }

}
