/*
 * Provides one reusable confirmation popup that other menus open through
 * MenuManager.Instance.popupRef.ShowPopup. The caller passes a title, a message, optional Yes and
 * No callbacks, a button layout type and a size. The size is cast to an int and indexes parallel
 * arrays of parent objects, labels and buttons. Each button click plays a sound, runs its stored
 * callback if there is one, and hides the popup.
 */
using UnityEngine;

public class PopUpMenuScript : Menu
{
    #region delcares

    public delegate void PopupDelegate();

	/// <summary>
	/// Callbacks stored by ShowPopup and replaced on every call, so only the latest caller's
	/// handlers run.
	/// </summary>
	public PopupDelegate YesBtnDelegate;
	public PopupDelegate NoBtnDelegate;

	public Vector2 DefaultPosition;
	
	public bool isPopupShowing;

	private UITweener _popupTweener;
	/// <summary>
	/// Lazily cached tween on the popup object; fetched on first use because ShowPopup can run
	/// before anything else has touched it.
	/// </summary>
	public UITweener popupTweener
	{
		get 
		{
			if(_popupTweener == null)
			{
				_popupTweener = gameObject.GetComponent<UITweener>();
			}
			return _popupTweener;
		}
	}
	/// <summary>
	/// Indexed by (int)PopUpSize, like popupMsg and the button and label arrays, so every array
	/// must list the sizes in the same order.
	/// </summary>
	public GameObject[] PopupsParents;

	public GameObject[] yesBtn;
	public GameObject[] noBtn;
	public GameObject[] okBtn;
	
	public UILabel[] yesBtnLable;
	public UILabel[] noBtnLable;
	public UILabel[] okBtnLable;

	public UILabel popupTitle;
	public UILabel[] popupMsg;

    public UISprite lightsOffSprite; 

    #endregion delcares


    protected override void InitializeMenu ()
	{		
		NGUITools.SetActive(gameObject, false);

        // The dim overlay is scaled to a fixed 1536 by 2048 size when the popup is set up.
        lightsOffSprite.gameObject.transform.localScale = new Vector3(1536,2048,1);
	}
	
	private void NoBtnClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		if (NoBtnDelegate != null)
		{
			// The callback runs before HideMenu, so a callback that opens another popup has its
			// popup hidden right after.
			NoBtnDelegate();
		}
		
		HideMenu();
	}
	
	private void YesBtnClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
	
		if (YesBtnDelegate != null)
		{
			YesBtnDelegate();
		}
		
		HideMenu();
	}
	
	private void OkBtnClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();

		HideMenu();
	}
	
	public override void HideMenu ()
	{
		isPopupShowing = false;
		NGUITools.SetActive(gameObject, false);
	}
	
	public void ShowPopup(string TitleToShow, 
        string MsgTextToShow, 
        PopupDelegate YesDelegate, 
        PopupDelegate NoDelegate, 
        PopUpType type, 
        PopUpSize popupSize = PopUpSize.Normal,
        string yesBtnText = "Yes",
        string noBtntext = "No",
        string okBtntext = "Ok")
	{
		isPopupShowing = true;
		// Only X and Y come from DefaultPosition; the current Z is kept.
		gameObject.transform.position = new Vector3(DefaultPosition.x, DefaultPosition.y, gameObject.transform.position.z);
		
		YesBtnDelegate = YesDelegate;
		NoBtnDelegate = NoDelegate;
		
		popupTitle.text = TitleToShow;
		popupMsg[(int)popupSize].text = MsgTextToShow;
		
		// Reset, then Toggle and Play(true), restarts the open animation from the start even if a
		// previous popup left it partway.
		popupTweener.Reset();
		
		popupTweener.Toggle();
		popupTweener.Play(true);
		
		NGUITools.SetActive(gameObject, true);
		
		// Every size's parent is switched off and only the requested one is switched back on,
		// which also re-activates all of its buttons before the type check hides some of them.
		for(int i = 0; i < PopupsParents.Length; i++)
		{
			PopupsParents[i].SetActiveRecursively(false);
		}
		
		PopupsParents[(int)popupSize].SetActiveRecursively(true);
        // The dim overlay stays hidden while the popup animates in, and TweenFinished turns it on
        // afterwards.
        lightsOffSprite.gameObject.SetActiveRecursively(false);
		
        // An Ok popup shows only the Ok button; any other type hides Ok and keeps Yes and No.
        if (type == PopUpType.Ok)
        {
            NGUITools.SetActive(yesBtn[(int)popupSize].gameObject, false);
            NGUITools.SetActive(noBtn[(int)popupSize].gameObject, false);
        }
        else
        {
            NGUITools.SetActive(okBtn[(int)popupSize].gameObject, false);
        }

		yesBtnLable[(int)popupSize].text = yesBtnText;
		noBtnLable[(int)popupSize].text = noBtntext;
		okBtnLable[(int)popupSize].text = okBtntext;
	}
	
	private void TweenFinished()
	{
        lightsOffSprite.gameObject.SetActiveRecursively(true);
	}
}
