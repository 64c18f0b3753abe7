using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static GameHost Play(string prefs)
	{
		GameHost host = new GameHost();
		host.Start(new GameHost.Options { PrefsPath = prefs });
		host.Execute("wait 5");
		host.Execute("press MainMenu PlayGameClicked");
		return host;
	}

	/// <summary>Runs in 0.1 s steps until the screen holds the text, noting each tutorial message the first time it shows; swipes up before the lesson's jump obstacle when asked.</summary>
	static string RunUntil(GameHost host, string text, float seconds, bool jump, List<string> messages = null)
	{
		return RunUntil(host, () => host.Show().Contains(text), seconds, jump, messages);
	}

	static string RunUntil(GameHost host, Func<bool> done, float seconds, bool jump, List<string> messages = null)
	{
		for (float t = 0; t < seconds; t += 0.1f)
		{
			host.Execute("wait 0.1");
			if (messages != null)
				foreach (string line in host.Show().Split('\n'))
					if (line.Contains("tutorialMsg: ") && !messages.Contains(line.Trim()))
						messages.Add(line.Trim());
			if (done())
				return host.Show();
			GameObject obstacle = GameObject.Find("LessonJumpObstacle");
			if (jump && obstacle != null && GameManager.Instance.Player.currentState.Name == "Running")
			{
				float ahead = obstacle.transform.TransformPoint(obstacle.GetComponent<BoxCollider>().center).z - GameManager.Instance.PlayerGO.transform.position.z;
				if (ahead > 0 && ahead < 5)
					host.Execute("swipe up");
			}
		}
		throw new Exception("never done:\n" + host.Show());
	}

	[Fact]
	public void LessonsShowTheirMessagesAndArrowsInOrderAndDyingRetriesTheLesson()
	{
		GameHost host = Play(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
		List<string> messages = new List<string>();
		RunUntil(host, "tutorialMsg: Swipe Left And Right To Turn", 5, false, messages);
		RunUntil(host, "tutorialFlyingMsg: Nice Job", 5, false);
		Assert.True(MenuManager.Instance.hudRef.tutorialArrowsTweener[(int)TutorialArrowsOptions.LeftArrow].gameObject.activeSelf);
		RunUntil(host, "player: NoJumpToDeath", 20, false, messages);
		Assert.Equal(new[] { "HUDMenu/tutorialMsg: Swipe Left And Right To Turn", "HUDMenu/tutorialMsg: Swipe Down to Slide", "HUDMenu/tutorialMsg: Swipe Up to Jump" }, messages);

		messages.Clear();
		string screen = RunUntil(host, "tutorialMsg: Swipe Up to Jump", 5, false, messages);
		Assert.Contains("game: playingTutorial", screen);
		Assert.Contains("menu: HUD", screen);
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled < 40);
		Assert.Single(messages);
	}

	[Fact]
	public void FinishingTheLessonsSavesTheTutorialDoneAndSwitchesToTheNormalGame()
	{
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		GameHost host = Play(prefs);
		RunUntil(host, () => GameManager.Instance.currentState.Name == "playingGame", 60, true);
		string screen = host.Show();
		Assert.Contains("menu: HUD", screen);
		Assert.Equal(SegmentsGenerator.GenerationModes.Random, SegmentsGenerator.Instance.generationMode);
		Assert.Contains("firstRunTutorialIsDone\t1", File.ReadAllText(prefs));
		RunUntil(host, "menu: RestartMenu", 30, false);

		host = Play(prefs);
		Assert.Contains("menu: PreGameBoostMenu", host.Show());
	}

	[Fact]
	public void SkipEndsTheTutorialAndSavesItDone()
	{
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		GameHost host = Play(prefs);
		RunUntil(host, () => MenuManager.Instance.hudRef.SkipTutorialBtn.activeSelf, 60, true);
		Assert.Contains("game: playingTutorial", host.Show());

		host.Execute("press HUDMenu SkipTutorialButtonClicked");
		string screen = host.Show();
		Assert.Contains("game: playingGame", screen);
		Assert.Contains("tutorialMsg: Good Luck Now You are ready To Play", screen);
		Assert.Equal(SegmentsGenerator.GenerationModes.Random, SegmentsGenerator.Instance.generationMode);
		Assert.Contains("firstRunTutorialIsDone\t1", File.ReadAllText(prefs));
	}
}
