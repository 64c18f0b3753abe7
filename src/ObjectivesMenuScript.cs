/*
 * Full objectives list. InitializeMenu builds one prefab row per objective under the
 * objectiveParent grid, already set to its earned state and description, and links each row to the
 * scroll panel. Each ShowMenu replays the open tween, hides the buttons until TweenFinished
 * restores them, and refreshes every row through SetAllValues, which also shows a one-time
 * explanatory popup. While the menu is active, DrawDebugGUI draws buttons that walk the static
 * indexCounter through the objectives, marking each one earned or unearned through
 * AchievementManager and refreshing the rows.
 */
using UnityEngine;

public class ObjectivesMenuScript : Menu 
{
	UITweener ObjectivesMenuTweener ;
	
	protected override void InitializeMenu()
	{
		ID = "ObjectivesMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		ObjectivesMenuTweener = this.gameObject.GetComponent<UITweener>();
		defaultPosition = this.gameObject.transform.position;
		AchievementMgr[] objectives = DataManager.Instance.GetObjectivesArray() ;
		AllObjectives = new ConditionBasedObjectEnablerScript[objectives.Length] ;
		for(int i =0 ; i< objectives.Length ; i++)
		{
			tempGameObject = GameObject.Instantiate(objectivePrefab, Vector3.zero, Quaternion.identity) as GameObject ;
			tempObjective = tempGameObject.GetComponent<ConditionBasedObjectEnablerScript>();
			tempPanel = tempGameObject.GetComponent<UIDragPanelContents>();
			if(i < 10)
				tempObjective.gameObject.name = "Objective0" + i ;
			else
				tempObjective.gameObject.name = "Objective" + i ;
			// Rows carry their earned state from creation, before the first ShowMenu refresh.
			tempObjective.SetValue(objectives[i].Earned, " ", objectives[i].Description) ;
			tempObjective.transform.parent = objectiveParent.gameObject.transform;
			tempPanel.draggablePanel = scrollMenu ;
			tempObjective.transform.localScale = Vector3.one ;
			tempObjective.transform.localPosition = new Vector3( tempObjective.transform.localPosition.x , tempObjective.transform.localPosition.y , -1);
			tempObjective.index = i ;
			AllObjectives[i] = tempObjective ;
		}
		scrollMenu.transform.localPosition = new Vector3(0, 280, 0) ;
		objectiveParent.repositionNow = true ;
		scrollMenu.repositionClipping = true ;
		scrollMenu.SetValue(1f) ;
		NGUITools.SetActive(this.gameObject, false);
	}
	
	bool isOpen = false;
	public UITweener[] AllMenuButtons ;
	
	Vector3 defaultPosition;
	ConditionBasedObjectEnablerScript[] AllObjectives ;
	
	public UIDraggablePanel scrollMenu ;
	public Vector3 scrollDefaultPos ;
	
	ConditionBasedObjectEnablerScript tempObjective ;
	GameObject tempGameObject ;
	UIDragPanelContents tempPanel ;
	
	public GameObject objectivePrefab ;
	public UIGrid objectiveParent ;
	
	/// <summary>
	/// Static, so the debug position is shared by every instance and survives the menu being
	/// hidden.
	/// </summary>
	static int indexCounter = 0 ;
	
