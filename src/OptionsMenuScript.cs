/*
 * Options screen bound to DataManager settings. InitializeMenu hooks the tutorial and
 * friends-marker scroll bars to handlers that write their new state back. ShowMenu plays the open
 * tween and loads the music, sound, tutorial and marker values into the controls. HideMenu sends
 * OnClick to both scroll bars, restores the cached position and tweeners, then calls
 * DataManager.CheckIfPlayerCancledTutorial before hiding.
 */
using UnityEngine;

public class OptionsMenuScript : Menu 
{
	UITweener OptionsMenuTweener ;
	
	protected override void InitializeMenu()
	{
		ID = "OptionsMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(this.gameObject, false);
		OptionsMenuTweener = this.gameObject.GetComponent<UITweener>();
		defaultPosition = this.gameObject.transform.position;
		
		tutorialScroll.onChange = OnTutorialChanged;
		friendsMarkerScroll.onChange = OnFriendsMarkerChanged;
	}
	
	
	bool isOpen = false;
	public UITweener[] AllMenuButtons ;
	
	Vector3 defaultPosition;
	
	public ValueEditScript musicVolumnBar ;
	public ValueEditScript soundVolumnBar ;
	public LimitScrollBar tutorialScroll ;
	public LimitScrollBar friendsMarkerScroll ;
	public GameObject friendsMarkerTitle ;
	public GameObject friendsMarkerTitleBg ;
	public GameObject TestGUIBtn ;
	
	
	public override void ShowMenu()
	{
		OptionsMenuTweener.Toggle();
		isOpen = true;
		OptionsMenuTweener.Play(isOpen);
		NGUITools.SetActive(this.gameObject, true);
		
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.gameObject.SetActiveRecursively(false);
		}
		SetAllValues();
		
		DataManager.Instance.Play_MenuOpenSound();
		
		if ( TestGUIBtn != null && ! MenuManager.Instance.ShowDebugGUI )
			TestGUIBtn.SetActiveRecursively ( false ) ;
	}
	
	public override void HideMenu()
	{
		// DontRequireReceiver keeps SendMessage from logging an error when no component handles
		// OnClick.
		tutorialScroll.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		friendsMarkerScroll.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		
		this.gameObject.transform.position = defaultPosition;
		OptionsMenuTweener.Reset();
		foreach(UITweener uiTweener in AllMenuButtons)
		{
			uiTweener.Reset();
		}
		DataManager.Instance.CheckIfPlayerCancledTutorial();
		NGUITools.SetActive(this.gameObject, false);
	}
	
	void SetAllValues()
	{
		musicVolumnBar.SetValue(DataManager.Instance.MusicValue);
		soundVolumnBar.SetValue(DataManager.Instance.SoundValue);
		tutorialScroll.SetValue( DataManager.Instance.isTutorialOn );
		friendsMarkerScroll.SetValue( DataManager.Instance.isFriendMarkerOn );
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
	
	void OnTutorialChanged( bool status )
	{
		// The comparison runs before isTutorialOn is overwritten. Only an off-to-on change sets
		// TutorialReactivated, while on-to-off or a repeated on leaves it as it was.
		if ( status != DataManager.Instance.isTutorialOn && status == true )
		{
			MenuManager.Instance.TutorialReactivated = true ;
		}
		
		DataManager.Instance.isTutorialOn = status ;
	}
	
	void OnFriendsMarkerChanged( bool status )
	{
		DataManager.Instance.isFriendMarkerOn = status ;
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
	
	bool isMusicGetFirst = true ;
	/// <summary>
	/// Only the first call after this object is created is dropped. The flag is not set back to
	/// true anywhere here, so every later call stores val in DataManager.MusicValue.
	/// </summary>
	void OnMusicVolumnChange(float val)
	{
		if(isMusicGetFirst)
		{
			isMusicGetFirst = false ;
			return;
		}
		DataManager.Instance.MusicValue = val ;
	}
	
	bool isSoundGetFirst = true ;
	/// <summary>
	/// Uses the same first-call skip as the music handler, applied to DataManager.SoundValue.
	/// </summary>
	void OnSoundVolumnChange(float val)
	{
		if(isSoundGetFirst)
		{
			isSoundGetFirst = false ;
			return;
		}
		DataManager.Instance.SoundValue = val ;
	}
}
