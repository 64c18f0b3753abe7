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
	internal static GameHost Launch(int stars, string obstacles = null, string level1 = null)
	{
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		string text = "i\tfirstRunTutorialIsDone\t1\ni\ttotalCoins\t" + stars + "\n";
		if (obstacles != null)
		{
			string xml = Regex.Replace(File.ReadAllText(LoadingScene.SettingsPath), "<ObstacleSettings min_segments=\"2\" max_segments=\"4\">.*?</ObstacleSettings>",
				"<ObstacleSettings min_segments=\"1\" max_segments=\"1\">" + obstacles + "</ObstacleSettings>", RegexOptions.Singleline);
			if (level1 != null)
				xml = xml.Replace("<DifficultyLevel name=\"Level1\" min_distance=\"500\" max_distance=\"800\"", level1);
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
	internal static GameHost Play(int stars = 0, string obstacles = null, string level1 = null)
	{
		GameHost host = Launch(stars, obstacles, level1);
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

	[Fact]
	public void RunningSpeedsUpCountsMilestonesRenewsTrackAndStepsDifficulty()
	{
		GameHost host = Play(0, "", "<DifficultyLevel name=\"Level1\" min_distance=\"260\" max_distance=\"270\"");
		host.Execute("wait 8");
		string screen = host.Show();
		Assert.Equal("Level1", DifficultyManager.Instance.currentLevel.LevelName);
		Assert.Equal(15f, Controller.MaxSpeed);
		Assert.True(Controller.Speed > 14.5f && Controller.Speed <= 15f, "speed " + Controller.Speed);
		int distance = int.Parse(Regex.Match(screen, "distance: (\\d+)").Groups[1].Value);
		Assert.InRange(distance, 90, 130);
		Assert.Contains("HUDMenu/scoreCount: " + GameManager.Instance.LevelScore, screen);

		host.Execute("wait 11");
		screen = host.Show();
		Assert.Contains("HUDMenu/achivementsMsgLable: 250m", screen);
		Assert.Equal("Level2", DifficultyManager.Instance.currentLevel.LevelName);
		Assert.Equal(18f, Controller.MaxSpeed);
		Assert.Equal(2, Obstacle("WallJumpObstacle").SpawningWeight);
		float behind = float.MaxValue, ahead = 0, z = Controller.transform.position.z;
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
		{
			behind = Math.Min(behind, segment.transform.position.z - z);
			ahead = Math.Max(ahead, segment.transform.position.z - z);
		}
		Assert.True(behind > -60 && ahead > 100, "track from " + behind + " to " + ahead);
	}

	static Segment Obstacle(string name)
	{
		foreach (Segment segment in SegmentsGenerator.Instance.SegmentCategories[0].Obstacles)
			if (segment.primaryObstacle.obstacleName == name)
				return segment;
		return null;
	}

	static PlayerController Controller { get { return GameManager.Instance.PlayerController; } }
}
