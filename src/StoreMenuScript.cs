/*
 * Runs the store menu, where the player buys utilities, power-up upgrade levels and characters. It
 * slides in with a tween and resets its scroll list. SetAllValue refreshes every item's display
 * from DataManager. Each item's click handler asks DataManager for the purchase, redraws all
 * values and sends an analytics event name. The power-up handlers also complete the matching
 * achievement once the purchase count reaches DataManager.maxPowerUp.
 */
using UnityEngine;
public class StoreMenuScript : Menu
{
	// = = = = = = =
	// Fields
	
	UITweener StoreMenuTweener;
	
	//For handling the menu transition
	bool isOpen;
	
	//Buttons to Animate
	public UITweener[] AllMenuButtons;
	
	//Default position of the menu
	Vector3 defaultPosition;
	
	public ValueEditScript TotalCoins;
	public UIDraggablePanel scrollMenu;
	
	Vector3 scrollDefaultPos;
	
	public MultipleDataHandlerScript Resurrection , Boost, MegaBoost, MegaCoinObject, Magnet, InvisibilityObject, BoostValue, CoinValue;
	/// <summary>
	/// Indexed by PlayerCharacters value, as AllCharacterPurchaseAmount is, so both must list the
	/// characters in that enum's order.
	/// </summary>
	public MultipleDataHandlerScript[] AllCharacter;
	
	public int[] AllCharacterPurchaseAmount;
	
	/// <summary>
	/// Indexed by a power-up's purchaseCount, so it needs an entry for every level from 0 up to the
	/// highest count DataManager allows.
	/// </summary>
	public float[] progressBarPoints;
	/// <summary>
	/// Paired by index with coinRequiredMarker. SetAllValue loops over the markers, so this array
	/// must be at least as long.
	/// </summary>
	public UILabel[] coinRequiredLable;
	public GameObject[] coinRequiredMarker;
	
	// debug string
	string DebugInfo = " ";
	// = = = = = = =
	// Overridden methods
	
	protected override void InitializeMenu ()
	{
		ID = "StoreMenu";
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		NGUITools.SetActive(gameObject, false);
		
		StoreMenuTweener = gameObject.GetComponent<UITweener>();
		
		defaultPosition = gameObject.transform.position;
		
		// Saved so that ResetPositions can put the scroll list back where it started each time the
		// menu opens.
		scrollDefaultPos = scrollMenu.transform.localPosition;
		
	}
	
	public override void ShowMenu ()
	{
		StoreMenuTweener.Toggle();
		
		isOpen = true;
		StoreMenuTweener.Play(isOpen);
		
		NGUITools.SetActive(gameObject, true);
		
		// The buttons stay hidden during the slide; TweenFinished turns them on and plays their
		// tweens.
		foreach(UITweener tweener in AllMenuButtons)
			tweener.gameObject.SetActiveRecursively(false);
		
		ResetPositions ();
		
		SetAllValue();

		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public override void HideMenu ()
	{
		// Puts the menu back where InitializeMenu found it and rewinds every tween, so the next
		// ShowMenu plays from the start.
		gameObject.transform.position = defaultPosition;
		StoreMenuTweener.Reset ();
		
		foreach(UITweener tweener in AllMenuButtons)
			tweener.Reset ();
			
		NGUITools.SetActive(gameObject, false);
	}
	
	void ResetPositions ()
	{
		scrollMenu.transform.localPosition = scrollDefaultPos;
		// After the transform is moved back, the panel is told to reposition its clipping, and its
		// scroll value is set to 1, so the list and its clip area agree.
		scrollMenu.repositionClipping = true;
		scrollMenu.SetValue(1f);
	}
	
	void SetAllValue()
	{
		TotalCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins()));
		
