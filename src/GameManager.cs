using UnityEngine;

/// <summary>
/// Starts the game (loading, menus, game scene, stats, cut scene), holds the player,
/// runs each run (clock, difficulty, score, coins), pauses it and ends it.
/// States: "ShowingMenu", "playingGame" and "playingTutorial".
/// </summary>
public class GameManager : StateImplementor {

	#region singleton instance
	private static GameManager instance = null;

	public static GameManager Instance {
		get {
			if ( instance == null ) {
				instance = FindObjectOfType( typeof( GameManager ) ) as GameManager;
			}
			return instance;
		}
	}
	#endregion

	public bool isLowEndDevices = false;
	public int indexOfNinjacelerator;
	public int MinNumberOfDeathsForReview;
	public string AnalyticsConsole = string.Empty;

	State showingMenu = new State( "ShowingMenu" );
	State playingGame = new State( "playingGame" );
	State playingTutorial = new State( "playingTutorial" );

	bool isPaused;
	bool cutSceneInitialized;
	bool retryLesson;
	int bonusScore;

	#region Player
	public PlayerController PlayerController { get; set; }
	public Playr Player { get; set; }
	public GameObject PlayerGO { get; set; }
	public FollowCam mainCamera { get; set; }
	public int SelectedPlayerIndex { get; set; }

	public GameObject GetPlayerGO() {
		return PlayerGO;
	}

	public void SendMessageToPlayer( string methodName, object value ) {
		PlayerGO.SendMessage( methodName, value );
	}
	#endregion

	#region Run
	public DataForAchievementsProgress DataForAchievementsProgress { get; set; }
	public int CoinsCollected { get; private set; }
	public int CoinsSpawnedInLevel { get; set; }
	public float TimerTimeInSeconds { get; private set; }
	public bool DoubleCoins { get; set; }
	public bool HighScoreWasAchived { get; set; }
	public bool ChartboostDeathPopupHasShowed { get; set; }
	public bool RunInAutoMode { get; set; }
	public bool enableDeathTrigger { get; set; }
	public bool tutorialAlreadyRunning { get; set; }

	public int LevelScore {
		get {
			return ( int )PlayerController.LevelDistanceScore + bonusScore;
		}
	}

	public int GetMutiplier() {
		return StatsManager.Instance.Multiplier;
	}

	public void AddCoin( int value ) {
		CoinsCollected += DoubleCoins ? value * 2 : value;
		DataManager.Instance.SetCoins( CoinsCollected );
	}

	public void AddBonusScore( int value ) {
		bonusScore += value;
	}
	#endregion

	protected override void Start() {
		base.Start();
		DataForAchievementsProgress = new DataForAchievementsProgress();
		StatsManager.Instance.GetStatsFromPlayerPrefs();
		DoubleCoins = DataManager.Instance.isNinjacelerateDone;
		LoadingManager.instance.StartLoading();
		LoadGameSceneWithProgressScript.Instance.LoadGameScene();
	}

	protected override void SetupStateHandlers() {
		base.SetupStateHandlers();
		playingGame.Update = Playing_Update;
		playingTutorial.Update = Playing_Update;
	}

	protected override void Update() {
		base.Update();
		// reading isGameSceneLoaded closes the loading screen once the game scene and the settings are loaded
		if ( !cutSceneInitialized && LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded ) {
			cutSceneInitialized = true;
			CutSceneCameraScript.instance.InitializeCutScene();
			CutSceneCameraScript.instance.AddDelegateOnBeginState( CutSceneCameraScript.CutSceneState.RunStartMaxPosition, CutSceneCameraScript.instance.PlayRunMaxToCameraPos );
		}
		if ( retryLesson ) {
			retryLesson = false;
			StartLevel();
		}
	}

	void Playing_Update() {
		if ( !isPaused ) {
			TimerTimeInSeconds += Time.deltaTime;
			DifficultyManager.Instance.Update( PlayerController.DistanceTravelled );
		}
		DataManager.Instance.SetScore( LevelScore );
	}

	/// <summary>
	/// Called by LoadingManager once the menus are initialized: opens the main menu.
	/// </summary>
	public void LoadingCompleted() {
		UpdateStateToShowingMenu();
	}

	public void UpdateStateToShowingMenu() {
		if ( PlayerGO != null ) {
			SegmentsGenerator.Instance.StopSegmentGeneration();
		}
		UpdateState( showingMenu );
		MenuManager.Instance.openMainMenu();
	}

	public void PlayStartRunCutScene() {
		CutSceneCameraScript.instance.PlayRunStartAnimation();
	}

