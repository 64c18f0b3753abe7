using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Issue 11: a run from the host, start to death and pause.</summary>
public class RunJobsTests
{
	/// <summary>
	/// Starts the game with the tutorial done and the stars given; with obstacles, a settings file
	/// whose first level spawns only those obstacles (every segment) is saved as the settings URL.
	/// </summary>
	internal static GameHost Launch(int stars, string obstacles = null)
	{
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		string text = "i\tfirstRunTutorialIsDone\t1\ni\ttotalCoins\t" + stars + "\n";
		if (obstacles != null)
		{
			string xml = Regex.Replace(File.ReadAllText(LoadingScene.SettingsPath), "<ObstacleSettings min_segments=\"2\" max_segments=\"4\">.*?</ObstacleSettings>",
				"<ObstacleSettings min_segments=\"1\" max_segments=\"1\">" + obstacles + "</ObstacleSettings>", RegexOptions.Singleline);
			string file = Path.ChangeExtension(prefs, ".xml");
			File.WriteAllText(file, xml);
			text += "s\tSettingsUrl\t" + new Uri(file).AbsoluteUri + "\n";
		}
		File.WriteAllText(prefs, text);
		GameHost host = new GameHost();
		host.Start(new GameHost.Options { PrefsPath = prefs });
		host.Execute("wait 5");
		return host;
	}

	internal static string Weight(string name)
	{
		return "<" + name + "><Weight>1</Weight><MinRecurrence>1</MinRecurrence><MaxRecurrence>1</MaxRecurrence></" + name + ">";
	}

	/// <summary>Play, then Play on the pre-run boost menu.</summary>
	internal static GameHost Play(int stars = 0, string obstacles = null)
	{
		GameHost host = Launch(stars, obstacles);
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		return host;
	}

	[Fact]
	public void StartBoostMenuThenHudCutSceneAndTrackAhead()
	{
		GameHost host = Launch(5000);
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		Assert.Contains("menu: PreGameBoostMenu", host.Show());
		host.Execute("press PreGameBoostMenu BoostClicked");
		Assert.Contains("PreGameBoostMenu/TotalCoins: 4,500", host.Show());
		Assert.Equal(1, DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount);

		host.Execute("press PreGameBoostMenu PlayGameClicked");
		string screen = host.Show();
		Assert.Contains("menu: HUD", screen);
		Assert.Contains("game: playingGame", screen);
		CutSceneCameraScript cut = CutSceneCameraScript.instance;
		Assert.Equal(CutSceneCameraScript.CutSceneState.RunStartAnimation, cut.CurrentState);
		Assert.True(cut.cutSceneCamera.activeSelf);
		host.Execute("wait 3");
		Assert.Equal(CutSceneCameraScript.CutSceneState.Disable, cut.CurrentState);
		Assert.False(cut.cutSceneCamera.activeSelf);
		Assert.True(cut.mainCamera.activeSelf);
		float ahead = 0;
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
			ahead = Math.Max(ahead, segment.transform.position.z - Controller.transform.position.z);
		Assert.True(ahead > 100, "track built " + ahead + " m ahead");
	}

	static PlayerController Controller { get { return GameManager.Instance.PlayerController; } }
}
