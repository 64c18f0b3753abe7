// The start: does Unity's part for this game. It registers the scene builders, loads the first
// scene, steps frames and carries out the typed commands (what a player's touches and taps do).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityStub;

/// <summary>
/// Turns typed lines into engine actions for this game. Start sets the Engine's prefs path, seed,
/// platform and log path, resets it, registers the two scene builders, loads the loading scene and
/// steps once. Each input command in Execute then steps a frame so its effect shows before the next
/// command. Show reads the manager singletons and the menu labels to report what the screen holds.
/// </summary>
public class GameHost
{
	/// <summary>
	/// Platform must match a RuntimePlatform member's name exactly, because Enum.Parse is called
	/// without ignoring case and throws on any other text.
	/// </summary>
	public class Options
	{
		public string PrefsPath = "playerprefs.txt";
		public int Seed = 1;
		public string Platform = "IPhonePlayer";
		public bool ShowDebugGUI;
		public string LogPath;
	}

	public const string LoadingSceneName = "LoadingScene";

	public void Start(Options options)
	{
		FingerGestures.Reset();
		Engine.PlayerPrefsPath = options.PrefsPath;
		Engine.RandomSeed = options.Seed;
		Engine.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), options.Platform);
		Engine.LogPath = options.LogPath;
		Engine.Reset();
		// The loading builder is wrapped in a delegate so it can carry ShowDebugGUI from the
		// options; GameScene.Build takes no argument and is registered as it is.
		Engine.RegisterScene(LoadingSceneName, delegate { LoadingScene.Build(options.ShowDebugGUI); });
		Engine.RegisterScene("GameScene", GameScene.Build);
		Application.LoadLevel(LoadingSceneName);
		Engine.Step();
	}

	public void Quit()
	{
		Engine.Quit();
	}

	/// <summary>Carries out one typed command and returns what it prints.</summary>
	public string Execute(string line)
	{
		// Runs of spaces and leading or trailing blanks yield the same words, and a blank line
		// prints nothing.
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		switch (words[0])
		{
			case "wait":
				Engine.Run(words.Length > 1 ? Number(words[1]) : 1f);
				return "";
			case "press":
				if (words.Length < 3)
					return "usage: press OBJECT METHOD [ARG]\n";
				// An object counts as a button only if it or an ancestor has a Menu; a missing
				// object and one outside every menu both report no such button.
				GameObject target = GameObject.Find(words[1]);
				Transform menu = target != null ? target.transform : null;
				while (menu != null && menu.GetComponent<Menu>() == null)
					menu = menu.parent;
				if (menu == null)
					return "no such button " + words[1] + "\n";
				// Extra words are joined back with single spaces and typed by Argument, so "press
				// Buy OnClick 3" sends OnClick with an int 3; with DontRequireReceiver, a method
				// no component has is skipped without an error.
				if (words.Length > 3)
					target.SendMessage(words[2], Argument(string.Join(" ", words, 3, words.Length - 3)), SendMessageOptions.DontRequireReceiver);
				else
					target.SendMessage(words[2], SendMessageOptions.DontRequireReceiver);
				Engine.Step();
				return "";
			case "swipe":
				FingerGestures.SwipeDirection direction;
				if (words.Length < 2 || !Enum.TryParse(words[1], true, out direction))
					return "usage: swipe left|right|up|down\n";
				FingerGestures.RaiseSwipe(new Vector2(Screen.width / 2, Screen.height / 2), direction, 1000f);
				Engine.Step();
				return "";
			case "tap":
				FingerGestures.RaiseTap(new Vector2(Screen.width / 2, Screen.height / 2), words.Length > 1 ? int.Parse(words[1]) : 1);
				Engine.Step();
				return "";
			case "tilt":
				Engine.Acceleration = new Vector3(words.Length > 1 ? Number(words[1]) : 0f, 0f, 0f);
				Engine.Step();
				return "";
			case "gui":
				// The text is cut from the trimmed line, not from the split words, so a label's
				// inner spacing survives; Substring(3) drops "gui" and Substring(4) drops "type".
				Engine.ClickGui(line.Trim().Substring(3).Trim());
				Engine.Step();
				return "";
			case "type":
				Engine.TypeGui(line.Trim().Substring(4).Trim());
				Engine.Step();
				return "";
			case "show":
				return Show();
			default:
				return "unknown command " + words[0] + " (wait, press, swipe, tap, tilt, gui, type, show, quit)\n";
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Tries int, then float, then bool, so "3" becomes an int, "3.5" a float, "true" a bool, and
	/// anything else stays text.
	/// </summary>
	static object Argument(string text)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		if (bool.TryParse(text, out b))
			return b;
		return text;
	}

	/// <summary>What the screen shows: states, run figures and the text of the open menus' labels.</summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		MenuManager menus = MenuManager.Instance;
		GameManager game = GameManager.Instance;
		SimpleLoadingScreen loading = SimpleLoadingScreen.Instance;
		text.Append("loading: ").Append(loading != null && loading.gameObject.activeSelf ? "shown" : "closed").Append('\n');
		text.Append("menu: ").Append(menus != null && menus.CurrentMenu != null ? menus.currentMenuState.ToString() : "none").Append('\n');
		text.Append("game: ").Append(game != null && game.currentState != null ? game.currentState.Name : "none").Append('\n');
		Playr player = game != null ? game.Player : null;
		text.Append("player: ").Append(player != null && player.currentState != null ? player.currentState.Name : "none").Append('\n');
		if (game != null && game.PlayerController != null)
			text.Append("distance: ").Append(((int)game.PlayerController.DistanceTravelled).ToString(CultureInfo.InvariantCulture)).Append('\n')
				.Append("score: ").Append(((int)game.LevelScore).ToString(CultureInfo.InvariantCulture)).Append('\n')
				.Append("stars: ").Append(game.CoinsCollected).Append(" (total ").Append(DataManager.Instance.GetTotalCoins()).Append(")\n");
		List<string> labels = new List<string>();
		// Each label is listed under its nearest menu or loading-screen ancestor as screen/label:
		// text, with line breaks flattened; labels with empty text or no such ancestor are
		// dropped.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)) as UILabel[])
		{
			Transform screen = label.transform;
			while (screen != null && screen.GetComponent<Menu>() == null && screen.GetComponent<SimpleLoadingScreen>() == null)
				screen = screen.parent;
			if (screen != null && !string.IsNullOrEmpty(label.text))
				labels.Add(screen.name + "/" + label.name + ": " + label.text.Replace("\n", " "));
		}
		labels.Sort(string.CompareOrdinal);
		foreach (string entry in labels)
			text.Append("  ").Append(entry).Append('\n');
		return text.ToString();
	}
}
