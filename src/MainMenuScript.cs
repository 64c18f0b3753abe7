/*
 * Main menu screen: at initialization it registers itself with MenuManager under its ID and starts
 * hidden, and ShowMenu and HideMenu switch its game object and the isActive flag. Most button
 * handlers play a click sound and move MenuManager.currentMenuState to another menu, while the
 * more-coins handler calls a PluginsManager method instead. How play starts depends on the
 * tutorial setting and on whether the game scene has loaded, with PlayButtonExecute as the
 * deferred path.
 */
using UnityEngine;

public class MainMenuScript : Menu 
{
	public 	UIImageButton 	MoreCoinsButton ;
	public	UILabel			moreAppLable;
	
	protected override void InitializeMenu()
	{
		ID = "MainMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(this.gameObject, false);
	}
	
	public override void ShowMenu()
	{
		Debug.Log("Show CB");
		PluginsManager.Chartboost_ShowInter();
		
		isActive = true;
		NGUITools.SetActive(this.gameObject, true);
		
		// Both are reset on every show, so a changed sprite or label text from a previous visit
		// does not carry over.
		MoreCoinsButton.ResetSprite(); 
		moreAppLable.text = "FREE APPS";
	}
	
	public override void HideMenu()
	{
		isActive = false;
		NGUITools.SetActive(this.gameObject, false);
	}
	
	string DebugInfo = " ";
	/// <summary>
	/// With the tutorial on and the scene not yet loaded, play waits until the loading screen
	/// finishes. With the tutorial off, play starts at once and the loading screen is only shown.
	/// </summary>
	void PlayGameClicked()
	{
		if(MenuManager.Instance != null)
		{
			if( DataManager.Instance.isTutorialOn )
			{
				if(LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
				{
					Debug.Log("GameScene is Loaded");
					if(GameManager.Instance.Player != null)
						GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
					MenuManager.Instance.PlayButtonClicked();
				}
				else
				{
					SimpleLoadingScreen.Instance.Show();
					// Plain assignment replaces any handler already held by LoadingCompleted
					// rather than adding to it.
					SimpleLoadingScreen.Instance.LoadingCompleted = PlayButtonExecute ;
					
				}
			}	
			else
			{
				if(LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
				{
					Debug.Log("GameScene is Loaded");
				}
				else
				{
					SimpleLoadingScreen.Instance.Show();
				}
				if(GameManager.Instance.Player != null)
						GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
				MenuManager.Instance.PlayButtonClicked();
			}
		}
	}
	
	/// <summary>
	/// Runs the same steps as the loaded-scene tutorial branch, called later from the loading
	/// screen's callback.
	/// </summary>
	void PlayButtonExecute()
	{
		if(GameManager.Instance.Player != null)
			GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
		MenuManager.Instance.PlayButtonClicked();
	}
	
	void ObjectivesClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "Objectives";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.ObjectivesMenu;
		}
	}
	
	void StatsClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "Stats";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.StatsMenu;
		}
	}
	
	void StoreClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "Store";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;
		}
	}
	
	void OptionsClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "Options";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.OptionsMenu;
		}
	}
	
	void MoreCoinsClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "MoreCoins";
			DataManager.Instance.Play_ButtonClickSound();
			PluginsManager.Chartboost_ShowMoreApps();
		}
	}
}