		// Utility rows show purchasedCount and purchaseAmount as given. The power-up rows below
		// instead map their level through progressBarPoints.
		Resurrection.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount , DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount);
		Boost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount , DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchaseAmount);
		MegaBoost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount, DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchaseAmount);
		
		// Power-up rows turn the upgrade level into a bar value, e.g. a purchaseCount of 2 shows
		// progressBarPoints[2]. The description gets the raw count.
		MegaCoinObject.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount], DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseAmout);
		MegaCoinObject.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount);
		
		Magnet.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount], DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseAmout);
		Magnet.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount);
		
		InvisibilityObject.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount], DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseAmout);
		InvisibilityObject.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount);
		
		BoostValue.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount], DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseAmout);
		BoostValue.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount);
		
		CoinValue.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount], DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseAmout);
		CoinValue.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount);
		
		// Owned characters show no price and the text Active. The others show their price from
		// AllCharacterPurchaseAmount and the text Inactive.
		for(int i = 0 ; i < AllCharacter.Length ; i++)
		{
			if(DataManager.Instance.GetCharactersStatus((PlayerCharacters)i))
				AllCharacter[i].SetValue(string.Empty , "Active");
			else
				AllCharacter[i].SetValue(AllCharacterPurchaseAmount[i].ToString(),"Inactive");
		}
		
		// Runs after the loop, so the selected character's row replaces Active with Currently
		// Active.
		AllCharacter[(int)DataManager.Instance.currentCharacter].SetValue(string.Empty , "Currently Active");
		
		for(int i = 0 ;i < coinRequiredMarker.Length ; i++)
		{
			// Places each coin marker to the left of its label by the label's text width, x =
			// labelX - length * scaleX * 0.55. For example, a label at x 100 with scale 20 showing
			// 500 gives 100 - 3 * 20 * 0.55 = 67.
			coinRequiredMarker[i].transform.localPosition = new Vector3(coinRequiredLable[i].gameObject.transform.localPosition.x - (coinRequiredLable[i].text.Length * (coinRequiredLable[i].gameObject.transform.localScale.x * 0.55f)), coinRequiredMarker[i].transform.localPosition.y , coinRequiredMarker[i].transform.localPosition.z);
			// A label reading 0 or FULL has no coin price to mark, so its marker is hidden; any
			// other label's marker is shown again.
			if(coinRequiredLable[i].text == "0" || coinRequiredLable[i].text == "FULL")
				coinRequiredMarker[i].SetActiveRecursively(false);
			else
				coinRequiredMarker[i].SetActiveRecursively(true);
		}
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
			// Repeated once the buttons appear, so the list still starts from its saved place
			// after the slide.
			ResetPositions ();
		}
		else
		{
		}
	}
	
	public override void DrawDebugGUI()
	{

	}
	
	void BackBtnClicked()
	{
		// Goes back to MenuManager's previous menu. The analytics call and the log still run
		// without a MenuManager.
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.ShowPreviousMenu();
		}
		
		PluginsManager.Flurry_LogEvent("StoreMenu_Back");
		Debug.Log("Flurry: Apsalar:StoreMenu_Back");
	}
	
	void GetMoreCoinsClicked()
	{
		if(MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			// Only sets MenuManager's state to MoreCoins. The sound, the analytics call and the
			// log all need a MenuManager.
			MenuManager.Instance.currentMenuState = MenuStates.MoreCoins;
			
			PluginsManager.Flurry_LogEvent("AppleMoreCoins");
			Debug.Log("Flurry: Apsalar:AppleMoreCoins");
		}
	}
	
	void ResurrectionClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		// Buys before SetAllValue, so the redrawn rows and coin total include this purchase.
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
		SetAllValue();

		PluginsManager.Flurry_LogEvent("StoreMenu_Resurrection");
		Debug.Log("Flurry: Apsalar:StoreMenu_Resurrection");
	}
	
	void BoostClicked()
	{
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaDash);
		DataManager.Instance.Play_ButtonClickSound();
		SetAllValue();

		PluginsManager.Flurry_LogEvent("StoreMenu_Boost");
		Debug.Log("Flurry: Apsalar:StoreMenu_Boost");
	}
	
	void MegaBoostClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaSprint);
		SetAllValue();

		PluginsManager.Flurry_LogEvent("StoreMenu_MegaBoost");
		Debug.Log("Flurry: Apsalar:StoreMenu_MegaBoost");
	}
	
	void MegaCoinClicked()
	{
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.MegaCoin);
		DataManager.Instance.Play_ButtonClickSound();
		SetAllValue();
		// Checked after buying, so the click that reaches maxPowerUp sets the achievement, and
		// every later click at the cap sets it again.
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Golden Helmet Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_GoldenHelmet");
		Debug.Log("Flurry: Apsalar:Upgrades_GoldenHelmet");
	}
	
	void MagnetClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.CoinMagnet);
		SetAllValue();
		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Vortex Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_Vortex");
		Debug.Log("Flurry: Apsalar:Upgrades_Vortex");
	}
	
	void InvisiblityClicked()
	{
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.Invisibility);
		DataManager.Instance.Play_ButtonClickSound();
		SetAllValue();

		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Shadow Form Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_ShadowForm");
		Debug.Log("Flurry: Apsalar:Upgrades_ShadowForm");
	}
	
	void BoostPowerClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.TurboRun);
		SetAllValue();

		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Ninja Sprint Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_NinjaRunner");
		Debug.Log("Flurry: Apsalar:Upgrades_NinjaRunner");
	}
	
	void CoinValueClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp(PowerUpTypes.CoinsValue);
		SetAllValue();

		if(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount >= DataManager.Instance.maxPowerUp)
		{
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Ninja Stars Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_CoinValue");
		Debug.Log("Flurry: Apsalar:Upgrades_CoinValue");
	}
	
	void CharacterClicked(int index)
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		// index is a PlayerCharacters value, and the price passed is AllCharacterPurchaseAmount at
		// the same index, e.g. index 1 passes AllCharacterPurchaseAmount[1] for Character2.
		DataManager.Instance.PurchaseCharactersStatus((PlayerCharacters)index, AllCharacterPurchaseAmount[index]);
		SetAllValue();
		
	}
}
