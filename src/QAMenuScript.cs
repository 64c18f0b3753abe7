/*
 * Adds a QA tools menu drawn with Unity's immediate-mode GUI instead of NGUI widgets. DrawDebugGUI
 * switches between two pages held in currentState. The main page edits and applies the death count
 * needed before the review popup and shows the current death counter. The console page shows
 * GameManager's analytics log in a scroll view and can clear it.
 */
using UnityEngine;

public class QAMenuScript : Menu
{
	/// <summary>
	/// Working copy of the threshold being edited, seeded from GameManager at init; it only reaches
	/// GameManager when Apply is pressed.
	/// </summary>
	private int MinDeathValChanger;
	private QAStatesMenu currentState;
	/// <summary>
	/// Kept between frames because GUILayout needs the previous scroll offset passed back in each
	/// frame.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	protected override void InitializeMenu ()
	{
		ID = "QAMenu";
		
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		
		NGUITools.SetActive(gameObject, false);

		MinDeathValChanger = GameManager.Instance.MinNumberOfDeathsForReview;
	}
	
	/// <summary>
	/// Shows the menu.
	/// </summary>
	public override void ShowMenu ()
	{
		// Placed at the world origin each time it is shown.
		gameObject.transform.position = Vector3.zero;
		
		gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Hides the menu.
	/// </summary>
	public override void HideMenu ()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Draws the debug GUI.
	/// </summary>
	public override void DrawDebugGUI ()
	{
		if (currentState == QAStatesMenu.MainPage)
		{
			GUI.skin.box.alignment = TextAnchor.UpperCenter;
			// Rectangles are fractions of the screen size so the layout scales with any
			// resolution.
			GUI.Box(new Rect(Screen.width * 0.08f, Screen.height * 0.22f, Screen.width * 0.25f, Screen.height * 0.16f), "Review Popup");
			int parsedDeaths;
			// Text that does not parse is ignored, and the field is redrawn from
			// MinDeathValChanger each frame, so typing letters leaves the last valid number in
			// place.
			if (int.TryParse(GUI.TextField(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.2f, Screen.height * 0.03f), MinDeathValChanger.ToString()), out parsedDeaths))
			{
				MinDeathValChanger = parsedDeaths;
			}
			if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.2f, Screen.height * 0.07f), "Apply Review\nDeaths"))
			{
				GameManager.Instance.MinNumberOfDeathsForReview = MinDeathValChanger;
			}
			GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * 0.36f, Screen.width * 0.2f, Screen.height * 0.07f), "DeathCount:" + DataManager.Instance.DeathCounter);
			
			GUI.Box(new Rect(Screen.width * 0.08f, Screen.height * 0.39f, Screen.width * 0.25f, Screen.height * 0.11f), "Anayltics");
			if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.42f, Screen.width * 0.2f, Screen.height * 0.07f), "Console"))
			{
				currentState = QAStatesMenu.AnaylaticsConsole;
			}
		}
		else if (currentState == QAStatesMenu.AnaylaticsConsole)
		{
			DrawConsole(GameManager.Instance.AnalyticsConsole);
			if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.17f, Screen.width * 0.2f, Screen.height * 0.07f), "Clear"))
			{
				// Clearing writes an empty string to the shared log in GameManager, so the log
				// itself is emptied and not just this view.
				GameManager.Instance.AnalyticsConsole = string.Empty;
			}
			if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.17f, Screen.width * 0.2f, Screen.height * 0.07f), "QA Main Page"))
			{
				currentState = QAStatesMenu.MainPage;
			}
		}
	}
	
	private void DrawConsole(string textToshow)
	{
		GUI.Box(new Rect(0, Screen.height * 0.25f, Screen.width, Screen.height * 0.75f), string.Empty);
		
		// BeginArea and BeginScrollView must be closed with EndScrollView and EndArea in reverse
		// order within the same call.
		GUILayout.BeginArea(new Rect(0, Screen.height * 0.25f, Screen.width, Screen.height * 0.75f));
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width), GUILayout.Height(Screen.height * 0.75f));
		
		// This changes the shared skin's box alignment, which the main page sets back to
		// UpperCenter each time it draws.
		GUI.skin.box.alignment = TextAnchor.MiddleLeft;
		GUILayout.Box(textToshow);
		
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
	
	private void BackBtnClicked()
	{
		MenuManager.Instance.ShowPreviousMenu();
	}
}
