/*
 * Switches the game's UI panels on and off with SetActive and keeps their labels in step with
 * progress saved in PlayerPrefs. Update routes Escape and touch input by state: level select
 * scrolling while LevelSelectStage is set, pause and resume while GameManager.GameInProcess is
 * true, and the share or exit panels otherwise. Pause state lives in Time.timeScale and
 * GameManager.InMenu, which the ball input also checks. Game-over and level-end calls start a
 * delayed check that may raise a video ad prompt, and MessageControl dispatches every
 * message-panel button by an int code.
 */
using UnityEngine;
using System.Collections;

using ArabicSupport;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuManager : MonoBehaviour {

	//Play Game objects
	[SerializeField]
	private GameObject MainMenu;
	[SerializeField]
	private GameObject SettingMenu;
	[SerializeField]
	private GameObject GameOverMenu;
	[SerializeField]
	private GameObject PlayMenu;
	[SerializeField]
	private GameObject PauseMenu;
	[SerializeField]
	private GameObject HelpMenu;
	[SerializeField]
	private GameObject HelpMenu2;
	[SerializeField]
	private GameObject ChallengeMenu;
	[SerializeField]
	private GameObject ChallengeOverMenu;
	[SerializeField]
	private GameObject ChallengeOverMenuLast;
	[SerializeField]
	private Text PlayLevelText;
	[SerializeField]
	private Text LevelNumber;
	[SerializeField]
	private Text levelCount;

	[SerializeField]
	private Image Title;
	[SerializeField]
	private GameObject ScorePanel;
	
	[SerializeField]
	private GameObject BatchMenu;
	
	[SerializeField]
	private GameObject[] MessageMenu;
	[SerializeField]
	private GameObject ExitMenu;
	[SerializeField]
	private GameObject ShareMenu;
	[SerializeField]
	private string RateUsLink;
	[SerializeField]
	private string OtherGamesLink;
	
	[SerializeField]
    private RectTransform LevelSelectMenuRect;
	[SerializeField]
    private Text HelpText1;
	[SerializeField]
    private Text HelpText2;
	
	[SerializeField]
	private Button VipButton;

	private Animator MainMenuAnimator;
		
	private bool LevelSelectStage = false;

    private float LevelSelectMenuDirection = 0;
    private float LevelSelectMenuPos;
	
	private Animator MessageMenuAnimator;
	
	private bool isExitPanel;
	private bool SharePanelOpen;
	
	/// <summary>
	/// Being static, this stays true across later scene loads in the same run, so only the first
	/// Start shows the title and every later Start hides it and shows the score panel instead.
	/// </summary>
	static bool OpenGame = false;
		
	void Start () {
		
		checkVIP();
		// checkVIP runs every 2 seconds but only ever disables the button, so once vipMember reads
		// 1 the button stays off for the life of this object.
		InvokeRepeating("checkVIP", 2f, 2f);
		
		MainMenuAnimator = MainMenu.GetComponent<Animator>();
		// Only element 0 carries the animator, but MessageControl and RunMessageMenuOut index
		// elements 0 to 2, so the array needs at least three entries.
		MessageMenuAnimator = MessageMenu[0].GetComponent<Animator>();
				
		// The label shows one more than the stored value: stored 4 displays "5", and a missing key
		// reads 0 and displays "1".
		int currentLevelNumber = PlayerPrefs.GetInt("LastLevel") + 1;
		
		LevelNumber.text = "" + currentLevelNumber;
		PlayLevelText.text = "" + currentLevelNumber;
		
		// This counter is read from a separate "LevelNumber" key, not from LastLevel; a stored 9
		// shows "10/250".
		levelCount.text = "" + (PlayerPrefs.GetInt("LevelNumber") + 1) + "/250";
		
		if(OpenGame)
		{
			Title.enabled = false;
			ScorePanel.SetActive(true);
		}
		
		OpenGame = true;
		
		// The rate prompt appears at 10, 50 and 200 games played until MessageControl(2) sets
		// RateOpen to 1. At 200, both this prompt and the share menu below open.
		if(PlayerPrefs.GetInt("GamePlayed") == 10 || PlayerPrefs.GetInt("GamePlayed") == 50 || PlayerPrefs.GetInt("GamePlayed") == 200)
		{
			if(PlayerPrefs.GetInt("RateOpen") == 0)
			{
				MessageControl(0);
			}
		}
		
		if(PlayerPrefs.GetInt("GamePlayed") == 34 || PlayerPrefs.GetInt("GamePlayed") == 200)
		{
			if(PlayerPrefs.GetInt("RateOpen") == 0)
			{
				ShowShareMenu();
			}
		}
	}
	
	
	void checkVIP()
	{
		if (PlayerPrefs.GetInt("vipMember") == 1)
		{
			VipButton.interactable = false;
		}
	}
	
	void Update () {
		if (LevelSelectStage)//level selection
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                // The touch delta is scaled by the frame time over the touch's own delta time,
                // then by 3. With equal times, a 10-unit drag adds 30 to the target; zero movement
                // leaves the target unchanged.
                LevelSelectMenuDirection = touch.deltaPosition.y * 3f * (Time.deltaTime / touch.deltaTime);

                if (LevelSelectMenuDirection < 0 || LevelSelectMenuDirection > 0)
                    LevelSelectMenuPos += LevelSelectMenuDirection;
            }

            // The target is clamped to 100..5595. The Lerp below then moves the panel a fraction
            // of 10 × deltaTime of the remaining gap each frame, easing it in rather than
            // snapping.
            if (LevelSelectMenuPos < 100)
                LevelSelectMenuPos = 100;
            if (LevelSelectMenuPos > 5595)
                LevelSelectMenuPos = 5595;

            LevelSelectMenuRect.anchoredPosition = new Vector2(LevelSelectMenuRect.anchoredPosition.x, Mathf.Lerp(LevelSelectMenuRect.anchoredPosition.y, LevelSelectMenuPos, Time.deltaTime * 10f));

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				HideSettingMenu();
			}
        }
		else if (GameManager.GameInProcess)//in play
		{
			// Time.timeScale 0 serves as the paused marker, so Escape toggles between Pause and
			// Resume. Escape is ignored once GameManager.GameFinished is set.
			if(Input.GetKeyDown(KeyCode.Escape) && !GameManager.GameFinished)
			{
				if(Time.timeScale == 0)
				{
					Resume();
				}
				else
				{
					Pause();
				}
			}
		}
		else//in Main menu
		{
			// Escape closes the share panel first. Only when the share panel is closed does it
			// toggle the exit panel.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(SharePanelOpen)
				{
					HideShareMenu();
				}
				else
				{
					if(isExitPanel)
					{
						HideExitPanel();
					}
					else
					{
						ShowExitPanel();
					}
				}
			}
		}
	}
	
	void BatchMessage()
	{
		BatchMenu.SetActive(true);
		// The batch panel stays visible for 3 seconds before HideBatchMessage turns it off.
		Invoke("HideBatchMessage", 3f);
	}
	
	void HideBatchMessage()
	{
		BatchMenu.SetActive(false);
	}
	
	public void ReselectLevel()
	{
		// Refreshes both level labels from LastLevel, then closes level select and the final-level
		// panel.
		int currentLevelNumber = PlayerPrefs.GetInt("LastLevel") + 1;
		
		LevelNumber.text = "" + currentLevelNumber;
		PlayLevelText.text = "" + currentLevelNumber;
		
		HideSettingMenu();
		ChallengeOverMenuLast.SetActive(false);
	}
	

