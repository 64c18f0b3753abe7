/*
 * Drives the in-run HUD. It covers score and coin labels, bonus meters, run multipliers, power-up
 * buttons, wings, tutorial hints, achievement and high-score banners, and dust particles that
 * follow the player. ShowMenu rebuilds the HUD for a new or resumed run. It resets meters and
 * labels, hides optional widgets and keeps the buttons hidden until TweenFinished reveals them. On
 * resume it runs a countdown whose finish calls ResumeGame. A global double-tap handler uses
 * purchased wings as a resurrection power-up, but only while this HUD is the current menu during
 * play. Many widgets are shown with a Reset/Toggle/Play(true) sequence on their tweener and hidden
 * again by Invoke timers.
 */
using System;
using UnityEngine;

public class HUDMenuScript : Menu
{
		
	/// <summary>
	/// The tweener on this object, used to animate the HUD in when shown and reset when hidden.
	/// </summary>
	UITweener HUDMenuTweener ;
	/// <summary>
	/// Set true by ShowMenu. TweenFinished reveals the buttons only while it is true.
	/// </summary>
	bool isOpen ;
	public UITweener[] AllMenuButtons ;
	
	/// <summary>
	/// World position captured in InitializeMenu. HideMenu restores it after the open tween has
	/// moved the HUD.
	/// </summary>
	Vector3 defaultPosition ;
	
	bool activeFromMenu ; // used to check if menu was activeted from menu or was it on resume , if it was on resume then active wing sound should not play
	public ValueEditScript scoreCount ;
	public ValueEditScript coinsCount ;
	public ValueEditScript bonusMeter1 ;
	public ValueEditScript bonusMeter2 ;
	
	public UITweener bonusScore ; //this is the one that shows on bonus meter fill
	
	
	public GameObject dustParticles ;
	
	/// <summary>
	/// The single dust instance created in InitializeMenu. ShowMenu reparents it under the player.
	/// </summary>
	GameObject dustParticlesObj ;
	
	public CountDownScript CountDown ;
	
	public UITweener achivementTweener ;
	public UILabel achivementsMsgLable ;
	public UILabel tutorialMsg ;
	public UILabel tutorialFlyingMsg ;
	
	public GameObject tiledPhoneSprite ;
	public UITweener[] tutorialArrowsTweener ;
	public UITweener tutorialFlyingMsgTween ;
	
	public UITweener HighScoreObject ;
	
	public FlyingCoinGeneratorScript flyingCoinsObj ;
	
	public GameObject wingsSprite ;
	public GameObject boostSprite ;
	public GameObject megaBoostSprite ;
	
	public UpdateScaleScript scoresBGRef ;
	public UpdateScaleScript coinsBGRef ;
		
	
    public ValueEditScript objectiveMultiplier;
    public ValueEditScript thisRunMultiplier;
    public ValueEditScript multiplierGain;
	
	public int[] milestonesLimit ; // value at which player unlocks the multiplier sprates from 0 to 5
	/// <summary>
	/// Only cleared by ResetMeter here.
	/// </summary>
	int mileStoneCompleted ;
	int previousMilestone ;
		
	public Vector3 dustPosDefault ;
	public Vector3 dustPosOnTrip ;
	public Vector3 dustPosOnDeath ;
	
	// master multiplier UI
	public UISpriteAnimation multiplierBurnSprite ;
	public UISpriteAnimation multiplierFireWorkSprite ;
	
    string DebugInfo = " ";
	
	UILabel topTitle ;
	
	public GameObject SkipTutorialBtn ;
	
	/// <summary>
	/// SetScore moves this deadline forward by 2 seconds once it has passed. ShowMenu zeroes it so
	/// the first score update sets it.
	/// </summary>
	public float targetTimeToSendScoreToNP ;

