/*
 * Drives the game's menus as a state machine. Assigning currentMenuState records the previous
 * state and hands the matching State object to the inherited UpdateState. Each state's begin
 * handler shows its menu by ID and pushes the state onto menuStack. Each end handler hides the
 * menu; several also adjust the stack or return false. ShowPreviousMenu and openMainMenu navigate
 * through that stack. Initialize must run first, because a null menuDict blocks every state
 * change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : StateImplementor {

    /// <summary>
    /// Keys used to look up menus in menuDict. A menu registered under any other string is not
    /// found by OpenMenu or CloseMenu.
    /// </summary>
    public const string mainMenuID = "MainMenu";
    public const string objectivesMenuID = "ObjectivesMenu";
    public const string objectivesCompletedMenuID = "ObjectivesCompletedMenu";
    public const string StatsMenuID = "StatsMenu";
    public const string StoreMenuID = "StoreMenu";
    public const string OptionsMenuID = "OptionsMenu";
    public const string MoreCoinsID = "MoreCoinsMenu";
    public const string RestartMenuID = "RestartMenu";
    public const string PauseMenuID = "PauseMenu";
    public const string HUDID = "HUDMenu";
    public const string ContinueMenuID = "ContinueMenu";
    public const string PreGameBoostMenu = "PreGameBoostMenu";
    public const string QAMenuID = "QAMenu";
    

    Menu currentMenu;
    bool tutorialReactivated;
    public bool CreatMenus = false;
    public bool ShowDebugGUI = false;
    public bool PluginDebugGUI = false;
    /// <summary>
    /// Null until Initialize runs, and used as the "initialized" marker by UpdateMenuState,
    /// ShowPreviousMenu and openMainMenu.
    /// </summary>
    Dictionary<string,Menu> menuDict = null;
    /// <summary>
    /// Filled by AddPermenentMenu. OpenMenu and CloseMenu never read it.
    /// </summary>
    Dictionary<string, Menu> permanentMenuDict = null;
    /// <summary>
    /// Holds boxed MenuStates values. Each begin handler pushes its own state, so the top normally
    /// matches the current menu.
    /// </summary>
    public Stack menuStack;
    /// <summary>
    /// Indexed by (int)MenuStates. This relies on the enum values running 0..n-1 in the order
    /// returned by Enum.GetNames.
    /// </summary>
    State[] menuStatesObjects;
    public MenuStates lastMenuPopID;

	#region Menu States
    MenuStates _currentMenuState;
    MenuStates _previousMenuState;
    public MenuStates currentMenuState {
        get {
            return _currentMenuState;
        }
        set {
            // The previous state is recorded before the transition runs, so begin handlers such as
            // HUD_OnSelect can read where they came from. It is recorded even when menuDict is
            // still null and no transition happens.
            _previousMenuState = _currentMenuState;
            _currentMenuState = value;
            UpdateMenuState( _currentMenuState );
        }
    }
    public MenuStates previousMenuState {
        get {
            return _previousMenuState;
        }
    }

    #endregion




    #region Menu References
    // HUD Menu
    public HUDMenuScript hudRef;
    // PopupMenu
    public PopUpMenuScript popupRef;
    // MenuStateSaver
    public MenuStateSaver menuStateSaverRef;
    // More Coins Menu
    public MoreCoinMenuScript moreCoinsMenuRef;
    #endregion

	#region singleton instance
    private static MenuManager instance = null;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static MenuManager Instance {
        get {
            // Returns null if no MenuManager exists in the scene.
            if ( instance == null ) {
                if ( ( FindObjectOfType( typeof( MenuManager ) ) as MenuManager ) != null ) {
                    instance = FindObjectOfType( typeof( MenuManager ) ) as MenuManager;
                }
            }
            return instance;
        }
    }
	#endregion

    /// <summary>
    /// Gets the current menu.
    /// </summary>
    /// <value>The current menu.</value>
    public Menu CurrentMenu {
        get {
            return currentMenu;
        }
    }
   
    public bool TutorialReactivated{
		    get{
				return tutorialReactivated;
				}
			set{
				tutorialReactivated = value;
				}
        }

    public void Initialize() {
        // Makes the method idempotent: later calls skip everything. The dictionaries are created
        // before the InitializeMenu messages go out, so AddMenu calls made from those handlers
        // have a dictionary to write into.
        if ( menuDict == null ) {
            // Create the Dictionary for all the menus
            menuStack = new Stack();
            menuDict = new Dictionary<string,Menu>();
            permanentMenuDict = new Dictionary<string, Menu>();
            // create all the state objects 
            IntializeStates();
            // If the MenuManager is even associated on the inspector with 
            // the other menus, then it should call the InitializeMenu function
            Menu[] allMenus = FindObjectsOfType( typeof( Menu ) ) as Menu[];
            // The outer loop repeats the inner broadcast once per menu. With 3 menus, each one
            // receives InitializeMenu 3 times, so those handlers must tolerate repeated calls.
            for ( int i = 0; i < allMenus.Length; i++ ) {
                // Send the message
                foreach ( Menu thisMenu in allMenus ) {
                    // DontRequireReceiver means a menu without an InitializeMenu method raises no
                    // error.
                    thisMenu.gameObject.SendMessage( "InitializeMenu", SendMessageOptions.DontRequireReceiver );
                }
            }

            // init characters
            DataManager.Instance.SwitchCharacter( DataManager.Instance.currentCharacter );
        }
    }

    /// <summary>
    /// Requires Initialize to have run, since permanentMenuDict is null before it. A null menu or a
    /// null or empty ID is logged and rejected. For a duplicate ID, the first registration is kept.
    /// </summary>
    public void AddPermenentMenu( string ID, Menu aMenu ) {
        if ( aMenu != null && ID != null && ID != string.Empty ) {
            if ( permanentMenuDict.ContainsKey( ID ) ) {
                Debug.LogError( "Menu ID " + ID + " already exists in MenuManager Dictionary" );
            } else {
                permanentMenuDict.Add( ID, aMenu );
            }
        } else {
            Debug.LogError( "Trying to add an invalid menu to MenuManager, either menuobj or ID was NULL" );
        }
    }

    /// <summary>
    /// Same rules as AddPermenentMenu, applied to menuDict, which state transitions use.
    /// </summary>
    public void AddMenu( string ID, Menu aMenu ) {
        if ( aMenu != null && ID != null && ID != string.Empty ) {
            if ( menuDict.ContainsKey( ID ) ) {
                Debug.LogError( "Menu ID " + ID + " already exists in MenuManager Dictionary" );
            } else {
                menuDict.Add( ID, aMenu );
            }
        } else {
            Debug.LogError( "Trying to add an invalid menu to MenuManager, either menuobj or ID was NULL" );
        }
    }


	/// <summary>
	/// Opens the menu with the specified ID
	/// </summary>
    /// <param name="menuID">Menu ID.</param>
    void OpenMenu(string menuID) {
        if ( menuDict.ContainsKey( menuID ) ) {
            menuDict[menuID].ShowMenu();
            // currentMenu changes only when the ID is found.
            currentMenu = menuDict[menuID];
        } else {
            Debug.LogError( "Menu ID " + menuID + " does NOT exist in MenuManager Dictionary" );
        }
    }

    /// <summary>
    /// Leaves currentMenu unchanged.
    /// </summary>
    void CloseMenu( string menuID ) {
        if ( menuDict.ContainsKey( menuID ) ) {
            menuDict[menuID].HideMenu();
        } else {
            Debug.LogError( "Menu ID " + menuID + " does NOT exist in MenuManager Dictionary" );
        }
    }

    void IntializeStates() {
        // One State per enum name, named after it. Every state is then given both a begin handler
        // and an end handler below.
        menuStatesObjects = new State[System.Enum.GetNames(typeof(MenuStates)).Length];
        for ( int i = 0; i < menuStatesObjects.Length; i++ ) {
            menuStatesObjects[i] = new State( System.Enum.GetNames( typeof( MenuStates ) )[ i ] );
        }
        menuStatesObjects[( int )MenuStates.MainMenu].OnStateBegin = MainMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.MainMenu].OnStateEnded = MainMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.ObjectivesMenu].OnStateBegin = ObjectivesMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.ObjectivesMenu].OnStateEnded = ObjectivesMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.StatsMenu].OnStateBegin = StatsMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.StatsMenu].OnStateEnded = StatsMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.StoreMenu].OnStateBegin = StoreMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.StoreMenu].OnStateEnded = StoreMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.OptionsMenu].OnStateBegin = OptionsMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.OptionsMenu].OnStateEnded = OptionsMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.MoreCoins].OnStateBegin = MoreCoins_OnSelect;
        menuStatesObjects[( int )MenuStates.MoreCoins].OnStateEnded = MoreCoins_OnEnd;
        menuStatesObjects[( int )MenuStates.RestartMenu].OnStateBegin = RestartMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.RestartMenu].OnStateEnded = RestartMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.PauseMenu].OnStateBegin = PauseMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.PauseMenu].OnStateEnded = PauseMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.HUD].OnStateBegin = HUD_OnSelect;
        menuStatesObjects[( int )MenuStates.HUD].OnStateEnded = HUD_OnEnd;
        menuStatesObjects[( int )MenuStates.ObjectivesCompletedMenu].OnStateBegin = ObjectivesCompletedMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.ObjectivesCompletedMenu].OnStateEnded = ObjectivesCompletedMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.ContinueMenu].OnStateBegin = ContinueMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.ContinueMenu].OnStateEnded = ContinueMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.PreGameBoostMenu].OnStateBegin = PreGameMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.PreGameBoostMenu].OnStateEnded = PreGameMenu_OnEnd;
        menuStatesObjects[( int )MenuStates.QAMenu].OnStateBegin = QAMenu_OnSelect;
        menuStatesObjects[( int )MenuStates.QAMenu].OnStateEnded = QAMenu_OnEnd;


    }


    #region Title
	/// <summary>
	/// What happens when the menu is at Title State
	/// </summary>
    void MainMenu_OnSelect() {
        // Entering the main menu pauses the game.
        DataManager.Instance.isGamePaused = true;
        
        OpenMenu(mainMenuID);
        menuStack.Push( MenuStates.MainMenu );
    }

	/// <summary>
	/// What happens when the menu is exiting the Title State
	/// </summary>
    /// <returns><c>true</c>, if end was mained, <c>false</c> otherwise.</returns>
    /// <param name="newState">New state.</param>
    bool MainMenu_OnEnd( State newState ) {
        CloseMenu( mainMenuID );
        return true;
    }
    #endregion

    #region ObjectivesMenu
	/// <summary>
	/// What happens when the menu is at Objectives Menu State
	/// </summary>
    void ObjectivesMenu_OnSelect() {
        OpenMenu( objectivesMenuID );
        menuStack.Push( MenuStates.ObjectivesMenu );
    }
	/// <summary>
	/// What happens when the menu is exiting Objectives Menu State
	/// </summary>
    bool ObjectivesMenu_OnEnd( State newState ) {
        CloseMenu( objectivesMenuID );
        return true;
    }
    #endregion
    #region StatsMenu

    void StatsMenu_OnSelect() {
        OpenMenu(StatsMenuID);
        menuStack.Push( MenuStates.StatsMenu );
    }

    bool StatsMenu_OnEnd( State newState ) {
        CloseMenu( StatsMenuID );
        return true;
    }
    #endregion

    #region StoreMenu
	/// <summary>
	/// What happens when the Menu is at Store State
	/// </summary>
    void StoreMenu_OnSelect() {
        OpenMenu(StoreMenuID);
        menuStack.Push( MenuStates.StoreMenu );
    }
	/// <summary>
	/// What happens when the menu is exiting Store State
	/// </summary>
    bool StoreMenu_OnEnd( State newState ) {
        CloseMenu( StoreMenuID );
        return true;
    }
    #endregion

    #region OptionsMenu
   
	/// <summary>
	/// What happens when the menu is at Options State
	/// </summary>
    void OptionsMenu_OnSelect() {
        OpenMenu(OptionsMenuID);
        menuStack.Push( MenuStates.OptionsMenu );
    }
	/// <summary>
	/// What happens when the menu is exiting Options State
	/// </summary>
    bool OptionsMenu_OnEnd( State newState ) {
        CloseMenu( OptionsMenuID );
        return true;
    }
    #endregion
    #region More Coins
    void MoreCoins_OnSelect() {
        OpenMenu( MoreCoinsID );
        menuStack.Push( MenuStates.MoreCoins );
    }

    bool MoreCoins_OnEnd( State newState ) {
        CloseMenu( MoreCoinsID );
        return true;
    }
    #endregion
    #region RestartMenu
    void RestartMenu_OnSelect() {
        OpenMenu( RestartMenuID );
        menuStack.Push( MenuStates.RestartMenu );
    }

    bool RestartMenu_OnEnd( State newState ) {
        // Moving from Restart to Pause returns false without hiding the Restart menu.
        // PauseMenu_OnEnd does the same in the other direction, so these two menus can remain
        // shown together.
        if ( newState == menuStatesObjects[( int )MenuStates.PauseMenu] ) {
            return false;
        }
			
        CloseMenu( RestartMenuID );
        return true;
    }
    #endregion

    #region PauseMenu
    void PauseMenu_OnSelect() {
        OpenMenu( PauseMenuID );
        menuStack.Push( MenuStates.PauseMenu );
    }

    bool PauseMenu_OnEnd( State newState ) {
        if ( newState == menuStatesObjects[( int )MenuStates.RestartMenu] ) {
            return false;
        }
        CloseMenu( PauseMenuID );
        return true;
    }
    #endregion
    #region HUD
    void HUD_OnSelect() {
		// Any open popup is hidden before the HUD appears.
		popupRef.HideMenu();
        OpenMenu(HUDID);
        menuStack.Push( MenuStates.HUD );

        // A resumed game skips all start-of-run logic. Otherwise: coming from Continue, the level
        // is not restarted; coming from Pause or Restart, the game is unpaused, the level starts
        // and ResetGame then runs. From MainMenu, the level starts without a reset.
        if ( !DataManager.Instance.isGameWasResumed ) {
            DataManager.Instance.isHighScoreWasDone = false;
            if ( previousMenuState != MenuStates.ContinueMenu ) {
                DataManager.Instance.isGamePaused = false;
                GameManager.Instance.PlayStartRunCutScene();
                GameManager.Instance.StartLevel();
            }
              

            if ( previousMenuState == MenuStates.RestartMenu || previousMenuState == MenuStates.PauseMenu ) {
                DataManager.Instance.ResetGame();
            }
        }

        // Runs on every HUD entry, resumed or not.
        hudRef.flyingCoinsObj.ResetFlyCoinGenerator();
        GameManager.Instance.enableDeathTrigger = false;
    }

    bool HUD_OnEnd( State newState ) {
            CloseMenu( HUDID );
            return true;
        
    }
    #endregion
    #region ObjectivesCompletedMenu
    void ObjectivesCompletedMenu_OnSelect() {
        OpenMenu(objectivesCompletedMenuID);
        menuStack.Push( MenuStates.ObjectivesCompletedMenu );
    }

    bool ObjectivesCompletedMenu_OnEnd( State newState ) {
        CloseMenu( objectivesCompletedMenuID );
        return true;
    }
    #endregion
    #region ContinueMenu
     void ContinueMenu_OnSelect() {
		OpenMenu(ContinueMenuID);
		menuStack.Push( MenuStates.ContinueMenu );
	}

     bool ContinueMenu_OnEnd( State newState ) {
		// Going to Restart removes the Continue entry before Restart pushes itself. A stack of
		// [MainMenu, Continue] becomes [MainMenu, Restart], so going back from Restart skips
		// Continue.
		if ( newState == menuStatesObjects[( int )MenuStates.RestartMenu] ) {
			menuStack.Pop();
		}
		CloseMenu( ContinueMenuID );
		return true;
	}
    #endregion
    #region PreGameMenu
    void PreGameMenu_OnSelect() {
        OpenMenu( PreGameBoostMenu );
        Debug.Log( "Push PreGameMenu_OnSelect" );
        menuStack.Push( MenuStates.PreGameBoostMenu );
    }

    bool PreGameMenu_OnEnd( State newState ) {
        // Going to HUD removes the pre-game entry. [MainMenu, PreGameBoostMenu] becomes [MainMenu,
        // HUD].
        if ( newState == menuStatesObjects[( int )MenuStates.HUD] ) {
            menuStack.Pop();
        }
        CloseMenu( PreGameBoostMenu );
        return true;
    }
    #endregion

    #region QAMenu
    void QAMenu_OnSelect() {
        OpenMenu( QAMenuID );
        menuStack.Push( MenuStates.QAMenu );
    }

    bool QAMenu_OnEnd( State newState ) {
        CloseMenu( QAMenuID );
        return true;
    }
    #endregion
    void UpdateMenuState( MenuStates newState ) {
        // State changes made before Initialize are dropped, although previousMenuState is still
        // overwritten.
        if ( menuDict != null ) {
            UpdateState( menuStatesObjects[( int )newState] );
        }
    }

    /// <summary>
    /// Call this function when you pop a menu, it returns to the menu
    /// below the current one on the menu stack
    /// </summary>
    public void ShowPreviousMenu() {
        if ( menuDict != null ) {
            // Pops the current entry, then pops the one beneath it and re-enters that state, whose
            // begin handler pushes it back. [MainMenu, StoreMenu] becomes [MainMenu], with
            // lastMenuPopID set to StoreMenu. Stack.Pop throws if the stack holds fewer than two
            // entries.
            lastMenuPopID = ( MenuStates )( int )menuStack.Pop();
            currentMenuState = ( MenuStates )( int )menuStack.Pop();
        }
    }
    /// <summary>
    /// Open main menu and forget every menu before
    /// </summary>
    public void openMainMenu() {
        if ( menuDict != null ) {
            lastMenuPopID = MenuStates.MainMenu;
            // Clearing first means the begin handler leaves MainMenu as the only stack entry.
            menuStack.Clear();
            currentMenuState = MenuStates.MainMenu;
        }
    }

    public void OutOfMoneyPopup()
    {
		// Only the yes action has a callback. Declining just closes the popup.
		popupRef.ShowPopup( string.Empty, "You don't have enough stars, get more?", PopupYesClicked, null, PopUpType.YesNo, PopUpSize.Shrink, "Yes", "No", "Ok" );
    }

	public void PopupYesClicked(){
        currentMenuState = MenuStates.MoreCoins;	
	}

    public void PlayButtonClicked() {
        // The continue count is reset at the start of every run.
        DataManager.Instance.continueCount = 0;
        DataManager.Instance.Play_StartGame();

        DataManager.Instance.Resume_BGSound();
        // With the tutorial on, the pre-game boost menu is skipped and the run starts straight in
        // the HUD, with enemies placed afterwards.
        if ( DataManager.Instance.isTutorialOn )
        {
			Instance.currentMenuState = MenuStates.HUD;
			EnemiesHandlerScript.Instance.PositionForStartingRun();
			

        } else {
            Instance.currentMenuState = MenuStates.PreGameBoostMenu;
        }

    }

    /// <summary>
    /// if the case is that player has done 3 death, then MenuStates.ContinueMenu
    /// wil be shown to player otherwise game will return ti Main menu, and showing 
    /// ads will be taken care of there.
    /// </summary>
    public void AfterDeathMenuShowLogic() {
        // A DeathCounter of 0 to 2 ends the game. A value of 3 or more opens the continue menu
        // instead.
        if ( DataManager.Instance.DeathCounter < 3 ) {
			
			
			Debug.Log("****EndGame*****");
            GameManager.Instance.EndGame();
        } else {
			Debug.Log("****ContinueMenu*****");
            // call code for showing the continue menu
			Instance.currentMenuState= MenuStates.ContinueMenu;
			
			
			
		}
    }
}
