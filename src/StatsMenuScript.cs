/*
 * Shows the player's lifetime and best-run statistics in a menu that slides in with a tween.
 * InitializeMenu registers it as "StatsMenu" and hides it. ShowMenu fills every label before
 * playing the slide, and TweenFinished then turns on the buttons and plays their tweens while
 * isOpen is set. HideMenu puts everything back for the next opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsMenuScript : Menu
{
	// = = = = = = =
	// Fields
	
	UITweener StatsMenuTweener;
	
	//For handling the menu transition
	bool isOpen;
	
	//Buttons to Animate
	public UITweener[] AllMenuButtons;
	
	//Default position of the menu
	Vector3 defaultPosition;
	
	public ValueEditScript remainingCoins, multiplayer, highestScore, longestRun, mostCoins, totalGames, totalDistance, totalCoins, totalScore;
	public UILabel FlurryID;
	// debug string
	string DebugInfo = " ";
	/// <summary>
	/// Holds the debug text field's contents across frames, because GUI.TextField keeps no text of
	/// its own.
	/// </summary>
	public string coinsValue = "0";
	// = = = = = = =
	// Overridden methods
	
	protected override void InitializeMenu ()
	{
		ID = "StatsMenu";
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		NGUITools.SetActive(gameObject, false);
		
		StatsMenuTweener = gameObject.GetComponent<UITweener>();
		
		// Saved so that HideMenu can move the menu back to where it started, undoing any move the
		// tween made.
		defaultPosition = gameObject.transform.position;
		
		
	}
	
	public override void ShowMenu ()
	{
		isActive = true;
		
		SetAllValues();
		StatsMenuTweener.Toggle();
		
		isOpen = true;
		StatsMenuTweener.Play(isOpen);
		
		NGUITools.SetActive(gameObject, true);
		
		// The buttons stay hidden while the menu slides in; TweenFinished turns them on and plays
		// their own tweens.
		foreach(UITweener tweener in AllMenuButtons)
		tweener.gameObject.SetActiveRecursively(false);

		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public override void HideMenu ()
	{
		isActive = false;
		
		gameObject.transform.position = defaultPosition;
		StatsMenuTweener.Reset ();
		
		foreach(UITweener tweener in AllMenuButtons)
			tweener.Reset ();
			
		NGUITools.SetActive(gameObject, false);
	}
	
	public void SetAllValues()
	{
		// The {0:#,###0} format groups thousands and still prints a single 0 for zero, e.g.
		// 1234567 shows as 1,234,567.
		remainingCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetRemainingCoins()));
		multiplayer.SetValue("Multiplier : " + DataManager.Instance.GetMultiplier().ToString() + "x");
		highestScore.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetSingleRunHighestScore()));
		longestRun.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetSingleRunLongestDistance()) + "m");
		mostCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetSingleRunMostCoin()));
		totalGames.SetValue(string.Format("{0:#,###0}",StatsManager.Instance.TotalGamesPlayed));
		
		totalDistance.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalDistance()) + "m");
		
		totalCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins()));
		totalScore.SetValue(string.Format("{0:#,###0}", StatsManager.Instance.TotalScores));
		
		// Shrinks a long total score: each character past 13 takes 2 off a scale of 30, e.g. 15
		// characters give 30 - 2 * 2 = 26. Shorter scores leave the scale as it is.
		int strLen = string.Format("{0:#,###0}", StatsManager.Instance.TotalScores).Length ;
		if(strLen > 13)
		{
			totalScore.gameObject.transform.localScale = new Vector3(30 - (strLen - 13) * 2, 30 - (strLen - 13) * 2, 1);
		}
		FlurryID.text = " ";
	}
	
	// = = = = = = = 
	// Animation Finished Handling
	private void TweenFinished()
	{
		if (isOpen)
		{
			foreach(UITweener animTween in AllMenuButtons)
			{
				animTween.gameObject.SetActiveRecursively(true);
				animTween.enabled = true;
				animTween.Play(true);
			}
			
		}
		else
		{
		}
	}
	
	// this is a function that shows a nice standard set of debug buttons.
	public override void DrawDebugGUI()
	{
		if(isActive)
		{
			int coins;
			GUI.Label(new Rect(0, Screen.height / 2 - 80, 100, 20), "Coin Value:");
			coinsValue = GUI.TextField(new Rect(0, Screen.height / 2 - 60, 50, 30), coinsValue);
			
			// The click is tested first, so the text is parsed only on the frame the button is
			// pressed, and text that is not a whole number then does nothing.
			if (GUI.Button(new Rect(0, Screen.height / 2 - 25, 100, 50), "Inc Coins") && int.TryParse(coinsValue, out coins))
			{
				// Adds coins by passing the negated amount to DecreaseCoins, e.g. typing 500
				// passes -500. Only a positive amount counts toward CoinsPurchased.
				DataManager.Instance.DecreaseCoins(-coins);
				if(coins > 0)
				{
					AchievementManager.Instance.CoinsPurchased += coins;
				}
				SetAllValues();
			}
			
			if (GUI.Button(new Rect(Screen.width - 100, Screen.height / 2 - 25, 100, 50), "Dec Coins") && int.TryParse(coinsValue, out coins))
			{
				DataManager.Instance.DecreaseCoins(coins);
				SetAllValues();
			}
			
			if(GUI.Button(new Rect(0, (Screen.height * 0.75f) - 25, 100, 50), "Send Request"))
			{
				Dictionary<string,string> giftItem = new Dictionary<string,string>();
				giftItem.Add("GiftKey", "1");
			}
			
			if(GUI.Button(new Rect(Screen.width - 100, (Screen.height * 0.75f) - 25, 100, 50), "Get Request"))
			{
			}
		}
	}
	
	/// <summary>
	/// Returns to MenuManager's previous menu with a click sound. The analytics call and the log
	/// still run when there is no MenuManager.
	/// </summary>
	void BackBtnClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.ShowPreviousMenu();
		}
		
		PluginsManager.Flurry_LogEvent("StatsMenu_Back");
		Debug.Log("Flurry: Apsalar:StatsMenu_Back");
	}	
}