//--------Level Select---------//	
	
	public void ShowSettingMenu()
	{
		SettingMenu.SetActive(true);
        // Integer division groups 5 levels per 120-unit row, offset by -300. LastLevel 12 gives 2
        // × 120 - 300 = -60, which Update then clamps to 100; LastLevel 50 gives 900.
        LevelSelectMenuPos = (PlayerPrefs.GetInt("LastLevel") / 5)*120-300;
		LevelSelectStage = true;
	}
	
	public void HideSettingMenu()
	{
		SettingMenu.SetActive(false);
        LevelSelectStage = false;
	}
	
	
//----------Play Game work----------//
	
	public void GameStart()
	{
		MainMenuAnimator.Play("Start", -1);
		
		if(MessageMenu[0].activeInHierarchy)
		{
			MessageMenuOut();
		}
		
		// The 0.3-second wait lets the "Start" animation play before the main menu is swapped for
		// the play menu.
		StartCoroutine(RunGameStart());
	}
	
	IEnumerator RunGameStart()
	{
		yield return new WaitForSeconds(0.3f);
		MainMenu.SetActive(false);
		PlayMenu.SetActive(true);
		
		// The two-step tutorial runs only on the first level and only during the first 5 games.
		if(PlayerPrefs.GetInt("LastLevel") == 0 && PlayerPrefs.GetInt("GamePlayed") < 5)
		{
			HelpMenu.SetActive(true);
			
			// Lerp only approaches its target, so the fade-in stops at alpha 0.9 and the fade-out
			// at 0.1 rather than waiting for exactly 1 or 0. Each step runs once per frame.
			while(HelpText1.color.a < 0.9f)
			{
				HelpText1.color = Color.Lerp(HelpText1.color, new Color(1, 1, 1, 1), Time.deltaTime*2f);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(3f);
			while(HelpText1.color.a > 0.1f)
			{
				HelpText1.color = Color.Lerp(HelpText1.color, new Color(1, 1, 1, 0), Time.deltaTime*4f);
				yield return new WaitForEndOfFrame();
			}
			HelpMenu.SetActive(false);
			
			yield return new WaitForSeconds(1f);
			HelpMenu2.SetActive(true);
			
			while(HelpText2.color.a < 0.9f)
			{
				HelpText2.color = Color.Lerp(HelpText2.color, new Color(1, 1, 1, 1), Time.deltaTime*2f);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(2.9f);
			
			while(HelpText2.color.a > 0.1f)
			{
				HelpText2.color = Color.Lerp(HelpText2.color, new Color(1, 1, 1, 0), Time.deltaTime*4f);
				yield return new WaitForEndOfFrame();
			}
			HelpMenu2.SetActive(false);
		}
	}
	
	
	public void Revive()
	{
		GameOverMenu.SetActive(false);
	}

	void ChallengeBtn()
	{
		MainMenu.SetActive(false);
		ChallengeMenu.SetActive(true);
	}
	
	void ChallengeStart()
	{
		ChallengeMenu.SetActive(false);
		PlayMenu.SetActive(true);
	}
	
	public void ChallengeOver()
	{
		// The ad check waits 0.9 seconds inside its coroutine, so any prompt appears after the
		// over panel, which this method schedules at 0.65 seconds.
		ShowAdvertisment(); //ad
		
		PlayMenu.SetActive(false);
		
		// Level 250 is the last, matching the "/250" total in the level counter, so it gets the
		// final over panel.
		if(PlayerPrefs.GetInt("LastLevel") + 1 == 250)
		{
			Invoke("RunChallengeOverLast", 0.65f);
		}
		else
		{
			
			Invoke("RunChallengeOver", 0.65f);
		}
	}
	
	void RunChallengeOver()
	{
		ChallengeOverMenu.SetActive(true);
	}
	
	void RunChallengeOverLast()
	{
		ChallengeOverMenuLast.SetActive(true);
	}
	
	void NextLevel()
	{
		ChallengeOverMenu.SetActive(false);
	}
	
	void ChallengeBackToMain()
	{
		MainMenu.SetActive(true);
		ChallengeMenu.SetActive(false);
	}
	
	public void Pause()
	{
		// A timeScale of 0 also freezes physics and the scaled-time waits used by Invoke and
		// WaitForSeconds. InMenu keeps taps from moving the balls while paused.
		Time.timeScale = 0f;
		GameManager.InMenu = true;
		PauseMenu.SetActive(true);
	}
	
	public void Resume()
	{
		Time.timeScale = 1f;
		PauseMenu.SetActive(false);
		GameManager.InMenu = false;
	}
	
	
	
	public void GameOver()
	{
		ShowAdvertisment(); //ad
		
		GameOverMenu.SetActive(true);
		SaveGameData();
	}
	
	void SaveGameData()
	{
		// The last score is always overwritten; BestScore is only ever raised.
		PlayerPrefs.SetInt("LastScore", GameManager.Score);
		if(GameManager.Score > PlayerPrefs.GetInt("BestScore"))
		{
			PlayerPrefs.SetInt("BestScore", GameManager.Score);
		}
	}
	
	
	/**********************************/
	
	public void MessageControl(int type)
	{
		// Each type code runs one branch: 0 shows the rate message, 1 shows the video prompt, 2
		// opens the rate link and records RateOpen, 3 opens the other-games link, 4 and 5 request
		// a video ad, 6 and 7 send SocialState 1 and 2, and 8 opens the rate link without
		// recording it.
		if(type == 0)
		{
			MessageMenu[0].SetActive(true);
			MessageMenu[1].SetActive(true);
			
			MessageMenuAnimator.Play("Come", -1);
		}
		
		if(type == 1)
		{
			// Type 4 sets VideoShow to 1, so the next type 1 call only clears the flag instead of
			// showing the prompt. The prompt is therefore skipped once after each video ad.
			if(PlayerPrefs.GetInt("VideoShow") == 1)
			{
				PlayerPrefs.SetInt("VideoShow", 0);
			}
			else
			{
				MessageMenu[0].SetActive(true);
				MessageMenu[2].SetActive(true);
				MessageMenuAnimator.Play("Come", -1);
			}
		}
		
		if(type == 2)
		{
			Application.OpenURL(RateUsLink);
			PlayerPrefs.SetInt("RateOpen", 1);
			MessageMenuOut();
		}
		//other games
		if(type == 3)
		{
			Application.OpenURL(OtherGamesLink);
			MessageMenuOut();
		}
		//video
		if(type == 4)
		{
			GameObject.Find("GameManager").SendMessage("ShowVideoAd");
			PlayerPrefs.SetInt("VideoShow", 1);
		}
		if(type == 5)
		{
			GameObject.Find("GameManager").SendMessage("ShowVideoAd");
		}
		
		if(type == 6)
		{
			GameObject.Find("GameManager").SendMessage("SocialState", 1);
		}
		
		if(type == 7)
		{
			GameObject.Find("GameManager").SendMessage("SocialState", 2);
		}
		
		if(type == 8)
		{
			Application.OpenURL(RateUsLink);
		}
	}
	
	void MessageMenuOut()
	{
		// The "Go" animation gets 0.15 seconds before all three message objects are hidden.
		MessageMenuAnimator.Play("Go", -1);
		Invoke("RunMessageMenuOut", 0.15f);
	}
	
	void RunMessageMenuOut()
	{
		MessageMenu[0].SetActive(false);
		MessageMenu[1].SetActive(false);
		MessageMenu[2].SetActive(false);
	}
	
	/**********************************/
	
	void ShowExitPanel()
	{
		isExitPanel = true;
		ExitMenu.SetActive(true);
	}
	
	public void HideExitPanel()
	{
		isExitPanel = false;
		ExitMenu.SetActive(false);
	}
	
	public void ExitGame()
	{
		Application.Quit();
	}
	
	/******************************/
	
	void ShowShareMenu()
	{
		SharePanelOpen = true;
		ShareMenu.SetActive(true);
	}
	
	public void HideShareMenu()
	{
		SharePanelOpen = false;
		ShareMenu.SetActive(false);
	}

	void OnApplicationFocus(bool hasFocus)
	{
		// During play, the game pauses when the application regains focus.
		if(hasFocus && GameManager.GameInProcess)
		{
			Pause();
		}
	}

	void ShowAdvertisment()
	{
		StartCoroutine(ShowAdvertismentWithDelay());
	}
	
	IEnumerator ShowAdvertismentWithDelay()
	{
		yield return new WaitForSeconds(0.9f);
		// A prompt needs fewer than 15 ads today and more than 2 games today. It then fires every
		// 11th game below level 50 and every 13th from level 50 on. For example, with GamePlayed
		// 22, GamePlayedToday 3 and LastLevel 10, 22 % 11 is 0, so type 4 runs.
		if(PlayerPrefs.GetInt("ShowAdsToday") < 15)
		{
			if(PlayerPrefs.GetInt("LastLevel") < 50)
			{
				if(PlayerPrefs.GetInt("GamePlayedToday") > 2 && PlayerPrefs.GetInt("GamePlayed") % 11 == 0)
				{
					MessageControl(4);
				}
			}
			else
			{
				if(PlayerPrefs.GetInt("GamePlayedToday") > 2 && PlayerPrefs.GetInt("GamePlayed") % 13 == 0)
				{
					MessageControl(4);
				}
			}
		}
	}
}