	/// <summary>
	/// While true, double taps are dropped. IgnoreDoubleTouch sets it for one second.
	/// </summary>
	bool ignoreDoubleTap ;
	/// <summary>
	/// Set by ShowWings and cleared by disableWings. A double tap can use wings only while it is
	/// true.
	/// </summary>
	bool showingWings ;
	/// <summary>
	/// Scratch value shared by SetUtilities and CheckWings. It holds whatever the last of them
	/// computed.
	/// </summary>
	bool utilityTempStatusBool ;
	bool boostWasTrue ;
    protected override void InitializeMenu ()
	{
		// Registers under this ID with MenuManager and starts hidden. The tap handler and the dust
		// instance are set up here, once per menu object.
		ID = "HUDMenu" ;
		
		ignoreDoubleTap = false ;
		
		if( MenuManager.Instance != null )
		{
			MenuManager.Instance.AddMenu( ID, this );		
		}			
		NGUITools.SetActive( gameObject, false );	
		HUDMenuTweener = gameObject.GetComponent<UITweener>() ;
		if(tutorialFlyingMsg!=null)
			tutorialFlyingMsgTween = tutorialFlyingMsg.gameObject.GetComponent<UITweener>() ;
		defaultPosition = gameObject.transform.position ;
		
		FingerGestures.OnTap += FingerGestures_OnTap;
		
		dustParticlesObj = Instantiate( dustParticles ) as GameObject ;
		dustParticlesObj.SetActiveRecursively( false ) ;
		
		topTitle = HighScoreObject.gameObject.GetComponent<UILabel>() ;
	}
	private void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
	{
		// Only the second tap of a double tap counts, and only outside the window set by
		// IgnoreDoubleTouch.
		if(tapCount==2 && !ignoreDoubleTap)
		{
			Debug.Log ("Time Taken For Double Tap : "+(Time.time - GameManager.Instance.Player.SingleTapTime));
			OnDoubleTap(fingerPos);	
		}
	}
	private void OnDoubleTap(Vector2 fingerPos)
	{
		if(MenuManager.Instance.currentMenuState != MenuStates.HUD)
		return;
		// The double tap acts only while the game state is named "playingGame" and player input is
		// enabled.
		if(GameManager.Instance == null || GameManager.Instance.currentState == null || !(GameManager.Instance.currentState.Name == "playingGame") || !GameManager.Instance.PlayerController.enablePlayerInput)
			return ;
        // Needs purchased wings, wings currently shown, and no resurrection already active. Then
        // it grants the resurrection power-up with value 30 and records the wings as used.
        if(DataManager.Instance.CheckWings() && showingWings && !PowerUpsManager.Instance.IsRessurectionActivated)
		{
			SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ResurrectionUsed);
			PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection, 30);
		    DataManager.Instance.WingsUsed();
		    Debug.Log ("Double TAP recieved: Wings Used!");
		}
	}
	
	internal void IgnoreDoubleTouch ()
	{
		// Cancels any pending reset first, so repeated calls push the end of the one-second window
		// back instead of letting an earlier reset cut it short.
		CancelInvoke("ResetDoubleTap");
		ignoreDoubleTap = true;
		Invoke("ResetDoubleTap", 1);
	}
	
	void ResetDoubleTap()
	{
		ignoreDoubleTap = false;
	}
	
	public override void ShowMenu ()
	{
		targetTimeToSendScoreToNP = 0 ; // setting to sent score at interval

		// Marks that ShowWings is being reached from ShowMenu, so the wings sound is not played.
		activeFromMenu = true ;
		
		ResetMeter() ;
		// The dust follows the player. The offsets and rotation here are relative to the player
		// transform.
		dustParticlesObj.transform.parent = GameManager.Instance.Player.transform ;
		dustParticlesObj.transform.localPosition = new Vector3( 0.0f , 0.25f , -0.25f ) ;
		dustParticlesObj.transform.localEulerAngles = new Vector3( 0 , 180 , 0 ) ;
		
		SetThisRunMultiplier( DataManager.Instance.thisRunMultiplier ) ; 
		
		// Zeroes the score and coin labels. SetCoins at the end then rewrites the coins label with
		// the coins already collected.
		ResetStats() ;
		isOpen = true ;
		if( HUDMenuTweener != null )
		{			
			HUDMenuTweener.Toggle() ;
			HUDMenuTweener.Play( isOpen ) ;			
		}
		NGUITools.SetActive( gameObject, true );	
		
		// Runs after activation, because activating the HUD object activates every child,
		// including the tutorial and banner widgets.
		DisableObjectsNotNeeded() ;
		
		foreach(var item in AllMenuButtons)
		{
			// Buttons stay hidden until TweenFinished shows them once the open tween is done.
			item.gameObject.SetActiveRecursively( false ) ;
		}
		// On a resumed game the countdown runs before play continues.
		if(DataManager.Instance.isGameWasResumed)
		  StartCountDown() ;
		
		boostSprite.SetActiveRecursively( false ) ;
		megaBoostSprite.SetActiveRecursively( false ) ;
		
		// Wings are shown when SmokeAndMirrors has a purchaseAmount above zero. CheckWings, by
		// contrast, tests purchasedCount.
		if(DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount>0)
		{
			ShowWings();
		}
		SetCoins(GameManager.Instance.CoinsCollected);
	}
	
	public override void HideMenu ()
	{
		// Returns the HUD to the position saved at initialization and rewinds the tweeners, so the
		// next ShowMenu animates from the start.
		gameObject.transform.position = defaultPosition ;
		if( HUDMenuTweener != null )
		{
			HUDMenuTweener.Reset() ;
		}
		foreach(var item in AllMenuButtons)
			item.Reset() ;
		NGUITools.SetActive( gameObject, false );
	}
	
	public void DisableObjectsNotNeeded()
	{
		// Disable all the tutorial messages
		
		// ======================
		
		SkipTutorialBtn.SetActiveRecursively( false ) ;
		tutorialMsg.text = string.Empty ;
	    NGUITools.SetActive( multiplierGain.gameObject, false );
	    NGUITools.SetActive( CountDown.gameObject, false );
	    NGUITools.SetActive( tutorialMsg.gameObject, false );
	    NGUITools.SetActive( achivementsMsgLable.gameObject.transform.parent.gameObject, false );
	    NGUITools.SetActive( tutorialFlyingMsg.gameObject, false );
	    NGUITools.SetActive( tiledPhoneSprite.gameObject, false );
	    NGUITools.SetActive( HighScoreObject.gameObject, false );
	    NGUITools.SetActive( bonusScore.gameObject, false );
		NGUITools.SetActive( wingsSprite.gameObject , false ) ;
	    NGUITools.SetActive( multiplierBurnSprite.gameObject, false );
	    NGUITools.SetActive( multiplierFireWorkSprite.gameObject, false );

		
	    foreach( var item in tutorialArrowsTweener )
	    {
	        NGUITools.SetActive( item.gameObject, false );
	    }
		// ======================
	}

	
	public void SetUtilities()
	{
		// A boost button shows only if its utility has a purchasedCount above zero.
		utilityTempStatusBool = (DataManager.Instance.GetUtilityData( UtilitiesTypes.NinjaDash ).purchasedCount > 0) ? true : false ;
		NGUITools.SetActive( boostSprite.gameObject, utilityTempStatusBool ) ;
		boostWasTrue = utilityTempStatusBool ;
		
		utilityTempStatusBool = (DataManager.Instance.GetUtilityData( UtilitiesTypes.NinjaSprint ).purchasedCount > 0) ? true : false ;
		NGUITools.SetActive( megaBoostSprite.gameObject, utilityTempStatusBool ) ;
		
		// With both buttons shown, they sit at x = -100 and x = 100. With one or none shown, both
		// are centered at x = 0. The y and z positions are kept.
		if(boostWasTrue && utilityTempStatusBool)
		{
			boostSprite.gameObject.transform.localPosition = new Vector3(-100,boostSprite.gameObject.transform.localPosition.y,boostSprite.gameObject.transform.localPosition.z);
			megaBoostSprite.gameObject.transform.localPosition = new Vector3(100,megaBoostSprite.gameObject.transform.localPosition.y,megaBoostSprite.gameObject.transform.localPosition.z);
		}
		else
		{
			boostSprite.gameObject.transform.localPosition = new Vector3(0,boostSprite.gameObject.transform.localPosition.y,boostSprite.gameObject.transform.localPosition.z);
			megaBoostSprite.gameObject.transform.localPosition = new Vector3(0,megaBoostSprite.gameObject.transform.localPosition.y,megaBoostSprite.gameObject.transform.localPosition.z);
		}
	}

	#region Multiplier/Master Multiplier

	// recently created methods
	public void ShowMultiplierBurn( bool disableAfterDelay = true )
	{
	    // When disableAfterDelay is true, the burn hides itself after 0.5 seconds. Otherwise it
	    // stays until DisableMultiplierBurn is called.
	    multiplierBurnSprite.gameObject.SetActiveRecursively( true );
		if( disableAfterDelay )
	    	Invoke( "DisableMultiplierBurn" , 0.5f ) ;
	}
	
	public void DisableMultiplierBurn()
	{
	    multiplierBurnSprite.gameObject.SetActiveRecursively( false );
	}
	
	public void SetObjectiveMultiplier( int value ) // sets objective multiplier
	{
		// For example, a value of 3 displays "3x+".
		objectiveMultiplier.SetValue( value.ToString() + "x" + "+" ) ;
	}
	
	
	public void DisableMultiplierFireWork()
	{
		NGUITools.SetActive( multiplierFireWorkSprite.gameObject, false );
	}
	
	public void SetThisRunMultiplier( int value ) 
	{
		thisRunMultiplier.SetValue( value.ToString() ) ;
		
		// Every update of the run multiplier flashes the firework sprite for 0.75 seconds.
		NGUITools.SetActive( multiplierFireWorkSprite.gameObject, true ) ;
		Invoke( "DisableMultiplierFireWork" , 0.75f ) ;
	}
	
	public void ResetThisRunMultiplier( ) // resets the multiplier
	{
		// SendMessage with DontRequireReceiver gives no error if nothing on the object handles
		// ResetValue.
		thisRunMultiplier.SendMessage( "ResetValue" , SendMessageOptions.DontRequireReceiver ) ;
	}
	
	

	public void ShowMultiplierGain()
	{
		NGUITools.SetActive( multiplierGain.gameObject, true );
		multiplierGain.SetValue( "+1" ) ;
	}
	#endregion
	
	public void ShowWings()
	{
		showingWings = true;
		// The sound plays only when wings are owned and the call did not come from ShowMenu. The
		// flag is then cleared, so later calls can play it.
		if(CheckWings() && !activeFromMenu) // condition added because this function is called from resume also and if condition true at that time then it will playback the wings sound which is undesired in that case
			DataManager.Instance.Play_ActiveWingsSound() ;
		activeFromMenu = false ; // condition added because this function is called from resume also and if condition true at that time then it will playback the wings sound which is undesired in that case
		// The wings sprite is visible only if CheckWings reports purchased wings, even though
		// showingWings was set to true above.
		NGUITools.SetActive( wingsSprite.gameObject , CheckWings()) ;
	}
	
	public bool CheckWings()
	{
        utilityTempStatusBool = ( DataManager.Instance.GetUtilityData( UtilitiesTypes.SmokeAndMirrors ).purchasedCount > 0 ) ? true : false ;
		return utilityTempStatusBool ;
	}
	
	public void disableWings()
	{
		showingWings = false;
		NGUITools.SetActive( wingsSprite.gameObject , false ) ;
	}
	
	public void StartCountDown()
	{
		CountDown.gameObject.SetActiveRecursively( true ) ;
		SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.CountDown);
		CountDown.StartCountDown() ;
		// ResumeGame runs when the countdown finishes. It resumes the game and clears
		// isGameWasResumed.
		CountDown.CountDownFinishedDelegate += ResumeGame ; // adding method to delegate
	}
	
	private void ResumeGame()
	{
		DataManager.Instance.ResumeGame() ;
		DataManager.Instance.isGameWasResumed = false ;
	}
	
	/// <summary>
	/// Sets the Score of the player.
	/// </summary>
	/// <param name="val">Score to set</param>
	public void SetScore( int val )
	{
		// Moves the deadline to now + 2 seconds only once it has passed, so it changes at most
		// once every 2 seconds.
		if( targetTimeToSendScoreToNP < Time.realtimeSinceStartup )
		{
			targetTimeToSendScoreToNP = Time.realtimeSinceStartup + 2 ;
		}
		
		scoreCount.SetValue( val.ToString() ) ;
		// The background width grows with the number of digits. A score of 12345 makes it five
		// times its original x scale.
		scoresBGRef.UpdateXScale( scoresBGRef.orignalScale.x * val.ToString().Length ) ;
	}
	
	public void SetCoins( int val )
	{
		coinsCount.SetValue( val.ToString() ) ;
		coinsBGRef.UpdateXScale( coinsBGRef.orignalScale.x * val.ToString().Length ) ;

        // Meter 1 shows the filled fraction of the bonus meter. Meter 2 shows the streak in
        // quarters, so a streak of 2 shows 0.5. MeterMaxValue must be non-zero, because the
        // integer modulo below divides by it.
        bonusMeter1.SetValue((float)BonusMeter.Instance.MeterFilledValue / (float)BonusMeter.Instance.MeterMaxValue);
        bonusMeter2.SetValue(BonusMeter.Instance.MeterFillStreak / 4.0f);

        // The multiplier rises whenever the filled value is an exact multiple of the maximum and
        // the streak is non-zero. With a maximum of 10, a filled value of 20 and a streak of 1, it
        // fires.
        if (BonusMeter.Instance.MeterFilledValue % BonusMeter.Instance.MeterMaxValue == 0 && BonusMeter.Instance.MeterFillStreak != 0) // check for value of meter 2 has been removed, as it makes combination of 4 by 4 , as any number multiplied by 4 will have no remainder
        {
            DataManager.Instance.thisRunMultiplier++ ;
            ShowMultiplierGain();
        }
	}
	
	public void ShowBonusScore( int val )
	{
		NGUITools.SetActive( bonusScore.gameObject, true );
		bonusScore.SendMessage( "SetValue", val.ToString() , SendMessageOptions.DontRequireReceiver );
		// Reset, Toggle, then Play(true) replays the tween from its start each time. The same
		// sequence is used for the banners and arrows below.
		bonusScore.Reset() ;
		bonusScore.Toggle();
		bonusScore.Play( true );
	}
	
	public void ShowHighScore()
	{
		// Skipped when the previous menu was ContinueMenu, so a continued run does not show the
		// high-score banner again.
		if( MenuManager.Instance.previousMenuState == MenuStates.ContinueMenu )
			return ; // means on Restart it the game , the HIGH should NOT show up, as it makes it look like the player set the high score while playing again
		
		topTitle.text = "*High Score*" ;
		NGUITools.SetActive( HighScoreObject.gameObject, true );
		
		HighScoreObject.Reset() ;
		HighScoreObject.Toggle();
		HighScoreObject.Play( true );
	}
	
	public void ShowFriendMakerTitle( string FriendName )
	{
		// Shares the high-score label and tween, so this title replaces any high-score text on
		// screen.
		topTitle.text =  "You passed\n" + FriendName + "!"   ;
		NGUITools.SetActive( HighScoreObject.gameObject, true );
		
		HighScoreObject.Reset() ;
		HighScoreObject.Toggle();
		HighScoreObject.Play( true );
	}
	
	public void ShowAchievmentMsg( string textToShow )
	{
		SoundsManager.Instance.PlayMenuSoundEffects( SoundsManager.LevelSoundsEnum.MileMarker ) ;
		achivementsMsgLable.text = textToShow ;
		NGUITools.SetActive( achivementTweener.gameObject, true );

		achivementTweener.Reset() ;
		achivementTweener.Toggle() ;
		achivementTweener.Play( true ) ;
	}
	
	// Tutorial Methods
	public void ShowTutorialFlyingMsg( string textToShow )
	{
		// Tutorial hints appear only while the tutorial is on. The ShowTutorialEndOnSkip overloads
		// skip this check so the closing message can still show after a skip.
		if(DataManager.Instance.isTutorialOn)
		{
			NGUITools.SetActive( tutorialFlyingMsg.gameObject, true );
			tutorialFlyingMsg.text = textToShow ;
			tutorialFlyingMsgTween.Reset() ;
			tutorialFlyingMsgTween.Toggle() ;
			tutorialFlyingMsgTween.Play( true ) ;
		}
	}
	
	public void ShowTutoiralMsg( string textToShow )
	{
		if(DataManager.Instance.isTutorialOn)
		{
			Debug.Log( "ShowTutorialMsgCalled" ) ;
			NGUITools.SetActive( tutorialMsg.gameObject, true );
			tutorialMsg.text = textToShow ;
		}
	}
	
	public void ShowTutorialEndOnSkip( string textToShow )
	{
		NGUITools.SetActive( tutorialMsg.gameObject, true );
		tutorialMsg.text = textToShow ;
	}
	
	public void ShowTutorialEndOnSkip( string textToShow , float timeToShow )
	{
		// Cancels the pending hide first, so only the newest message's timer decides when the
		// label disappears.
		CancelInvoke( "DisableTutorialMsg" ) ;
		ShowTutorialEndOnSkip( textToShow ) ;
		Invoke( "DisableTutorialMsg" , timeToShow )	 ;
	}
	
	public void ShowTutoiralMsg( string textToShow , float timeToShow )
	{
		if(DataManager.Instance.isTutorialOn)
		{
			CancelInvoke( "DisableTutorialMsg" ) ;
			ShowTutoiralMsg( textToShow ) ;
			Invoke( "DisableTutorialMsg" , timeToShow )	 ;
		}
	}
	
	void DisableTutorialMsg()
	{
		NGUITools.SetActive( tutorialMsg.gameObject, false );
	}
	
	public void ShowArrow( TutorialArrowsOptions ArrowToShow )
	{
		if(DataManager.Instance.isTutorialOn)
		{
			Debug.Log( "HudMenuScript::ShowArrow:ArrowToShow : " + ArrowToShow ) ;
			
			// The enum value is used as an index. tutorialArrowsTweener needs an entry at each
			// TutorialArrowsOptions value passed in.
			UITweener tempArrowUsedForTweening = tutorialArrowsTweener[ ( int ) ArrowToShow ] ;
			NGUITools.SetActive( tempArrowUsedForTweening.gameObject, true );
			tempArrowUsedForTweening.Reset() ;
			tempArrowUsedForTweening.Toggle() ;
			tempArrowUsedForTweening.Play( true ) ;
		}
	}
	
	public void ShowTiledPhone()
	{
		if(DataManager.Instance.isTutorialOn)
		{
			NGUITools.SetActive( tiledPhoneSprite.gameObject, true );
		}
	}
	
	// Dust Methods
	
	public void ShowDust( DustCategories type )
	{
		// A pending DisableDust is cancelled first, so the new request's timing applies. OnSlide
		// stays on until another call hides it. OnJump and OnTrip last 0.5 seconds. OnDeath
		// appears after 0.25 seconds and is hidden at 1 second.
		CancelInvoke( "DisableDust" ) ;
		switch( type )
		{
			case DustCategories.OnSlide:
				dustParticlesObj.transform.localPosition = dustPosDefault ;
				EnableDust() ;
				break ;
				
			case DustCategories.OnJump:
				dustParticlesObj.transform.localPosition = dustPosDefault ;
				EnableDust() ;
				Invoke( "DisableDust" , 0.5f ) ;
				break ;
				
			case DustCategories.OnTrip:
				dustParticlesObj.transform.localPosition = dustPosOnTrip ;
				EnableDust() ;
				Invoke( "DisableDust" , 0.5f ) ;
				break ;
				
			case DustCategories.OnDeath:
				dustParticlesObj.transform.localPosition = dustPosOnDeath ;
				Invoke( "EnableDust" , 0.25f ) ;
				Invoke( "DisableDust" , 1.0f ) ;
				break ;
		}
	}
	
	/// <summary>
	/// Enables the dust partiacles
	/// </summary>
	public void EnableDust()
	{
		// Only changes the object when its state would change, which avoids a recursive activation
		// call every time.
		if( !dustParticlesObj.active )
		{
			dustParticlesObj.SetActiveRecursively(true) ;
		}
	}
	/// <summary>
	/// Disables the dust particles
	/// </summary>
	public void DisableDust()
	{
		if( dustParticlesObj.active )
		{
			dustParticlesObj.SetActiveRecursively( false ) ;
		}
	}
	
	
	public void ResetMeter()
	{
		bonusMeter1.SetValue( 0.0f ) ;
		bonusMeter2.SetValue( 0.0f ) ;
		// Only the meter displays and milestone fields are cleared here. The values held by
		// BonusMeter.Instance are not touched.
		mileStoneCompleted = 0 ;
		previousMilestone = 0 ;
	}
	
	public void ShowFlyingCoin( CoinSpawner.CoinSpawnerLevels CoinLevel )
	{
	    // The coin level is passed as an int to the handler named InstantiateCoin on the
	    // flying-coin object, if one exists.
	    flyingCoinsObj.gameObject.SendMessage( "InstantiateCoin" , (int)CoinLevel , SendMessageOptions.DontRequireReceiver );
	}

	private void TweenFinished()
	{
		// Shows and plays the button tweens only when the HUD is opening.
		if(isOpen)
		{
			foreach(var item in AllMenuButtons)
			{
				item.gameObject.SetActiveRecursively( true ) ;
				item.enabled =  true ;
                item.Play( true ) ;
			}
		}
		else
		{
			
		}
	}

	TranslatePositionScript _achievementTranslatePosition;
	public TranslatePositionScript achievementTranslatePosition
	{
		get
		{
			// Looked up once on first access and cached afterward.
			if(_achievementTranslatePosition == null)
			{
				_achievementTranslatePosition = achivementTweener.gameObject.GetComponent<TranslatePositionScript>();
			}

			return _achievementTranslatePosition;
		}
	}

	private void ResetStats()
	{
		scoreCount.SetValue( "0" ) ;
		coinsCount.SetValue( "0" ) ;
	}
	
	public override void DrawDebugGUI ()
	{
	}
	
	#region UI Input Methods
	void PauseButtonClicked()
	{
		// Every HUD button first briefly blocks shuriken throws, so a button tap is not also read
		// as a throw.
		GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
		// Pausing is allowed only when DataManager permits it. The background sound is paused
		// before the menu state changes to PauseMenu.
		if( MenuManager.Instance != null && DataManager.Instance.canShowPauseMenu )
		{
			DebugInfo = "BackBtnClicked" ;
			DataManager.Instance.Pause_BGSound() ; // to pause the bg sound
			DataManager.Instance.Play_ButtonClickSound() ;  // to play the click sound
			MenuManager.Instance.currentMenuState = MenuStates.PauseMenu ;
		}
	}
	
	void BoostClicked()
	{
		GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
		Debug.Log("HudMenuScript::BoostClicked");
		if(DataManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound() ;  // to play the click sound
			DataManager.Instance.BoostUsed();
			AchievementManager.Instance.SetAchievmentCompleted("Use a Ninja Dash Powerup");
			// Both boost buttons are hidden after either one is used, and the enemies handler is
			// reset.
			NGUITools.SetActive( boostSprite.gameObject, false ) ;
			NGUITools.SetActive( megaBoostSprite.gameObject, false ) ;
			EnemiesHandlerScript.Instance.Reset();
		}
	}
	
	void MegaBoostClicked()
	{
		GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
		Debug.Log("HudMenuScript::MegaBoostClicked");
		if(DataManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound() ;  // to play the click sound
			DataManager.Instance.MegaBoostUsed();
			NGUITools.SetActive( boostSprite.gameObject, false ) ;
			NGUITools.SetActive( megaBoostSprite.gameObject, false ) ;
			EnemiesHandlerScript.Instance.Reset();
		}
	}
	
	private void SkipTutorialButtonClicked()
	{
		GameManager.Instance.Player.DisableShurikanThrowForSometime() ;
		TutorialManager.Instance.SkipTutorial() ;
		tutorialMsg.gameObject.SetActiveRecursively(false);
		tutorialFlyingMsg.gameObject.SetActiveRecursively(false);
		tiledPhoneSprite.gameObject.SetActiveRecursively(false);
		for(int i=0;i < tutorialArrowsTweener.Length;i++)
		{
			tutorialArrowsTweener[i].gameObject.SetActiveRecursively(false);
		}
		// The skip message is shown for 2 seconds. The player runs in auto mode for the same 2
		// seconds, until ResetAutoRun turns it off.
		ShowTutorialEndOnSkip( "Good Luck\nNow You are\nready To Play" , 2 ) ;		
		GameManager.Instance.RunInAutoMode = true ;
		Invoke( "ResetAutoRun" , 2.0f ) ;
	}	
	
	private void ResetAutoRun()
	{
		GameManager.Instance.RunInAutoMode = false ;
	}
	
	#endregion
}