	public override void ShowMenu()
	{
		isActive = true;
		ObjectivesMenuTweener.Toggle();
		isOpen = true;
		ObjectivesMenuTweener.Play(isOpen);
		NGUITools.SetActive(this.gameObject, true);
		
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.gameObject.SetActiveRecursively(false);
		}
		SetAllValues();
		DataManager.Instance.Play_MenuOpenSound();
	}
	
	void SetScrollerPosition()
	{
		objectiveParent.repositionNow = true ;
		scrollMenu.repositionClipping = true;
		scrollMenu.SetValue(1f);
	}
	
	public override void HideMenu()
	{
		isActive = false;
		ObjectivesMenuTweener.Reset();
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.Reset();
		}
		NGUITools.SetActive(this.gameObject, false);
	}
	
	void SetAllValues()
	{
		AchievementMgr[] objectives = DataManager.Instance.GetObjectivesArray() ;

		// Indexes AllObjectives with the current array, which must not be longer than the one used
		// to build the rows.
		for(int i =0 ; i< objectives.Length ; i++)
		{
			// An unearned objective whose name contains SECRET MULTIPLIER has its row deactivated
			// rather than shown as incomplete.
			if ( objectives [ i ].Name.Contains ( "SECRET MULTIPLIER" ) && ! objectives [ i ].Earned )
			{
				AllObjectives [ i ].gameObject.SetActiveRecursively ( false );
			}
			else
			{
				AllObjectives[i].SetValue(objectives[i].Earned, " ", objectives[i].Description) ;	
			}
		}
		
		scrollMenu.transform.localPosition = new Vector3(0, 280, 0) ;
		Invoke("SetScrollerPosition",0.1f);
		
		// The PlayerPrefs key is written before the popup is shown, so the popup appears only once
		// for as long as the key stays stored.
		if ( ! PlayerPrefs.HasKey ( "isMultiplierPopupShown" ) )
		{
			PlayerPrefs.SetInt ( "isMultiplierPopupShown" , 1 );
			MenuManager.Instance.popupRef.ShowPopup(" " , "Complete these objectives to permanently increase your multiplier and score even higher!" , null , null, PopUpType.Ok , PopUpSize.Normal ,"Yes", "No" , "Ok" ) ;	
		}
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
		if(isActive)
		{
			
			GUI.Label(new Rect( 0 , Screen.height / 2 -50, 110, 50) , "index Counter : " + indexCounter);
			
			if(GUI.Button(new Rect( 0,Screen.height / 2  - 25 ,100,50), "Obj Complete" ))
			{
				// With 10 objectives, Obj Complete acts for indexCounter 0 to 9 and leaves it at
				// 10. Obj Uncomplete acts for 1 to 10, decrementing first so it undoes the last
				// index completed.
				if(indexCounter < AllObjectives.Length && indexCounter >= 0)
				{
					AchievementManager.Instance.SetAchievement(indexCounter, true) ;
					SetAllValues() ;
					indexCounter++ ;
				}
				scrollMenu.repositionClipping = true;
				scrollMenu.SetValue(1f);
			}
			
			if(GUI.Button(new Rect( Screen.width - 100 ,Screen.height / 2  - 25 ,100,50), "Obj Uncomplete" ))
			{
				if(indexCounter <= AllObjectives.Length && indexCounter > 0)
				{
					indexCounter-- ;
					AchievementManager.Instance.SetAchievement(indexCounter, false) ;
					SetAllValues() ;
				}
				scrollMenu.repositionClipping = true;
				scrollMenu.SetValue(1f);
			}
			
			if(GUI.Button(new Rect( 0,Screen.height*0.75f  - 25 ,100,50), "ResetObjectives" ))
			{
				// Resets every achievement and moves the debug position back to zero.
				AchievementManager.Instance.ResetAllAchievementsToUnEarned() ;
				SetAllValues() ;
				indexCounter = 0 ;
				scrollMenu.repositionClipping = true;
				scrollMenu.SetValue(1f);
			}
			
			if(GUI.Button(new Rect( Screen.width - 100 ,Screen.height*0.75f  - 25 ,100,50), "SkipObjective" ))
			{
				
				// Advances the debug position without changing any achievement, so the next Obj
				// Complete targets the following objective.
				if(indexCounter < AllObjectives.Length && indexCounter >= 0)
				{
					indexCounter++ ;
				}
			}
		}
	}
	
	void BackBtnClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			MenuManager.Instance.ShowPreviousMenu();
			DataManager.Instance.Play_ButtonClickSound();
		}
	}
}
