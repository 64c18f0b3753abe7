/*
 * Builds the end-of-run screen. On show it logs the run's coins to Flurry as a bucketed range,
 * fills the run stats and the count of store products the player can buy, and plays the open
 * tween. When the tween ends, the buttons animate in, and if a high score was reached and
 * GameManager says no Chartboost death popup has been shown yet, an interstitial is requested.
 * Chartboost interstitial events are subscribed in OnEnable and unsubscribed in OnDisable and are
 * only logged. Buttons lead to the main menu, the pre-game boost menu, the store, a package
 * purchase, or Chartboost's more-apps page.
 */
using UnityEngine;

public class RestartMenuScript : Menu
{
    #region declares

    private UITweener RestartMenuTweener;
    private bool isOpen;
    public UITweener[] AllMenuButtons;
    public UITweener TwitterBtn;
    private Vector3 defaultPosition;
	
    public GameObject FreeGamesBtn;
    private int DeathAdCounter;
    private bool recallDeathAd;
    private int adToShow;


    public ValueEditScript deathDetail;
    public ValueEditScript thisRunScore;
    public ValueEditScript thisRunDistance;
    public ValueEditScript thisRunCoins;
    public ValueEditScript multiplyer;

    public GameObject ninjacelerateObject;
    public GameObject CanPurchaseObject;
    public UILabel CanPurchaseLable;
    /// <summary>
    /// Power of ten for the recent coin count, used by SetAllValues to build the analytics range.
    /// </summary>
    private float PowerVal;

    #region analyatic vars
    
    int coinAnalyicsMinValue;
    int coinAnalyicsMaxValue;  

    #endregion analytics vars
    
    
    /// for Debug
    private string DebugInfo = " ";
    /// End Debug

    #endregion

    #region unity handlers
    
    private void OnEnable() 
    {
        Debug.Log("On enable");
        // Listen to all impression-related events
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
    }

    protected override void InitializeMenu ()
	{
		ID = "RestartMenu";
		
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		NGUITools.SetActive(gameObject, false);
		
		RestartMenuTweener = gameObject.GetComponent<UITweener>();
		defaultPosition = gameObject.transform.position;
	}
	
	/// <summary>
	/// Shows the menu.
	/// </summary>
	public override void ShowMenu ()
	{
        DataManager.Instance.isGameWasResumed = false;
        NGUITools.SetActive(gameObject, true);

		RestartMenuTweener.Toggle();
		isOpen = true;
		RestartMenuTweener.Play(isOpen);

		
		foreach(UITweener btn in AllMenuButtons)
		{
			btn.gameObject.SetActiveRecursively(false);
		}
		
		DataManager.Instance.Play_MenuOpenSound();
        // Pausing is allowed again once the run has ended.
        DataManager.Instance.canShowPauseMenu = true;
		SetAllValues();
	}
	
	/// <summary>
	/// Hides the menu.
	/// </summary>
	public override void HideMenu ()
	{
		gameObject.transform.position = defaultPosition;

		RestartMenuTweener.Reset();
		
		foreach(UITweener btn in AllMenuButtons)
		{
			btn.Reset();
		}
		
		NGUITools.SetActive(gameObject, false);
	}

    #endregion unity handlers
	
	#region Flurry experiment
	
