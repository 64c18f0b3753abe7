/*
 * Builds the in-run pause screen on top of the shared Menu base. It registers itself with
 * MenuManager under an ID and starts hidden. ShowMenu fills the current run's stats from
 * DataManager and plays the open tween with the buttons hidden, and TweenFinished then reveals and
 * animates them. HideMenu puts the position and every tweener back to their start so the next open
 * replays cleanly. Main Menu and New Game both ask for confirmation through the shared popup
 * first, while Resume returns straight to the previous menu.
 */
using UnityEngine;

public class PauseMenuScript : Menu
{
	/// <summary>
	/// Tween on this menu's own object, fetched in InitializeMenu; ShowMenu and HideMenu use it
	/// without a null check, so the object must carry a UITweener.
	/// </summary>
	private UITweener PauseMenuTweener;
	/// <summary>
	/// Set by ShowMenu and read by TweenFinished to decide whether the buttons should appear.
	/// </summary>
	private bool isOpen;
	public UITweener[] AllMenuButtons;
	/// <summary>
	/// World position captured at init; HideMenu restores it because the open tween may leave the
	/// menu moved.
	/// </summary>
	private Vector3 defaultPosition;
	
	public ValueEditScript thisRunScore;
	public ValueEditScript thisRunDistance;
	public ValueEditScript thisRunCoins;
	public ValueEditScript multiplyer;
	public ValueEditScript NextObjectTitle;
	public ValueEditScript NextObjectDetail;

	/// for Debug
	private string DebugInfo = " ";
	/// End Debug

	protected override void InitializeMenu ()
	{
		ID = "PauseMenu";
		
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		// Starts inactive so the menu only appears through ShowMenu.
		NGUITools.SetActive(gameObject, false);
		
		PauseMenuTweener = gameObject.GetComponent<UITweener>();
		defaultPosition = gameObject.transform.position;
	}
	
	/// <summary>
	/// Shows the menu.
	/// </summary>
	public override void ShowMenu ()
	{
		if (DataManager.Instance != null)
		{
			// Flags the pause before anything else so game code reading this flag stops on the
			// same frame.
			DataManager.Instance.isGamePaused = true;
		}
		
		// Values are written before the object is activated so the first visible frame already
		// shows this run's numbers.
		SetAllValues();
		
		// Toggle before Play(true) sets the tween's direction so it plays forward as an open
		// animation.
		PauseMenuTweener.Toggle();
		isOpen = true;
		PauseMenuTweener.Play(isOpen);
		
		NGUITools.SetActive(gameObject, true);
		
		// Buttons stay hidden until the panel tween ends; TweenFinished switches them back on.
		foreach(UITweener btn in AllMenuButtons)
		{
			btn.gameObject.SetActiveRecursively(false);
		}

		SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.CountDown);

		DataManager.Instance.Play_MenuOpenSound();
	}
	
	/// <summary>
	/// Hides the menu.
	/// </summary>
	public override void HideMenu ()
	{
		gameObject.transform.position = defaultPosition;
		PauseMenuTweener.Reset();

		// Resetting each button tween lets the staggered button animation start from the beginning
		// on the next open.
		foreach(UITweener btn in AllMenuButtons)
		{
			btn.Reset();
		}
		
		NGUITools.SetActive(gameObject, false);
	}
	
	private void SetAllValues()
	{
		// The "#,###0" format gives group separators and still prints "0" for zero, e.g. 1234567
		// becomes "1,234,567".
		thisRunScore.SetValue(string.Format("{0:#,###0}", DataManager.Instance.thisRunScore));
		thisRunDistance.SetValue(string.Format("{0:#,###0}", DataManager.Instance.thisRunDistance) + "m");
		thisRunCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.thisRunCoins));
		multiplyer.SetValue(DataManager.Instance.GetMultiplier() + "x");
		
        AchievementMgr achievement = DataManager.Instance.GetNextAchievement();

		NextObjectTitle.SetValue(string.Empty);
		NextObjectDetail.SetValue(achievement.Description);
	}
	
	/// <summary>
	/// Runs after the open tween: each button is re-activated, enabled and played forward, so they
	/// animate in only once the panel is in place.
	/// </summary>
	private void TweenFinished()
	{
		if (isOpen)
		{
			foreach(UITweener btn in AllMenuButtons)
			{
				btn.gameObject.SetActiveRecursively(true);
				btn.enabled = true;
				btn.Play(true);
			}
		}
		else
		{
			
		}
	}
	
	/// <summary>
	/// Draws the debug GUI.
	/// </summary>
	public override void DrawDebugGUI ()
	{
	}

	private void MainMenuClicked()
	{
		if (MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			DataManager.Instance.isGameWasResumed = false;
			
          	// Leaving is confirmed by a Yes/No popup; only Yes runs GoBackToMainMenu, and No
          	// passes null so it just closes the popup.
          	MenuManager.Instance.popupRef.ShowPopup("Exit Game?", "All data of this run will be\nlost. Do you want to exit?", 
                                                    new PopUpMenuScript.PopupDelegate(GoBackToMainMenu), null, PopUpType.YesNo, 
                                                    PopUpSize.Normal, "Yes", "No", "Ok");
		}
	}

    private void GoBackToMainMenu()
    {
        // Enemies are reset before leaving so the next run does not inherit this run's enemies.
        EnemiesHandlerScript.Instance.Reset();
        DataManager.Instance.OpenMainMenu();
    }
	
	private void NewGameClicked()
	{
		if (MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			DataManager.Instance.isGameWasResumed = false;
            MenuManager.Instance.popupRef.ShowPopup("Restart Game?", "All data of this run will be\nlost. Do you want to exit?", 
                                                    new PopUpMenuScript.PopupDelegate(ResetRun), null, PopUpType.YesNo, 
                                                    PopUpSize.Normal, "Yes", "No", "Ok");
		}
	}

    /// <summary>
    /// Yes handler for the restart popup: it clears enemies and briefly blocks shuriken throws so
    /// the confirming tap is not taken as a throw. A tutorial run is cancelled and goes straight to
    /// the HUD, while a normal run goes back through the pre-game boost menu.
    /// </summary>
    private void ResetRun()
    {
        EnemiesHandlerScript.Instance.Reset();
        GameManager.Instance.Player.DisableShurikanThrowForSometime();

        // The tutorial is detected by comparing the current state's name with the literal
        // "playingTutorial".
        if(GameManager.Instance.currentState.Name == "playingTutorial")
        {
            TutorialManager.Instance.TutorialCancelled();
            MenuManager.Instance.currentMenuState = MenuStates.HUD;
        }
        else
            MenuManager.Instance.currentMenuState = MenuStates.PreGameBoostMenu;

        DataManager.Instance.Resume_BGSound();
    }
	
	private void ResumeClicked()
	{
		if (MenuManager.Instance != null)
		{
			DataManager.Instance.Resume_BGSound();
			DataManager.Instance.Play_ButtonClickSound();
			// Marks this as a resume so other code can tell it apart from a fresh start, which the
			// other buttons set to false.
			DataManager.Instance.isGameWasResumed = true;
			MenuManager.Instance.ShowPreviousMenu();
		}
	}
}