	/// <summary>
	/// Starts a run, or the tutorial when it is on: sets the first difficulty level, builds the track from its start, puts the player on it and resets the run's counters, bonus meter and effects.
	/// </summary>
	public void StartLevel() {
		bool tutorial = DataManager.Instance.isTutorialOn;
		DifficultyManager.Instance.Init();
		if ( tutorial ) {
			tutorialAlreadyRunning = true;
			UpdateState( playingTutorial );
			TutorialManager.Instance.Init();
		} else {
			UpdateState( playingGame );
		}

		CoinsCollected = 0;
		bonusScore = 0;
		CoinsSpawnedInLevel = 0;
		TimerTimeInSeconds = 0;
		DataForAchievementsProgress = new DataForAchievementsProgress();
		BonusMeter.Instance.ResetMeterLevel();
		DataManager.Instance.ResetMultiplier();
		MenuManager.Instance.hudRef.SetThisRunMultiplier( DataManager.Instance.thisRunMultiplier );
		PowerUpEffectManager.instance.ClearAllEffects();

		PlayerController.DistanceTravelled = 0;
		SegmentsGenerator.Instance.Reset();
		if ( tutorial ) {
			PlayerGO.transform.position = SegmentsGenerator.Instance.Init( SegmentsGenerator.GenerationModes.Sequential, TutorialManager.Instance.CurrentLessonIndex );
		} else {
			PlayerGO.transform.position = SegmentsGenerator.Instance.Init();
		}
		PlayerController.Init();
		PlayerController.enablePlayerInput = true;
		SegmentsGenerator.Instance.StartSegmentGeneration();

		DataManager.Instance.SetCoins( CoinsCollected );
		MenuManager.Instance.hudRef.SetUtilities();
	}

	public void RestartLevel() {
		StartLevel();
	}

	public void SwitchToNormalGame() {
		UpdateState( playingGame );
		SegmentsGenerator.Instance.generationMode = SegmentsGenerator.GenerationModes.Random;
	}

	/// <summary>
	/// The player died: in the tutorial the lesson is played again on the next frame; otherwise the run is recorded and the game over menus open.
	/// </summary>
	public void EndGame() {
		if ( currentState == playingTutorial ) {
			if ( !retryLesson ) {
				retryLesson = true;
				TutorialManager.Instance.ResetCurrentLesson();
			}
			return;
		}

		int distance = ( int )PlayerController.DistanceTravelled;
		DataManager.Instance.SetRecentRunScore( LevelScore );
		DataManager.Instance.SetRecentRunDistance( distance );
		DataManager.Instance.SetRecentRunCoins( CoinsCollected );
		DataManager.Instance.SetDeathDetail( DifficultyManager.Instance.currentLevel.LevelName );
		DataManager.Instance.UpdateHighScore( LevelScore );

		StatsManager.Instance.UpdateTotalGold( CoinsCollected );
		StatsManager.Instance.UpdateMostCoinsPicked( CoinsCollected );
		StatsManager.Instance.UpdateLongestRun( distance );
		StatsManager.Instance.UpdateTotalDistanceCovered( distance );
		StatsManager.Instance.UpdateTotalGamesPlayed( 1 );
		StatsManager.Instance.SaveStatsToPlayerPrefs();

		DataManager.Instance.DeathCounter++;
		AchievementManager.Instance.UpdateAchievements();
		DataManager.Instance.ShowResetMenu();
	}

	void OnGUI() {
		if ( MenuManager.Instance.ShowDebugGUI && MenuManager.Instance.CurrentMenu != null ) {
			MenuManager.Instance.CurrentMenu.DrawDebugGUI();
		}
	}

	#region Pause
	public bool IsPaused() {
		return isPaused;
	}

	/// <summary>
	/// Pauses the run: the player's animation and input, and the power-ups' timers. DataManager passes true at game over.
	/// </summary>
	public void PauseGame( bool isGameOver = false ) {
		if ( !isPaused ) {
			isPaused = true;
			if ( PlayerGO != null ) {
				PlayerGO.SendMessage( "Pause" );
			}
			if ( PowerUpsManager.Instance != null ) {
				PowerUpsManager.Instance.Pause();
			}
		}
	}

	public void UnpauseGame() {
		if ( isPaused ) {
			isPaused = false;
			if ( PlayerGO != null ) {
				PlayerGO.SendMessage( "Unpause" );
			}
			if ( PowerUpsManager.Instance != null ) {
				PowerUpsManager.Instance.UnPause();
			}
		}
	}
	#endregion
}