	private void SetAllValues()
	{
		// Coins up to 100 are logged as "0-100". Larger values are rounded down to their leading
		// digit's power of ten; for example, 345 gives PowerVal 100 and min 3, max 4, then 300 and
		// 400, and after the +1 it logs "Death_Coins:301-400".
		if (DataManager.Instance.GetRecentRunCoins() <= 100)
        {
          	coinAnalyicsMinValue = 0;
          	coinAnalyicsMaxValue = 100;  
        }
        else
        {
          	coinAnalyicsMinValue = DataManager.Instance.GetRecentRunCoins();
		  	PowerVal = Mathf.Pow(10, DataManager.Instance.GetRecentRunCoins().ToString().Length -1);
		   	coinAnalyicsMinValue = (int)(DataManager.Instance.GetRecentRunCoins() / PowerVal);
		   	coinAnalyicsMaxValue = coinAnalyicsMinValue + 1;   
		   
		   	coinAnalyicsMinValue = coinAnalyicsMinValue * (int)PowerVal;
		   	coinAnalyicsMaxValue = coinAnalyicsMaxValue * (int)PowerVal;
		   
		   	coinAnalyicsMinValue = coinAnalyicsMinValue + 1; 
        }
		
		PluginsManager.Flurry_LogEvent("Death_Coins:" + coinAnalyicsMinValue + "-" + coinAnalyicsMaxValue);

		// deathDetail is optional and may be left unassigned.
		if(deathDetail != null)
		{
			deathDetail.SetValue(DataManager.Instance.GetDeathDetail());
		}
		
		thisRunScore.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetRecentRunScore()));
		thisRunDistance.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetRecentRunDistance()) + "m");
		thisRunCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetRecentRunCoins()));
		multiplyer.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetMultiplier()) + "x");
        CanPurchaseLable.text =  DataManager.Instance.GetNumberOfStoreProductCanBePurchased().ToString();
		// With nothing buyable, both the count label and its container are switched off.
		if(CanPurchaseLable.text == "0")
		{
			CanPurchaseLable.gameObject.SetActiveRecursively(false);
			CanPurchaseObject.gameObject.SetActiveRecursively(false);
		}
	}
	#endregion

    private void UseStarPopupYesClicked()
    {
        MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;
    }

	private void TweenFinished()
	{
		if (isOpen)
		{
			foreach(UITweener btn in AllMenuButtons)
			{
				if (btn != TwitterBtn )
				{
					btn.gameObject.SetActiveRecursively(true);
					btn.enabled = true;
					btn.Play(true);
				}
				else if (btn == TwitterBtn)
				{
					btn.gameObject.SetActiveRecursively(true);
					btn.enabled = true;
					btn.Play(true);
				}
			}
		
		    if (GameManager.Instance.HighScoreWasAchived)
		    {
                Debug.Log("HighScore Acheived");
		    }

            // The death ad is requested only for a high-score run, and only while GameManager's
            // shown-flag is false.
            if (!GameManager.Instance.ChartboostDeathPopupHasShowed && GameManager.Instance.HighScoreWasAchived)
            {
                DeathAdCounter = 0;
                ShowDeathAd();
            }
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Static, so it can be called without an instance; it requests a Chartboost interstitial
	/// through PluginsManager.
	/// </summary>
	public static void ShowDeathAd()
	{
        Debug.Log("ShowDeathAd Called");
		
		if (Random.Range(1, 100) > 30)
		{
			Debug.Log("Show CB");
            PluginsManager.Chartboost_ShowInter();
		}
		else
		{
			Debug.Log("Show CB");
            PluginsManager.Chartboost_ShowInter();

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
			DebugInfo = "MainMenuClicked";
			DataManager.Instance.Play_ButtonClickSound();
			// DataManager.OpenMainMenu handles leaving; this handler only adds the click sound
			// first.
			DataManager.Instance.OpenMainMenu();
			
		}
	}
	
	private void RunAgainClicked()
	{
		if (MenuManager.Instance != null)
		{
			DebugInfo = "RunAgainClicked";
			DataManager.Instance.Play_ButtonClickSound();
			
			// Running again goes through the pre-game boost menu, which resets per-run counters
			// when it opens.
			MenuManager.Instance.currentMenuState = MenuStates.PreGameBoostMenu;
		}
	}
	
	private void GameCenterClicked()
	{
		if (MenuManager.Instance != null)
		{
			DebugInfo = "GameCenterClicked";
			DataManager.Instance.Play_ButtonClickSound();
			Debug.Log("RestartMenuScript::GameCenterClicked");
		}
	}
	
	private void StoreClicked()
	{
		if (MenuManager.Instance != null)
		{
			DebugInfo = "StoreClicked";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;
		}
	}
	
	private void TweetClicked()
	{
		if (MenuManager.Instance != null)
		{
			DebugInfo = "TweetClicked";
			DataManager.Instance.Play_ButtonClickSound();
			Debug.Log("RestartMenuScript::TweetClicked");
		}
	}

    private void NinjacelerateClicked()
    {
        // The package at GameManager's indexOfNinjacelerator is only bought while
        // isNinjacelerateDone is false.
        if(!DataManager.Instance.isNinjacelerateDone)
        	DataManager.Instance.StoreKitPackagePurchase(GameManager.Instance.indexOfNinjacelerator);
    }
	
	private void FreeGamesClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		PluginsManager.Chartboost_ShowMoreApps();
    }

    #region Chartboost

    /// <summary>
    /// These Chartboost callbacks only log the event and location and do not change menu state.
    /// </summary>
    private void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
    }

    private void didDismissInterstitial(ChartboostSDK.CBLocation location) {
        Debug.Log("didDismissInterstitial: " + location);
    }

    private void didCloseInterstitial(ChartboostSDK.CBLocation location) {
        Debug.Log("didCloseInterstitial: " + location);
        
    }
    
    private void OnDisable() 
    {
        Debug.Log("On disable");
        // Remove event handlers
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= (didFailToLoadInterstitial );
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
    }

    #endregion Chartboost
}
