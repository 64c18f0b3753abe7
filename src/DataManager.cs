/*
 * A scene-wide MonoBehaviour singleton that stores the player's settings and progress in
 * PlayerPrefs and passes game actions on to GameManager, MenuManager, StatsManager, SoundsManager
 * and the other managers. Most saved values are loaded the first time they are read, kept in a
 * backing field, and written back with PlayerPrefs.Save when set. The utility, power-up and
 * character tables each use a cursor field (currentType, currentPowerUpType, selectedCharacter)
 * that picks which entry the table property returns, so callers set the cursor before they read.
 * Writes go to the entry named by the value's own type. Awake can wipe all saved data before it
 * loads the upgrade flag.
 */
using UnityEngine;
using System;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// When ticked in the inspector, Awake deletes every PlayerPrefs key on each start, so every
    /// lazily loaded value below falls back to its default.
    /// </summary>
    public bool ClearAllSavedData = false;

    public bool canShowPauseMenu = true;

	/// <summary>
	/// Cleared by ResumeGame.
	/// </summary>
	public bool isGameWasResumed = false;

	private bool _isGamePaused = false;

	/// <summary>
	/// Backing field for isTutorialOn; it only holds the saved state after the first get has run.
	/// </summary>
	private bool _isTutorialOn = false;
	
	
    #region Instance
    /// <summary>
    /// Found lazily with FindObjectOfType; the lookup repeats on each access until an instance
    /// exists, and Instance returns null if the scene has none.
    /// </summary>
    private static DataManager _instance = null;
    public static DataManager Instance
    {
        get
        {
			if (_instance == null)
            {
				_instance = FindObjectOfType(typeof(DataManager)) as DataManager;
            }
            return _instance;
        }
    }
    #endregion
	

    /// <summary>
    /// Saved data is wiped before it is loaded, so GetAllSavedData sees the cleared state.
    /// </summary>
    void Awake()
    {
        if (ClearAllSavedData) {
            PlayerPrefs.DeleteAll();
        }
       GetAllSavedData();
    }

	/// <summary>
	/// Only the upgrade flag is loaded eagerly: a stored 1 means true, and any other value or a
	/// missing key means false.
	/// </summary>
	void GetAllSavedData() {
		if(PlayerPrefs.HasKey("UpgradeOncePurchased") && PlayerPrefs.GetInt("UpgradeOncePurchased") == 1) {
			_UpgradeOncePurchased = true;
		}else{
			_UpgradeOncePurchased = false;
		}
	}

	#region GameOptions

    /// <summary>
    /// The setter calls GameManager even when the value does not change, so assigning true twice
    /// pauses twice.
    /// </summary>
    public bool isGamePaused
    {
        get
        {
            return _isGamePaused;
        }
        set
        {
			_isGamePaused = value;
			if(value) {
				GameManager.Instance.PauseGame();
			}else{
				GameManager.Instance.UnpauseGame();				
			}
        }
    }

    /// <summary>
    /// Clearing isHighScoreWasDone lets SetScore show the new high score banner again in the next
    /// run, and the cutscene is started before the level restarts.
    /// </summary>
    public void ResetGame()
    {
		isHighScoreWasDone = false;
        GameManager.Instance.PlayStartRunCutScene();
		GameManager.Instance.RestartLevel();
    }

	public void ResumeGame() {

		// Goes through the isGamePaused setter, so GameManager.UnpauseGame is called as well.
		isGamePaused = false;
		isGameWasResumed = false;
		Debug.Log("DataManager::ResumeGame Called");
	}
	
	/// <summary>
	/// Does nothing when no MenuManager is present.
	/// </summary>
	public void ShowPauseMenu() {
		if (MenuManager.Instance != null)
			MenuManager.Instance.currentMenuState = MenuStates.PauseMenu;
	}

    /// <summary>
    /// Run values are read live from GameManager and are not cached here.
    /// </summary>
    public float thisRunScore
    {
        get
        {
            return GameManager.Instance.LevelScore;
        }
    }

    public float thisRunCoins
    {
        get
        {
			return GameManager.Instance.CoinsCollected;
        }
    }

    public float thisRunDistance
    {
        get
        {				
		// Needs a player object: when controller is null this access throws a
		// NullReferenceException.
		return controller.DistanceTravelled;
        }
    }

	/// <summary>
	/// Cached PlayerController; it stays null, and is looked up again on each get, until
	/// GameManager.PlayerGO has the component.
	/// </summary>
	PlayerController _controller = null;
	public PlayerController controller {
		get
		{
			// Once set, the cached reference is returned without checking PlayerGO again.
			if(
				_controller == null && 
				GameManager.Instance.PlayerGO != null && 
				GameManager.Instance.PlayerGO.GetComponent<PlayerController>() != null
			) {
				_controller = GameManager.Instance.PlayerGO.GetComponent<PlayerController>();
			}
			
			return _controller;
		}
	}
	
   

    /// <summary>
    /// The pending invoke is cancelled before the segments are reset; SegmentsGenerator may be
    /// absent, but CutSceneCameraScript.instance must exist.
    /// </summary>
    public void OpenMainMenu()
    {		
		CancelInvoke("disableStartSegmentAfterTime");
		if(SegmentsGenerator.Instance != null) {
			SegmentsGenerator.Instance.Reset();
		}							
		CutSceneCameraScript.instance.UpdateToMenu();
        GameManager.Instance.UpdateStateToShowingMenu();
    }

    #endregion


    #region SensitivityValue

	/// <summary>
	/// The getter reads PlayerPrefs on every call, so this field mainly serves the setter's change
	/// check.
	/// </summary>
	float _sensitivityValue = -1f;
    
	public float SensitivityValue {
    	get {
			// A missing key is filled with the default 1 and saved right away, so later reads find
			// it.
			if( PlayerPrefs.HasKey("sensitivityValue") ) {
				_sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue");
			}else{
				_sensitivityValue = 1f;
				PlayerPrefs.SetFloat("sensitivityValue",_sensitivityValue);
				PlayerPrefs.Save();
			}
			
			return _sensitivityValue;
		}
		set
		{
			// Compares with the cached field, so a set before any get (field still -1) always
			// writes.
			if(_sensitivityValue != value ) {
			 		_sensitivityValue = value;
					PlayerPrefs.SetFloat("sensitivityValue",_sensitivityValue);
					PlayerPrefs.Save();
					
					Debug.Log("DataManager::sensitivityValue:Set : " + value);
			}
		}
	}

	/// <summary>
	/// The key is spelled "musicVolumn"; changing it would lose values already saved under it.
	/// </summary>
	float _musicValue = -1f;
    
    public float MusicValue
    {
        get
        {
			if( PlayerPrefs.HasKey("musicVolumn") ) {
				_musicValue = PlayerPrefs.GetFloat("musicVolumn");
			}else{
				
				// The music volume defaults to 0.5.
				_musicValue = 0.5f;
				PlayerPrefs.SetFloat("musicVolumn",_musicValue);
				PlayerPrefs.Save();
			}
			// Each read also pushes the volume into SoundsManager, so reading MusicValue applies
			// it.
			SoundsManager.Instance.musicVolume = _musicValue;
            return _musicValue;
        }
        set
        {
			if(_musicValue != value ) {
			 		_musicValue = value;
					PlayerPrefs.SetFloat("musicVolumn",_musicValue);
					PlayerPrefs.Save();
					SoundsManager.Instance.musicVolume = value;
					Debug.Log("DataManager::MusicValue:Set : " + value);
			}
        }
    }

	float _soundValue = -1f;
    
    public float SoundValue
    {
        get
        {
			// Same pattern as MusicValue, with a default of 1 and the sound effects volume as the
			// target.
			if( PlayerPrefs.HasKey("soundVolumn") ) {
				_soundValue = PlayerPrefs.GetFloat("soundVolumn");
			}else{
							
				_soundValue = 1f;
				PlayerPrefs.SetFloat("soundVolumn",_soundValue);
				PlayerPrefs.Save();
			}
			SoundsManager.Instance.soundEffectsVolume = _soundValue;
			
            return _soundValue;
        }
        set
        {
			if(_soundValue != value ) {
			 		_soundValue = value;
					PlayerPrefs.SetFloat("soundVolumn",_soundValue);
					PlayerPrefs.Save();
					SoundsManager.Instance.soundEffectsVolume = value;
					Debug.Log("DataManager::SoundValue:Set : " + value);
			}
        }
    }

	/// <summary>
	/// True until the first get has decided the tutorial state from PlayerPrefs.
	/// </summary>
	bool _isTutorialGetFirstTime = true;
    
    public bool isTutorialOn
    {
        get
        {
			if(_isTutorialGetFirstTime) {
				// Only whether the key exists matters, not its stored value.
				if( PlayerPrefs.HasKey("firstRunTutorialIsDone") ) {
					_isTutorialOn = false;
				}else{
					_isTutorialOn = true;
				}
				
				// If the setter runs before the first get, this first get still replaces that
				// value with the saved state.
				_isTutorialGetFirstTime = false;
			}
			return _isTutorialOn;
        }
        set
        {
			// Only kept in memory; FirstTimeTutorialCompleted is what writes the completion key.
			_isTutorialOn = value;

			// Turning the tutorial off tells TutorialManager to cancel, if it exists.
			if(!_isTutorialOn && TutorialManager.Instance != null) {
				TutorialManager.Instance.TutorialCancelled();
			}
			
			Debug.Log("DataManager::isTutorialOn:Set : " + value);
        }
    }
	
	
    /// <summary>
    /// Held only in memory, so it returns to true on every launch.
    /// </summary>
    bool _isFriendMarkerOn=true;
    public bool isFriendMarkerOn
    {
        get
        {
            return _isFriendMarkerOn;
        }
        set
        {
			_isFriendMarkerOn = value;			
			Debug.Log("DataManager::isFriendMarkerOn:Set : " + value);
        }
    }

	


    public void FirstTimeTutorialCompleted()
    {
		// The key is written before the setter runs, so the tutorial stays off on later launches.
		PlayerPrefs.SetInt("firstRunTutorialIsDone",1);
		PlayerPrefs.Save();
		isTutorialOn = false;
    }

	/// <summary>
	/// If the tutorial was turned off this session but never marked done, it is recorded as done so
	/// it won't start again.
	/// </summary>
	public void CheckIfPlayerCancledTutorial() {
		if(!PlayerPrefs.HasKey("firstRunTutorialIsDone") && !isTutorialOn) {
			FirstTimeTutorialCompleted();
		}
	}
    #endregion


	#region Store Related
	/// <summary>
	/// -1 marks the count as not loaded yet.
	/// </summary>
	int _totalGamesPlayed = -1;
    public int totalGamesPlayed
    {
		get
		{
			if( _totalGamesPlayed == -1) {
				if(PlayerPrefs.HasKey("TotalGamesPlayedKey")) {
					_totalGamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayedKey");
				}else{
					// Goes through the setter; because the field is still -1, the setter saves 0
					// to PlayerPrefs.
					totalGamesPlayed = 0;
				}
			}
			
			return _totalGamesPlayed;
        }
        set
        {
			// Skips the write when the value is unchanged.
			if(_totalGamesPlayed != value) {
					_totalGamesPlayed = value;
					PlayerPrefs.SetInt("TotalGamesPlayedKey",_totalGamesPlayed);
					PlayerPrefs.Save();
			}
        }
    }
	
	/// <summary>
	/// Gets the remaining amount of coins
	/// </summary>
	public int GetRemainingCoins() {
		
		return StatsManager.Instance.TotalGoldCoins;
	}
	
	/// <summary>
	/// Gets the multiplier at which the coins were collected
	/// </summary>
	public int GetMultiplier() {
		return GameManager.Instance.GetMutiplier();
	}
	
	/// <summary>
	/// Gets the highest score of the player
	/// </summary>
	public int GetSingleRunHighestScore(){
		
		return StatsManager.Instance.HighestScore;
	}
	
	/// <summary>
	/// Gets the longest distance covered by the player
	/// </summary>
	public int GetSingleRunLongestDistance(){
		
		return StatsManager.Instance.LongestRun;
	}
	
	/// <summary>
	/// Gets the most coins collected by the player
	/// </summary>
	public int GetSingleRunMostCoin(){
		
		return StatsManager.Instance.MostCoinsPicked;
	}
	
	/// <summary>
	/// Gets the total distance covered by the player
	/// </summary>
	public int GetTotalDistance(){
		
		return StatsManager.Instance.TotalDistanceCovered;
	}
	
	/// <summary>
	/// Gets the total coins player have
	/// </summary>
	public int GetTotalCoins(){
		
		return StatsManager.Instance.TotalGoldCoins;
	}
	
	
	/// <summary>
	/// Backing field and first-read flag for isNinjacelerateDone; the saved state is whether the
	/// key exists.
	/// </summary>
	bool _isNinjacelerateDone = true;
    bool _isNinjacelerateDoneFirstTime = true;
    public bool isNinjacelerateDone
    {
        get
        {
			if(_isNinjacelerateDoneFirstTime) {
				if(PlayerPrefs.HasKey("isNinjacelerateDone")) {
					_isNinjacelerateDone = true;
				}else{
					_isNinjacelerateDone = false;
				}
				_isNinjacelerateDoneFirstTime = false;
			}
			
			return _isNinjacelerateDone;
        }
        set
        {
			_isNinjacelerateDone = value;
			// Only true writes the key; false changes the value in memory only.
			if(value) {
				PlayerPrefs.SetInt("isNinjacelerateDone",1);
			}
			Debug.Log("DataManager::isNinjacelerateDone:Set : " + value);
        }
    }

    /// <summary>
    /// Sets this Deeath Detail.
    /// </summary>
    public void SetDeathDetail(string val) {
        deathDetail = val;
    }

    /// <summary>
    /// Gets the Death Detail.
    /// </summary>
    public string GetDeathDetail() {
        return deathDetail;
    }

    /// <summary>
    /// Sets the recent Run Score.
    /// </summary>
    public void SetRecentRunScore(int val) {
        // Also adds the score to StatsManager's total, so calling this twice for one run counts
        // that score twice.
        recentRunScore = val;
		StatsManager.Instance.IncreaseTotalScore(recentRunScore);
    }

    /// <summary>
    /// Gets this recent run score
    /// </summary>
    /// <returns></returns>
    public int GetRecentRunScore() {
        return recentRunScore;
    }

	/// <summary>
	/// Sets the recent run distance.
	/// </summary>
	public void SetRecentRunDistance(int val) {
        recentRunDistance = val;
    }

    /// <summary>
    /// Gets the recent run distance.
    /// </summary>
    public float GetRecentRunDistance() {
        return recentRunDistance;
    }

	/// <summary>
	/// Sets the recent run coins.
	/// </summary>
	public void SetRecentRunCoins(int val) {
        recentRunCoins = val;
    }

    /// <summary>
    /// Gets the recent run coins.
    /// </summary>
    public int GetRecentRunCoins() {
        return recentRunCoins;
    }

    /// <summary>
    /// Results of the last run, kept in memory only.
    /// </summary>
    string deathDetail;
    int recentRunScore;
    int recentRunDistance;
    int recentRunCoins;

    public void ShowResetMenu() {
        // The menu state check keeps a second call from pausing again and replaying the game over
        // sound while a result menu is already showing.
        if (MenuManager.Instance != null && 
			MenuManager.Instance.currentMenuState != MenuStates.RestartMenu &&
			MenuManager.Instance.currentMenuState != MenuStates.ObjectivesCompletedMenu
		) {
			Pause_BGSound();			
			GameManager.Instance.PauseGame(true);
            // RestartMenu is set first and then replaced by ObjectivesCompletedMenu when an
            // achievement was earned during the run.
            MenuManager.Instance.currentMenuState = MenuStates.RestartMenu;
			if( AchievementManager.Instance.achievemntWasEarned ) {
				MenuManager.Instance.currentMenuState = MenuStates.ObjectivesCompletedMenu;
			}
			Instance.Play_GameOverSound();
        }
    }

	/// <summary>
	/// Counts the store items the current coin total can pay for; for example, with 300 coins and
	/// utility prices 100, 250 and 500, two utilities are counted.
	/// </summary>
	public int GetNumberOfStoreProductCanBePurchased() {
		int totalCoins = StatsManager.Instance.TotalGoldCoins;
		int purchasableCount = 0;

		// Reading the table properties builds both tables before the loops below read the backing
		// arrays directly.
		currentType = UtilitiesTypes.SmokeAndMirrors;
		TempUtility = this.utiltitesDataArray;
		for (int i = 0; i < _utiltitesDataArray.Length; i++) {
			if(totalCoins >= _utiltitesDataArray[i].purchaseAmount ){
				purchasableCount++;
			}
		}

		currentPowerUpType = PowerUpTypes.Invisibility;
		TempPowerup = this.powerUpsDataArray;
		for (int i = 0; i < _powerUpsDataArray.Length-1; i++) {
			// A power-up is counted only while its purchaseCount is not equal to maxPowerUp.
			if(totalCoins>= _powerUpsDataArray[i].purchaseAmout  && _powerUpsDataArray[i].purchaseCount != maxPowerUp){
				purchasableCount++;
			}
		}		
		return purchasableCount;
	}


	
	#endregion
	
	int _thisRunMultiplier = 0;

	/// <summary>
	/// Public field; writing it directly skips the PlayerPrefs write that the property does.
	/// </summary>
	public bool _UpgradeOncePurchased = false;
	public bool UpgradeOncePurchased {
		get {
			return _UpgradeOncePurchased;
		} set {
			// Stored as 1 or 0, and only when the value changes.
			if(_UpgradeOncePurchased != value) {
				_UpgradeOncePurchased = value;
				PlayerPrefs.SetInt("UpgradeOncePurchased",Convert.ToInt32(_UpgradeOncePurchased));
			}
		}
	}

	/// <summary>
	/// Set once per run by SetScore when the banner shows, and cleared by ResetGame.
	/// </summary>
	public bool isHighScoreWasDone = false;

	public int _defaultMultiplier;
	public int thisRunMultiplier {
		get	{
			return _thisRunMultiplier;
		}set{ 
			// The assigned value is not used: the setter copies BonusMeter's MeterFillStreak and
			// sends it to the HUD, so any assignment acts as a refresh.
			_thisRunMultiplier = BonusMeter.Instance.MeterFillStreak;
			MenuManager.Instance.hudRef.SetThisRunMultiplier(_thisRunMultiplier);
		}
	}
	
	/// <summary>
	/// This function resets the multiplier of the player
	/// </summary>
	public void ResetMultiplier() {
		
		// Only the field is cleared; the HUD keeps showing the old multiplier until
		// thisRunMultiplier is set again.
		_thisRunMultiplier = 0;
	}
	
	/// <summary>
	/// This function will set the coins of the player in the current run
	/// </summary>
	public void SetCoins(int val ) {
		
		if (ReferenceEquals(MenuManager.Instance,null)==false)
		MenuManager.Instance.hudRef.SetCoins(val);
	}
	
	/// <summary>
	/// This function will set the Score of the player in the current run
	/// </summary>
	public void SetScore(int val ) {
		
		if (ReferenceEquals(MenuManager.Instance,null)==false) {
			// The banner needs an earlier non-zero best, so a first ever run never shows it; for
			// example, with a best of 1200, a score of 1201 shows the banner once and later scores
			// in that run do not.
			if(!isHighScoreWasDone && (val > GetSingleRunHighestScore() && GetSingleRunHighestScore() != 0) ) {
				
				MenuManager.Instance.hudRef.ShowHighScore();
				isHighScoreWasDone = true;
			}
			MenuManager.Instance.hudRef.SetScore(val);
		}
	}
	
	/// <summary>
	/// This function will start the Count down
	/// </summary>
	public void StartCounter() {
		if (ReferenceEquals(MenuManager.Instance,null)==false)
			MenuManager.Instance.hudRef.StartCountDown();
	}
	
	/// <summary>
	/// Boost Method for Ninja Dash
	/// </summary>
	public void BoostUsed() {
		// Spends one NinjaDash and passes TurboRun with 10 to PowerUpsManager; MegaBoostUsed does
		// the same with NinjaSprint and 30.
		UseUtility(UtilitiesTypes.NinjaDash);
		PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun,10);

	}

	/// <summary>
	/// Boost Method for Ninja Sprint
	/// </summary>
	public void MegaBoostUsed() {
		UseUtility(UtilitiesTypes.NinjaSprint);
		PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun,30);
		
	}
	/// <summary>
	/// This function will show the ninja wings
	/// </summary>
	public void ShowWings() {
		if (ReferenceEquals(MenuManager.Instance,null)==false)
			MenuManager.Instance.hudRef.ShowWings();
		
	}
	
	/// <summary>
	/// Checks the wings.
	/// </summary>
	public bool CheckWings() {
		// Returns false when there is no MenuManager.
		if (ReferenceEquals(MenuManager.Instance,null)==false) {
			return MenuManager.Instance.hudRef.CheckWings();
		}
		return false;
	}
	
	/// <summary>
	/// This Function will consume the ninja wings
	/// </summary>
	public void WingsUsed() {
		if (ReferenceEquals(MenuManager.Instance,null)==false) {
			MenuManager.Instance.hudRef.disableWings();
			UseUtility(UtilitiesTypes.SmokeAndMirrors);

			// Resurrections are counted for achievements except while GameManager's state is named
			// "playingTutorial".
			if(GameManager.Instance.currentState.Name != "playingTutorial") {
				GameManager.Instance.DataForAchievementsProgress.NumberOfResurrectionUsed++;
			}
		}
		
	}

	#region UtilitiesData

	/// <summary>
	/// Inspector prices in UtilitiesTypes order; it needs at least as many entries as the enum has
	/// names, or the table build throws IndexOutOfRangeException.
	/// </summary>
	public int[] UtitltiesPurchaseAmount;
	/// <summary>
	/// Cursor that selects which entry utiltitesDataArray returns.
	/// </summary>
	UtilitiesTypes currentType;
	UtilitiesData[] _utiltitesDataArray = null;
	/// <summary>
	/// Scratch copy used for read, change and write-back sequences.
	/// </summary>
	UtilitiesData TempUtility;
	
	
	/// <summary>
	/// Table entries are filled in place without being constructed, as for a struct, so the getter
	/// hands out a copy, and changes reach the table and PlayerPrefs only through the setter.
	/// </summary>
	UtilitiesData utiltitesDataArray {
		get {
			if(_utiltitesDataArray == null) {
				_utiltitesDataArray = new UtilitiesData[Enum.GetNames(typeof(UtilitiesTypes)).Length];
				for(int i = 0 ; i < _utiltitesDataArray.Length; i++) {
					_utiltitesDataArray[i].type = (UtilitiesTypes)i;
					_utiltitesDataArray[i].purchaseAmount = this.UtitltiesPurchaseAmount[i];
					// Keys look like "utiltitesData2PurchasedCount" for the third enum value;
					// missing keys are saved as 0.
					if(PlayerPrefs.HasKey("utiltitesData" + i + "PurchasedCount")) {
						_utiltitesDataArray[i].purchasedCount = PlayerPrefs.GetInt("utiltitesData" + i + "PurchasedCount");
					}else{
						_utiltitesDataArray[i].purchasedCount = 0;
						PlayerPrefs.SetInt("utiltitesData" + i + "PurchasedCount",_utiltitesDataArray[i].purchasedCount);
						PlayerPrefs.Save();
					}
				}
			}
			
			return _utiltitesDataArray[(int)this.currentType];
		} set {
			// Writes to the entry named by value.type, not by the cursor, and only purchasedCount
			// is kept; type and price stay fixed. The table must already have been built by a get.
			this._utiltitesDataArray[(int)value.type].purchasedCount = value.purchasedCount;
			
			PlayerPrefs.SetInt("utiltitesData" + (int)value.type + "PurchasedCount",_utiltitesDataArray[(int)value.type].purchasedCount);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Raises each utility's count to at least val and never lowers it; for example, val 3 turns
	/// counts 1 and 5 into 3 and 5. The first read builds the table so the loop can use its length.
	/// </summary>
	public void SetDefaultValueOfAllUtilities(int val) {
		this.currentType = UtilitiesTypes.NinjaDash;
		this.TempUtility = this.utiltitesDataArray;
		for (int i = 0; i < _utiltitesDataArray.Length; i++) {
			this.currentType = (UtilitiesTypes)i;
			this.TempUtility = this.utiltitesDataArray;
			if(this.TempUtility.purchasedCount < val) {
				this.TempUtility.purchasedCount = val;
			}
			this.utiltitesDataArray = this.TempUtility;
		}
	}
	
	public UtilitiesData GetUtilityData(UtilitiesTypes type) {
		// Moves the shared cursor as a side effect.
		this.currentType = type;
		return this.utiltitesDataArray;
	}
	
	public bool PurchaseUtility(UtilitiesTypes type) {

		// Reads the backing array directly, so the table must already be built; a price equal to
		// the coin total is enough.
		if(this._utiltitesDataArray[(int)type].purchaseAmount <= this.GetTotalCoins()) {
			DecreaseCoins(this._utiltitesDataArray[(int)type].purchaseAmount);
			UtilitiesData current = this._utiltitesDataArray[(int)type];
			current.purchasedCount += 1;
			this.utiltitesDataArray = current;
			this.UpgradeOncePurchased = true;
			return true;
		}else{
			MenuManager.Instance.OutOfMoneyPopup();
		}
		return false;
	}
	
	/// <summary>
	/// No upper limit is applied, and a negative amount lowers the count.
	/// </summary>
	public void IncreaseUtility(UtilitiesTypes type,int ammount) {
		UtilitiesData temp = this.GetUtilityData(type);
		temp.purchasedCount += ammount;
		this.utiltitesDataArray = temp;
	}
	
	public bool UseUtility(UtilitiesTypes type) {
		this.currentType = type;
		// When the count is 0 nothing changes and false is returned, so this method never takes a
		// count below zero.
		if(this.utiltitesDataArray.purchasedCount > 0) {

			UtilitiesData current = this._utiltitesDataArray[(int)type];
			current.purchasedCount -= 1;
			this.utiltitesDataArray = current;
			
			return true;
		}else{
			return false;
		}
	}

	#endregion


	#region PowerUpsData

	public int[] PowerUpsAmmounts; // array made to do edit from inspector only
	
	/// <summary>
	/// Price of the next level, indexed by the current purchaseCount; for example, with maxPowerUp
	/// 5 it needs 6 entries, and a count of 2 reads entry 2.
	/// </summary>
	public int[] PowerUpsLevelAmmounts;
	/// <summary>
	/// Upper limit on a power-up's purchaseCount, checked by PurchasePowerUp.
	/// </summary>
	public int maxPowerUp;
	
	PowerUpTypes currentPowerUpType;
	PowerUpsData[] _powerUpsDataArray = null;
	PowerUpsData TempPowerup;
	
	/// <summary>
	/// Works like the utilities table, but the price is looked up again from PowerUpsLevelAmmounts
	/// on every build and write, so it follows the level.
	/// </summary>
	PowerUpsData powerUpsDataArray {
		get {
			if(_powerUpsDataArray == null) {
				_powerUpsDataArray = new PowerUpsData[Enum.GetNames(typeof(PowerUpTypes)).Length];
				for(int i = 0 ; i < _powerUpsDataArray.Length; i++) {
					_powerUpsDataArray[i].type = (PowerUpTypes)i;
					
					if(PlayerPrefs.HasKey("powerUps" + i + "PurchasedCount")) {
						_powerUpsDataArray[i].purchaseCount = PlayerPrefs.GetInt("powerUps" + (i) + "PurchasedCount");
					}else{
						
						_powerUpsDataArray[i].purchaseCount = 0;
						PlayerPrefs.SetInt("powerUps" + i + "PurchasedCount",_powerUpsDataArray[i].purchaseCount);
						PlayerPrefs.Save();
					}
					
					_powerUpsDataArray[i].purchaseAmout = this.PowerUpsLevelAmmounts[_powerUpsDataArray[i].purchaseCount];
				}
			}
			
			return _powerUpsDataArray[(int)this.currentPowerUpType];
		} set {
            this._powerUpsDataArray[(int)value.type].purchaseCount = value.purchaseCount;
			// value.purchaseCount must be a valid index into PowerUpsLevelAmmounts.
			this._powerUpsDataArray[(int)value.type].purchaseAmout = this.PowerUpsLevelAmmounts[value.purchaseCount];
			
			PlayerPrefs.SetInt("powerUps" + (int)value.type + "PurchasedCount",_powerUpsDataArray[(int)value.type].purchaseCount);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Raises each power-up's count to at least val, as SetDefaultValueOfAllUtilities does for
	/// utilities.
	/// </summary>
	public void SetDefaultValueOfAllPowerUps(int val) {
		this.currentPowerUpType = PowerUpTypes.MegaCoin;
		this.TempPowerup = this.powerUpsDataArray;
		for (int i = 0; i < _powerUpsDataArray.Length; i++) {
			this.currentPowerUpType = (PowerUpTypes)i;
			this.TempPowerup = this.powerUpsDataArray;
			if(this.TempPowerup.purchaseCount < val) {
				this.TempPowerup.purchaseCount = val;
			}
			this.powerUpsDataArray = this.TempPowerup;
		}
	}
	
	public PowerUpsData GetPowerUpData(PowerUpTypes type) {
		this.currentPowerUpType = type;
		return this.powerUpsDataArray;
	}
	
	/// <summary>
	/// Only power-ups with a count below 1 get the amount; the rest are left alone. The table must
	/// already be built, because the loop bound reads the backing array.
	/// </summary>
	public void IncreaseAllPowerUp(int amount) {
		for (int i = 0; i < _powerUpsDataArray.Length; i++) {
			PowerUpsData temp = this.GetPowerUpData((PowerUpTypes)i);
			if(temp.purchaseCount<1) {
				temp.purchaseCount += amount;
			this.powerUpsDataArray = temp;
		   }                                                            
        }
    }
	
	
	public bool PurchasePowerUp(PowerUpTypes type) {
		
		// A purchase needs both enough coins and a count below maxPowerUp.
		if(this._powerUpsDataArray[(int)type].purchaseAmout <= this.GetTotalCoins() && this._powerUpsDataArray[(int)type].purchaseCount < maxPowerUp) {
			
			Debug.Log("DataManager::PurchasePowerUp:Type : " + type.ToString() + " ,Count : " + _powerUpsDataArray[(int)type].purchaseCount);
			
			DecreaseCoins(this._powerUpsDataArray[(int)type].purchaseAmout);
			PowerUpsData temp = this._powerUpsDataArray[(int)type];
			temp.purchaseCount += 1;
			
			this.powerUpsDataArray = temp;
			this.UpgradeOncePurchased = true;
			return true;
		}else{
			
			// Under the cap, the failure is a lack of coins; at the cap, a "maximum reached" popup
			// is shown with the display name from the switch.
			if(this._powerUpsDataArray[(int)type].purchaseCount < maxPowerUp)
				MenuManager.Instance.OutOfMoneyPopup();
			else {
				// A type that the switch does not list leaves the name empty.
				string tempText = string.Empty;
				switch (type) {
				case PowerUpTypes.CoinMagnet:
					tempText = "Vortex";
					break;
				case PowerUpTypes.CoinsValue:
					tempText = "Ninja Star Collector";
					break;
				case PowerUpTypes.Invisibility:
					tempText = "Shadow Form";
					break;
				case PowerUpTypes.MegaCoin:
					tempText = "Golden Helmet";
					break;
				case PowerUpTypes.TurboRun:
					tempText = "Ninja Runner";
					break;
				}

				MenuManager.Instance.popupRef.ShowPopup("Upgrades",string.Empty + tempText + " is already Maximum",null,null,PopUpType.Ok);
			}
			return false;
		}
	}
	
	#endregion
	
	
	
    #region charcterManger
	
    PlayerCharacters _currentCharacter;
	bool _playerCharacterFirstTimeBool=true;
    public PlayerCharacters currentCharacter{
        
		get
		{
			// The first get loads the saved character, or saves Character1 as the default when
			// none is stored.
			if(_playerCharacterFirstTimeBool) {
				_playerCharacterFirstTimeBool = false;
				if(PlayerPrefs.HasKey("CurrentPlayerCharacter")){
					_currentCharacter = (PlayerCharacters)(PlayerPrefs.GetInt("CurrentPlayerCharacter"));
				}else{
					_currentCharacter = PlayerCharacters.Character1;
					PlayerPrefs.SetInt("CurrentPlayerCharacter", (int)PlayerCharacters.Character1);
					PlayerPrefs.Save();
				}
			}

			return _currentCharacter;
		}
		set
		{
			// Saves the choice but does not call SwitchCharacter.
			_currentCharacter = value;
			PlayerPrefs.SetInt("CurrentPlayerCharacter", (int)_currentCharacter);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Unlock flags indexed by PlayerCharacters; selectedCharacter is the cursor for
	/// selectedCharacterStatus.
	/// </summary>
	bool[] _allCharacterStatus = null;

	PlayerCharacters selectedCharacter;
	
	bool selectedCharacterStatus {
		get {

			if (_allCharacterStatus ==null) {

				_allCharacterStatus = new bool[Enum.GetNames(typeof(PlayerCharacters)).Length];

				// If the Character1 unlock key is missing, the cursor is pointed at Character1 and
				// the setter unlocks it before the loop reads the keys, so Character1 is unlocked
				// after the first load.
				if(!PlayerPrefs.HasKey(PlayerCharacters.Character1 + "PlayerUnlocked")) {
					this.selectedCharacter = PlayerCharacters.Character1;
					this.selectedCharacterStatus = true;
				}

				for (int i = 0; i < _allCharacterStatus.Length; i++) {
					// Keys are the enum name plus "PlayerUnlocked", for example
					// "Character1PlayerUnlocked"; only whether the key exists is checked.
					if(PlayerPrefs.HasKey((PlayerCharacters)(i) + "PlayerUnlocked")) {
						_allCharacterStatus[i] = true;
					}else{
						_allCharacterStatus[i] = false;
					}
				}
			}

			return _allCharacterStatus[(int)selectedCharacter];			
		}
		set {
			// Requires the table to have been built by a get; true writes the key and false
			// deletes it.
			_allCharacterStatus[(int)selectedCharacter] = value;

			if(value) {
				PlayerPrefs.SetInt(string.Empty + selectedCharacter + "PlayerUnlocked",1);
				PlayerPrefs.Save();
			}else{
				PlayerPrefs.DeleteKey(string.Empty + selectedCharacter + "PlayerUnlocked");
			}
		}
	}
	
	// check if the character with the index is Unlocked or not  ..returns true if it is unlocked ...else return false
	// if the return is true then you can pass the result in switch character function (SwitchCharacter(character))
	// if the return is false then you can pass the result in PurchaseCharacter function (PurchaseCharacter(character,PurchaseAmount))
	public bool GetCharactersStatus(PlayerCharacters character) {
		this.selectedCharacter = character;
		return this.selectedCharacterStatus;
	}
	
	// this function will purcahse a character
	//   character : will take the character index that u are want to purchase
	//   PurchaseAmount : cost of the player
	public void PurchaseCharactersStatus(PlayerCharacters character,int PurchaseAmount) {
		// GetCharactersStatus also builds the unlock table, which the setter at the unlock step
		// needs. An unlocked character is just selected; otherwise it is unlocked, paid for and
		// selected if affordable.
		if(GetCharactersStatus(character)) {
			currentCharacter = character;
			SwitchCharacter(character);
		}else if(PurchaseAmount <= GetTotalCoins()) {
			selectedCharacter = character;
			selectedCharacterStatus = true;
			
			DecreaseCoins(PurchaseAmount);
			currentCharacter = character;
			SwitchCharacter(character);
		}else{
			MenuManager.Instance.OutOfMoneyPopup();
		}
	}
	
	// will Unpurchase the character , just remove the locking
	public void UnPurchaseCharactersStatus(PlayerCharacters character) {
		// The unlock table must already be built, for example by an earlier GetCharactersStatus
		// call.
		selectedCharacter = character;
		selectedCharacterStatus = false;
	}
	
	//call this function to change the character , PassChracter Take the Index of character
	public void SwitchCharacter(PlayerCharacters character) {
		// Only sets GameManager's index; the saved choice lives in currentCharacter.
		GameManager.Instance.SelectedPlayerIndex= (int)character;
	}		
	#endregion
	
	
	#region InAppPurchase

    /// <summary>
    /// Store package IDs and default prices, matched by index; the prices array needs at least 6
    /// entries for the getter below.
    /// </summary>
    public string[] defaultPackagesIDs;
    public string[] defaultPackagesPrices;

    StorePackagesData[] _packagesPricesData = null;
    public StorePackagesData[] packagesPricesData
    {
        get {
            // The getter fills 6 placeholder packages with a single space as ID and Title and the
            // default prices, but only while no data has been set.
            Debug.Log("@@@@ Packages Price Data Get is packages is null?" + (_packagesPricesData == null));
            if (_packagesPricesData == null)
            {
                _packagesPricesData = new StorePackagesData[6];

                for (int i = 0; i < _packagesPricesData.Length; i++)
                {
                    _packagesPricesData[i] = new StorePackagesData();
                    _packagesPricesData[i].ID = " ";
                    _packagesPricesData[i].Title = " ";
                    _packagesPricesData[i].price = defaultPackagesPrices[i];
                    Debug.Log("Package Index : " + i);
                }
            }
            return _packagesPricesData;
        }
        set
        {
            // The setter always allocates 6 slots and copies each field into a new object; more
            // than 6 items throws, and fewer leave the remaining slots null.
            _packagesPricesData = new StorePackagesData[6];

            for (int i = 0; i < value.Length; i++)
            {
                _packagesPricesData[i] = new StorePackagesData();
                _packagesPricesData[i].ID = value[i].ID;
                _packagesPricesData[i].Title =  value[i].Title;
                _packagesPricesData[i].price =value[i].price;
            }
        }
    }

    public void SetPackagesPrices(string[] packagesPriceArray) {
	
	}
	
	public int[] StoreKitPackagesCoins;
	public void GetCoinsPackage() {
    }

	public int coinsOnFBShare;
	public int coinsOnTweet;
	public int continueCount;
    public void GetFreeOffers() {
    }
	
	#endregion
	
	#region Objectives

    public bool GetObjectives(ObjectivesTypes type)
    {
        // The ObjectivesTypes value is used directly as the index into the achievements array.
        return AchievementManager.Instance.Achievements[(int)type].Earned;
    }

    public void SetObjectives(ObjectivesTypes type,bool isCompleted) {
	}
	
	// returns all objectives in the array
	public AchievementMgr[] GetObjectivesArray() {
		return AchievementManager.Instance.Achievements;
	}
	
	public AchievementMgr GetNextAchievement() {

        AchievementMgr[] achievements = AchievementManager.Instance.Achievements;

        // Returns the first unearned achievement in array order; when all are earned the last one
        // is returned, and an empty array throws.
        foreach (AchievementMgr a in achievements)
        {
            if (!a.Earned)
                return a;
        }

        return achievements[achievements.Length - 1];
	
	}

    public AchievementMgr[] GetRecentAchievments()
    {
        return AchievementManager.Instance.GetRecentAchievments();
    }
	
	#endregion
	
	
	#region Popup
	
	public void ShowPopup(string Title,string TextToShow,PopUpMenuScript.PopupDelegate YesBtnDelegate,PopUpMenuScript.PopupDelegate NoDeleagate,PopUpType type) {
		// Does nothing when no MenuManager is present.
		if(MenuManager.Instance != null)
			MenuManager.Instance.popupRef.ShowPopup(Title,TextToShow,YesBtnDelegate,NoDeleagate,type);
	}
	
	#endregion
	#region SocialMedia
	
	public bool isFacebookShared {
		get {
	        // True if the key exists, whatever its value; setting false writes nothing, so once
	        // set the flag stays true.
	        if(PlayerPrefs.HasKey("isFacebookShared")) {
				return true;
			}else{
				return false;
			}
		}set {
			if(value) {
				PlayerPrefs.SetInt("isFacebookShared",1);
				PlayerPrefs.Save();
			}
		}
	}

	public bool isTweetDone {
		get {
	        // Same rule as isFacebookShared, using its own key.
	        if(PlayerPrefs.HasKey("isTweetDone")) {
				return true;
			}else{
				return false;
			}
		}set {
			if(value) {
				PlayerPrefs.SetInt("isTweetDone",1);
				PlayerPrefs.Save();
			}
		}
	}
	
	#endregion



	public void StoreKitPackagePurchase(int index) {
        // index selects from defaultPackagesIDs and must be within its length.
        AppleIAP.Instance().Purchase(Instance.defaultPackagesIDs[index]);
	}
	
	// Reduces the player balances by given value
	public void DecreaseCoins(int decVal){
        StatsManager.Instance.DecreaseGoldCoins(decVal);
	}
	// Increases the player balances by given value
	public void IncreaseCoins(int incVal){

        // Adding coins goes through GameManager.AddCoin, while spending goes straight to
        // StatsManager.
        GameManager.Instance.AddCoin(incVal);

    }
	
	/// <summary>
	/// -1 marks the counter as not loaded; GetInt returns 0 when no value is stored.
	/// </summary>
	int _deathCounter = -1;
	public int DeathCounter {
		get {
			if(_deathCounter == -1) {
				_deathCounter =  PlayerPrefs.GetInt("DeathCounter",0);
			}
			
			return _deathCounter;
		}set {
			_deathCounter = value;
			PlayerPrefs.SetInt("DeathCounter",_deathCounter);
		}
	}

    public void UpdateHighScore(int val)
    {
        // The score is updated first and then saved, so the save includes it.
        StatsManager.Instance.UpdateHighScore(val);
        StatsManager.Instance.SaveHighScoreToPlayerPrefs();
    }

    public void Play_ButtonClickSound() {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.ButtonClickSound);
    }

    public void Play_MenuOpenSound() {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.MenuOpeningSound);
    }
    public void Play_ActiveWingsSound()
    {
        // The wings sound plays only while the cutscene camera state is Disable.
        if (CutSceneCameraScript.instance.CurrentState == CutSceneCameraScript.CutSceneState.Disable)
        {
            SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ActiveWingsSound, false);
        }
    }
    public void Play_StartGame() {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.PlayButtonSound);
    }

    public void Play_GameOverSound() {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.GameOver);
    }

    public void Pause_BGSound() {

		SoundsManager.Instance.PauseCurrentBGSound();
	}

	public void Resume_BGSound() {

		SoundsManager.Instance.ResumeCurrentBGSound();
	}

	public void NinjaceleratePurchased() {
        
        DecreaseCoins(-5000);

        GameManager.Instance.DoubleCoins = true;
		
		// The cursor must be set before the read, because the getter returns the entry at
		// currentType; the modified copy is then written back to save two extra SmokeAndMirrors.
		this.currentType = UtilitiesTypes.SmokeAndMirrors;
		this.TempUtility = this.utiltitesDataArray;
		this.TempUtility.purchasedCount += 2;
		
		this.utiltitesDataArray = this.TempUtility;
		
		if(!DataManager.Instance.isAdDisabled) {
			DataManager.Instance.isAdDisabled = true;
		}
		
		isNinjacelerateDone = true;
	}
	
	
	bool _isAdDisabled = false;
    bool _isAdDisabledFirstTime = true;
    public bool isAdDisabled
    {
        get
        {
			if(_isAdDisabledFirstTime) {
				// Only whether the key exists counts, as with isNinjacelerateDone.
				if(PlayerPrefs.HasKey("isAdDisabled")) {
					_isAdDisabled = true;
				}else{
					_isAdDisabled = false;
				}
				_isAdDisabledFirstTime = false;
			}
			
			return _isAdDisabled;
        }
        set
        {
			_isAdDisabled = value;
			// true writes the key and false deletes it, so the next launch reads the same state.
			if(value) {
				PlayerPrefs.SetInt("isAdDisabled",1);
			}else{
				PlayerPrefs.DeleteKey("isAdDisabled");
			}
			Debug.Log("DataManager::isAdDisabled:Set : " + value);
		}
    }
    /// <summary>
    /// reads the information (MoreAppIndex) for showing the PushApp
    /// </summary>
	int _indexOfMoreApp = 0;
	public int indexOfMoreApp {
		get {
			// 0 means not loaded yet; GetInt returns 0 for a missing key, so a stored or missing 0
			// is read again on every get.
			if(_indexOfMoreApp == 0) {
				_indexOfMoreApp =  PlayerPrefs.GetInt("MoreAppIndex");
			}
			return _indexOfMoreApp;
		}
	}
}
