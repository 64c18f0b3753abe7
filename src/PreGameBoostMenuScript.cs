/*
 * Builds the screen shown before a run, where the player spends coins on three utilities,
 * SmokeAndMirrors, NinjaDash and NinjaSprint, and then starts play. Opening it pauses the game,
 * resets per-run counters and refreshes coin totals and purchase counts from DataManager. It also
 * resets the scroll list, both on open and again once the open tween finishes. Purchase and play
 * clicks are ignored while the loading screen is active. Each purchase re-reads every value so the
 * labels and coin markers match the new balance.
 */
using UnityEngine;

public class PreGameBoostMenuScript : Menu
{
	private UITweener PreGameBoostMenuTweener;
	private bool isOpen;
	public UITweener[] AllMenuButtons;
	private Vector3 defaultPosition;
    public ValueEditScript TotalCoins;

    
    public UIDraggablePanel scrollMenu;
    /// <summary>
    /// Local position of the scroll panel at init, restored on every open so the list starts at the
    /// same place.
    /// </summary>
    private Vector3 scrollDefaultPos;

    public MultipleDataHandlerScript Resurrection;
    public MultipleDataHandlerScript Boost;
    public MultipleDataHandlerScript MegaBoost;

	/// <summary>
	/// Parallel to coinRequiredMarker: marker i is placed beside label i, so both arrays need
	/// matching order and length.
	/// </summary>
	public UILabel[] coinRequiredLable;
	public GameObject[] coinRequiredMarker;

	/// for Debug
	private string DebugInfo = " ";
	/// End Debug

	protected override void InitializeMenu ()
	{
		ID = "PreGameBoostMenu";
		
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		NGUITools.SetActive(gameObject, false);
		
		PreGameBoostMenuTweener = gameObject.GetComponent<UITweener>();
		defaultPosition = gameObject.transform.position;
        scrollDefaultPos = scrollMenu.transform.localPosition;	
	}
	
	/// <summary>
	/// Shows the menu.
	/// </summary>
	public override void ShowMenu ()
	{
		// The game is paused first so nothing moves behind the menu while it animates in.
		GameManager.Instance.PauseGame();
		
		PreGameBoostMenuTweener.Toggle();
		isOpen = true;
		PreGameBoostMenuTweener.Play(isOpen);
		
		NGUITools.SetActive(gameObject, true);
		
		foreach(UITweener btn in AllMenuButtons)
		{
			btn.gameObject.SetActiveRecursively(false);
		}
		
        ResetPositions();
		SetAllValue();

		DataManager.Instance.Play_MenuOpenSound();

		// A new run starts here, so the continue count and the high-score flag are cleared for it;
		// RestartMenuScript later reads HighScoreWasAchived to decide on its death ad.
		DataManager.Instance.continueCount = 0;

		GameManager.Instance.HighScoreWasAchived = false;
	}
	
	/// <summary>
	/// Hides the menu.
	/// </summary>
	public override void HideMenu ()
	{
		gameObject.transform.position = defaultPosition;

		PreGameBoostMenuTweener.Reset();
		
		foreach(UITweener btn in AllMenuButtons)
		{
			btn.Reset();
		}
		
		NGUITools.SetActive(gameObject, false);
	}
	
    private void ResetPositions()
    {
        scrollMenu.transform.localPosition = scrollDefaultPos;
        // Clipping is refreshed and the scroll value is set to 1 after moving the panel so the
        // visible region matches the restored position.
        scrollMenu.repositionClipping = true;
        scrollMenu.SetValue(1);
    }
	private void SetAllValue()
    {
        TotalCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins()));
        // Each handler gets how many of that utility are owned and what it costs, read fresh from
        // DataManager.
        Resurrection.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount, 
                               DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount);

        Boost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount, 
                        DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchaseAmount);

        MegaBoost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount, 
                            DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchaseAmount);

		for(int i = 0; i < coinRequiredMarker.Length; i++)
		{
			// The marker moves left of the label's X by text length times label X-scale times
			// 0.55; for example "250" at scale 20 sits 3 × 20 × 0.55 = 33 units left.
			coinRequiredMarker[i].transform.localPosition = new Vector3(coinRequiredLable[i].gameObject.transform.localPosition.x - (coinRequiredLable[i].text.Length * (coinRequiredLable[i].gameObject.transform.localScale.x * 0.55f)), 
			                                   coinRequiredMarker[i].transform.localPosition.y,
			                                   coinRequiredMarker[i].transform.localPosition.z);

			// No marker is shown when the label reads "0" or "FULL".
			if(coinRequiredLable[i].text == "0" || coinRequiredLable[i].text == "FULL")
			{
				coinRequiredMarker[i].SetActiveRecursively(false);
			}
			else
			{
				coinRequiredMarker[i].SetActiveRecursively(true);
			}
		}

    }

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

            // Repeated after the tween because the list position is reset again once the panel has
            // finished moving.
            ResetPositions();
            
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
	
	/// <summary>
	/// Starting a run blocks shuriken throws briefly so the tap is not taken as a throw, switches
	/// to the HUD and places enemies for the start.
	/// </summary>
	private void PlayGameClicked()
	{
        if(SimpleLoadingScreen.Instance.gameObject.active)
            return;

		if (MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			GameManager.Instance.Player.DisableShurikanThrowForSometime();
			MenuManager.Instance.currentMenuState = MenuStates.HUD;

            EnemiesHandlerScript.Instance.PositionForStartingRun();
		}
	}
	private void ResurrectionClicked()
    {   
        if(SimpleLoadingScreen.Instance.gameObject.active)
            return;


        DataManager.Instance.Play_ButtonClickSound();


        // After a purchase, SetAllValue refreshes the coin total, owned counts and marker
        // positions.
        DataManager.Instance.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
        SetAllValue();

    }
	
	private void BoostClicked()
	{

        if(SimpleLoadingScreen.Instance.gameObject.active)
            return;


        DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaDash);
        DataManager.Instance.Play_ButtonClickSound();

        SetAllValue();
        // BoostClicked and MegaBoostClicked also log a Flurry event naming the button.
        PluginsManager.Flurry_LogEvent("PreGameBoostMenu_Boost");
	}
	
	private void MegaBoostClicked()
    {
        if(SimpleLoadingScreen.Instance.gameObject.active)
            return;
            
        DataManager.Instance.Play_ButtonClickSound();

        DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaSprint);
        
		SetAllValue();
        
        PluginsManager.Flurry_LogEvent("PreGameBoostMenu_MegaBoost");
	}
}
