/*
 * Screen listing objectives that were just completed. InitializeMenu instantiates one prefab row
 * per objective from DataManager, parents it under the objectiveParent grid and links it to the
 * scroll panel. ShowMenu plays the open tween, hides the buttons and calls SetAllValues.
 * SetAllValues fills rows from the recent achievements, hides the rest, and shows the next
 * objective and the current multiplier. TweenFinished brings the buttons back once the menu is
 * open.
 */
using UnityEngine;

public class ObjectivesCompletedMenuScript : Menu 
{
	UITweener ObjectivesCompletedMenuTweener ;
	
	protected override void InitializeMenu()
	{
		ID = "ObjectivesCompletedMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		AchievementMgr[] objectives = DataManager.Instance.GetObjectivesArray() ;
		AllObjectives = new ConditionBasedObjectEnablerScript[objectives.Length] ;
		for(int i =0 ; i< objectives.Length ; i++)
		{
			
			tempGameObject = GameObject.Instantiate(objectivePrefab, Vector3.zero, Quaternion.identity) as GameObject ;
			tempObjective = tempGameObject.GetComponent<ConditionBasedObjectEnablerScript>();
			tempPanel = tempGameObject.GetComponent<UIDragPanelContents>();
			// Single-digit indices get a leading zero: 3 gives Objective03 and 12 gives
			// Objective12, so names sort alphabetically in index order up to 99.
			if(i < 10)
				tempObjective.gameObject.name = "Objective0" + i ;
			else
				tempObjective.gameObject.name = "Objective" + i ;
			tempObjective.transform.parent = objectiveParent.gameObject.transform;
			tempPanel.draggablePanel = scrollMenu ;
			// After reparenting, the scale is set back to one and z to -1, while x and y are kept.
			tempObjective.transform.localScale = Vector3.one ;
			tempObjective.transform.localPosition = new Vector3( tempObjective.transform.localPosition.x , tempObjective.transform.localPosition.y , -1);
			tempObjective.index = i ;
			AllObjectives[i] = tempObjective ;
		}
		objectiveParent.repositionNow = true ;
		scrollMenu.transform.localPosition = new Vector3(0, 125, 0) ;
		scrollMenu.repositionClipping = true;
		scrollMenu.SetValue(1f);
		NGUITools.SetActive(this.gameObject, false);
		ObjectivesCompletedMenuTweener = this.gameObject.GetComponent<UITweener>();
		defaultPosition = this.gameObject.transform.position;
	}
	
	bool isOpen = false;
	public UITweener[] AllMenuButtons ;
	
	Vector3 defaultPosition;
	public ConditionBasedObjectEnablerScript[] AllObjectives ;
	
	public UIDraggablePanel scrollMenu ;
	public UIGrid objScrollGrid ;
	public Vector3 scrollDefaultPos ;
	public ValueEditScript nextObjectiveTitle ;
	public ValueEditScript nextObjectiveDetail ;
	public ValueEditScript multipler ;
	
	ConditionBasedObjectEnablerScript tempObjective ;
	GameObject tempGameObject ;
	UIDragPanelContents tempPanel ;
	
	public GameObject objectivePrefab ;
	public UIGrid objectiveParent ;
	
	static int indexCounter = 0 ;
	
	public override void ShowMenu()
	{
		isActive = true;
		ObjectivesCompletedMenuTweener.Toggle();
		isOpen = true;
		ObjectivesCompletedMenuTweener.Play(isOpen);
		NGUITools.SetActive(this.gameObject, true);
		
		// Buttons start hidden and are only reactivated and played by TweenFinished.
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.gameObject.SetActiveRecursively(false);
		}
		SetAllValues();
		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public override void HideMenu()
	{
		isActive = false;
		ObjectivesCompletedMenuTweener.Reset();
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.Reset();
		}
		NGUITools.SetActive(this.gameObject, false);
	}
	
	/// <summary>
	/// Rows are filled in order. With 2 recent achievements and 10 rows, rows 0 and 1 show
	/// descriptions and rows 2 to 9 are deactivated. There must not be more recent achievements
	/// than rows built at initialization.
	/// </summary>
	void SetAllValues()
	{
		
		AchievementMgr[] recentAchievements = DataManager.Instance.GetRecentAchievments() ;
		for(int i =0 ; i< recentAchievements.Length ; i++)
		{
			AllObjectives[i].SetValue(true, " ", recentAchievements[i].Description) ;
		}
		for(int i = recentAchievements.Length ; i< AllObjectives.Length ; i++)
		{
			AllObjectives[i].gameObject.SetActiveRecursively(false) ;
		}
		
		AchievementMgr nextObj = DataManager.Instance.GetNextAchievement();
		nextObjectiveDetail.SetValue(nextObj.Description) ;
		nextObjectiveTitle.SetValue(" ") ;
		multipler.SetValue(DataManager.Instance.GetMultiplier().ToString());
		scrollMenu.transform.localPosition = new Vector3(0, 125, 0) ;
		// Invoke finds SetScrollerPosition by name, so renaming that method breaks this call
		// without a compile error. The grid reposition and scroll reset then run 0.1 seconds
		// later.
		Invoke("SetScrollerPosition",0.1f);
	}
	
	void SetScrollerPosition()
	{
		objectiveParent.repositionNow = true ;
		scrollMenu.repositionClipping = true;
		scrollMenu.SetValue(1f);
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
		}
	}
	
	/// <summary>
	/// Goes back to whatever menu MenuManager holds as previous, then plays the click sound.
	/// </summary>
	void NextBtnClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			MenuManager.Instance.ShowPreviousMenu();
			DataManager.Instance.Play_ButtonClickSound();
		}
	}
}
