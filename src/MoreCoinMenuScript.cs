/*
 * Coin-package store screen. InitializeMenu registers it, hides it and caches its tweener, world
 * position and scroll panel position. ShowMenu plays the open tween, fills the coin count and
 * package prices from DataManager and resets the scroll list. HideMenu restores the cached
 * position and resets every tweener before hiding. TweenFinished starts each button's tween once
 * the menu is open, and the package handlers pass indices 0 to 3 to
 * DataManager.StoreKitPackagePurchase.
 */
using UnityEngine;

public class MoreCoinMenuScript : Menu 
{
	UITweener MoreCoinsMenuTweener ;
	
	protected override void InitializeMenu()
	{
		ID = "MoreCoinsMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(this.gameObject, false);
		MoreCoinsMenuTweener = this.gameObject.GetComponent<UITweener>();
		defaultPosition = this.gameObject.transform.position;
		moreMenuScrollDefaultPos = moreMenuScroll.transform.localPosition ;
	}
	
	
	bool isOpen = false;
	public UITweener[] AllMenuButtons ;
	
	Vector3 defaultPosition;
	
	public override void ShowMenu()
	{
		MoreCoinsMenuTweener.Toggle();
		// isOpen is set before Play because TweenFinished reads it.
		isOpen = true;
		MoreCoinsMenuTweener.Play(isOpen);
		NGUITools.SetActive(this.gameObject, true);
		
		SetValues();
		ReFreshScroller() ;
		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public GameObject 	FacebookPackage ;
	public GameObject 	TwitterPackage ;
	public GameObject	FreeOfferTitle ;
	
	/// <summary>
	/// Unity can call OnGUI several times a frame, so the counter is rewritten on every GUI event.
	/// The format groups thousands: 1234567 becomes 1,234,567 and 0 stays 0.
	/// </summary>
	void OnGUI ()
	{
		Debug.Log ("updating coins");
		coinsCounter.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins() )) ;
		
	}
	
	public UIDraggablePanel moreMenuScroll ;
	public Vector3 moreMenuScrollDefaultPos ;
	
	public UIGrid moreScrollUIGrid ;
	public UILabel[] PackagesPriceLable;
	public ValueEditScript coinsCounter ;
	
	public void SetValues()
	{
		coinsCounter.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins() ));
		if(DataManager.Instance.packagesPricesData != null)
		{
			Debug.Log ("@@@@@@ Packages Price Data Length : " + DataManager.Instance.packagesPricesData.Length);
			// loopLength is the smaller of the price count and the label count. With 3 prices and
			// 4 labels, all 4 entries are hidden first and only indices 0 to 2 can be shown again.
			// With 5 prices, only the first 4 are used.
			int loopLength = 0 ;
			if(DataManager.Instance.packagesPricesData.Length < PackagesPriceLable.Length)
			{
				loopLength = DataManager.Instance.packagesPricesData.Length ;
				for(int i = 0 ; i< PackagesPriceLable.Length ; i++)
				{
					// Hiding the label's parent hides the whole package entry, not just its text.
					PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false) ;
				}
			}
			else
			{
				loopLength = PackagesPriceLable.Length ;
			}
			for(int i =0 ; i < loopLength ; i++)
			{
				if(DataManager.Instance.packagesPricesData[i] != null)
				{
					// A price that is empty or a single space hides its entry instead of showing a
					// blank label.
					if(DataManager.Instance.packagesPricesData[i].price != " " && DataManager.Instance.packagesPricesData[i].price != string.Empty)
					{
						PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(true);
						PackagesPriceLable[i].text = DataManager.Instance.packagesPricesData[i].price;
					}
					else
					{
						PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
					}
				}
				else
				{
					Debug.Log ("@@@@@@@@ Packages Prices Data item# " + i + " is null");
					PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false) ;
				}
			}
		}
		else
		{
			Debug.Log("@@@@@@@@ Packages Prices Data list is null");
		}
	}
	
	/// <summary>
	/// Restores the local position cached at initialization, so every opening starts the list at
	/// the same place.
	/// </summary>
	void ReFreshScroller()
	{
		moreMenuScroll.transform.localPosition = moreMenuScrollDefaultPos;
		moreMenuScroll.repositionClipping = true ;
		moreMenuScroll.SetValue(1f);
		moreScrollUIGrid.repositionNow = true ;
		moreScrollUIGrid.Reposition();
	}
	
	public override void HideMenu()
	{
		this.gameObject.transform.position = defaultPosition;
		MoreCoinsMenuTweener.Reset();
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.Reset();
		}
		NGUITools.SetActive(this.gameObject, false);
	}
	
	void TweenFinished()
	{
		if(isOpen)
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
	
	string DebugInfo = " ";
	
	public override void DrawDebugGUI()
	{
	}
	
	void BackBtnClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.ShowPreviousMenu();
		}
	}
	
	/// <summary>
	/// Button order maps to zero-based package indices, so package 1 buys index 0.
	/// </summary>
	void CoinsPackage1Clicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.StoreKitPackagePurchase(0);
	}
	
	void CoinsPackage2Clicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.StoreKitPackagePurchase(1);
		Debug.Log("Flurry: Apsalar:CoinPurchase2") ;
	}
	
	void CoinsPackage3Clicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.StoreKitPackagePurchase(2);
	}
	
	void CoinsPackage4Clicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.StoreKitPackagePurchase(3);
	}
	
	void RestorePurchaseClicked()
	{
		PluginsManager.RestoreStoreKitTransactions();
	}
}
