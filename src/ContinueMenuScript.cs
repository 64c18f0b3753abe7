/*
 * Runs the continue prompt after the player dies. ShowMenu takes one of three paths from
 * DataManager.Instance.DeathCounter. Below 3 it ends the game at once. At exactly 3 it shows a
 * free "OK" continue. Above 3 it pauses the game and offers a paid continue on a countdown; when
 * the countdown finishes, the game ends. The buttons and the out-of-stars popup then either
 * resurrect the player, charge coins or end the game. The number of paid continues bought is
 * stored in DataManager, not in this object, so the price keeps rising across calls.
 */
using UnityEngine;

public class ContinueMenuScript : Menu
{
	
	public CountDownScript contiueCountdown ;
	public UILabel continueTitle ;
	public UILabel continuePrice ;
	public UISprite lightsOffSprite ;
	/// <summary>
	/// Reads and writes the shared DataManager count of paid continues. ContinueClicked raises it
	/// once per successful purchase.
	/// </summary>
	int continueCounter{ get { return DataManager.Instance.continueCount ; } set{ DataManager.Instance.continueCount = value ; } }
	
	public UIImageButton yesBtn ;
	public UIImageButton skipBtn ;
	public UILabel skipLable ;
	
	public GameObject priceLable ;
	public GameObject buycoinsBG ;
	public GameObject coinsWithBG ;
	
	/// <summary>
	/// Rounds the coins spawned in the level down to a multiple of 100, then adds 100. For example,
	/// 250 gives 200 + 100 = 300, and exactly 300 gives 400.
	/// </summary>
	int defaultContinuePrice{ get { return  GameManager.Instance.CoinsSpawnedInLevel - GameManager.Instance.CoinsSpawnedInLevel % 100 + 100 ; 
		} }
	

	protected override void InitializeMenu ()
	{
		ID = "ContinueMenu";
		if( MenuManager.Instance != null )
		{
			MenuManager.Instance.AddMenu( ID, this );		
		}			
		NGUITools.SetActive( gameObject, false );	
		lightsOffSprite.gameObject.transform.localScale = new Vector3( 1536 , 2048 , 1 ) ;		
	}
	
	public override void ShowMenu ()
	{
		// With fewer than three deaths no prompt appears, and the run goes straight to the
		// end-game check.
		if( DataManager.Instance.DeathCounter < 3 )
		{
			ContinueCountdownFinished() ;
			return ;
		}
		else
		{
			GameManager.Instance.PauseGame() ;
		}
		
		// The third death gets the free layout. It has no countdown and no price. The skip button
		// becomes the "OK" button and is moved down.
		if( DataManager.Instance.DeathCounter == 3  )
		{
			gameObject.SetActiveRecursively( true ) ;
			gameObject.transform.localPosition = Vector3.zero ;
			continueTitle.text = "Free Continue" ;
	        continueTitle.gameObject.transform.localScale = new Vector3( 125 , 125 , 1 ) ;
			contiueCountdown.LableRef.text = "From now on when you die you can spend tarzan Stars you've collected to get extra lives. This first time is free!" ;
			contiueCountdown.LableRef.color = Color.black ;
	        contiueCountdown.LableRef.gameObject.transform.localScale = new Vector3( 40 , 40 , 1 ) ;
			yesBtn.gameObject.SetActiveRecursively( false ) ;
			priceLable.gameObject.SetActiveRecursively( false ) ;
			buycoinsBG.gameObject.SetActiveRecursively( false ) ;
			coinsWithBG.gameObject.SetActiveRecursively( false ) ;
			skipLable.text = "OK" ;
			skipBtn.gameObject.transform.localPosition = new Vector3( 0 , -210 , -1 ) ;
		}
		else
		{
			gameObject.SetActiveRecursively( true ) ;
			gameObject.transform.localPosition = Vector3.zero ;
			contiueCountdown.LableRef.color = Color.red ;
			continueTitle.text = "Continue?" ;
	        continueTitle.gameObject.transform.localScale = new Vector3( 150 , 150 , 1 ) ;
			// The shown price is (count + 1) × base price. With a count of 1 and a base of 300, it
			// shows 600. ContinueClicked charges this same amount after incrementing the count.
			continuePrice.text = ( ( continueCounter + 1 ) * defaultContinuePrice ).ToString() ;
			contiueCountdown.CountDownFinishedDelegate = new CountDownScript.countDelegate( ContinueCountdownFinished ) ;
			contiueCountdown.StartCountDown() ;
			skipLable.text = "SKIP" ;
			contiueCountdown.LableRef.gameObject.transform.localScale = new Vector3( 128 , 128 , 128 ) ;
			skipBtn.gameObject.transform.localPosition = new Vector3( 0 , -99 , -1 ) ;
		}
	} // End of Show menu
	
	/// <summary>
	/// Ends the game only when no popup is open, so a countdown that runs out while the
	/// out-of-stars popup is up does nothing.
	/// </summary>
	public void ContinueCountdownFinished()
	{
		if( !MenuManager.Instance.popupRef.isPopupShowing )
			GameManager.Instance.EndGame() ;
	}
	
	public override void HideMenu ()
	{		
		gameObject.SetActiveRecursively( false );
	}
	
	
	private void ContinueClicked()
	{
		// Incremented before the check so the charge matches the price shown. If coins are short,
		// it is decremented back and nothing is charged.
		continueCounter ++ ;
		
		if( StatsManager.Instance.TotalGoldCoins >= continueCounter * defaultContinuePrice )
		{
			DataManager.Instance.DecreaseCoins( continueCounter * defaultContinuePrice )  ;
			MenuManager.Instance.ShowPreviousMenu() ;
			GameManager.Instance.PlayerController.RessurectAfterDeath() ;
			GameManager.Instance.DataForAchievementsProgress.TripStartDistance =  GameManager.Instance.PlayerController.DistanceTravelled ;
			AchievementManager.Instance.UpdateAchievements() ;
		}
		else
		{
			continueCounter -- ;
			ShowOutOfMoneyPopup() ;
		}
	}
	
	private void SkipClicked()
	{
		// The label text tells which layout is shown. "SKIP" means the paid layout, which ends the
		// game. Otherwise it is the free "OK" layout.
		if(skipLable.text == "SKIP")
		  {
			ContinueCountdownFinished();
			  return ; }
		MenuManager.Instance.ShowPreviousMenu() ;
		GameManager.Instance.PlayerController.RessurectAfterDeath() ;
		// Moves the death count past 3, so later deaths take the paid path instead of the free one
		// again.
		DataManager.Instance.DeathCounter++ ;
	}
	
	private void ShowOutOfMoneyPopup()
	{
		MenuManager.Instance.popupRef.ShowPopup( string.Empty , "You don't have enough stars, get more?" , PopupYesClicked , PopupNoClicked ,  PopUpType.YesNo , PopUpSize.Shrink , "Yes" , "No" , "Ok" ) ;
	}
	
	private void PopupYesClicked()
	{
		MenuManager.Instance.currentMenuState = MenuStates.MoreCoins ; //show the menu using throw mechanism
	}
	
	private void PopupNoClicked()
	{
		// Clears the popup flag first, because ContinueCountdownFinished does nothing while a
		// popup is shown.
		MenuManager.Instance.popupRef.isPopupShowing = false ;
		ContinueCountdownFinished() ;
	}
}
