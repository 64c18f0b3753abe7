/*
 * Plays the first-run tutorial from empty prefs, so Play goes from the main menu straight into it.
 * RunUntil advances in 0.1 s steps, collects each tutorial message once and, when passing, makes
 * each lesson's move as the runner reaches it. The tests check the message order, that dying
 * repeats the current lesson, and that finishing or skipping saves the tutorial as done and starts
 * the normal game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static GameHost Play(string prefs)
	{
		GameHost host = RunJobsTests.Start(prefs);
		host.Execute("press MainMenu PlayGameClicked");
		return host;
	}

	/// <summary>Runs in 0.1 s steps until the screen holds the text, noting each tutorial message the first time it shows; when asked, passes each lesson's hazard with its move.</summary>
	static string RunUntil(GameHost host, string text, float seconds, bool pass, List<string> messages = null)
	{
		return RunUntil(host, () => host.Show().Contains(text), seconds, pass, messages);
	}

	static string RunUntil(GameHost host, Func<bool> done, float seconds, bool pass, List<string> messages = null)
	{
		// The steps are 0.1 s, so seconds sets how many run before the exception carrying the
		// shown screen.
		for (float t = 0; t < seconds; t += 0.1f)
		{
			host.Execute("wait 0.1");
			if (messages != null)
				foreach (string line in host.Show().Split('\n'))
					if (line.Contains("tutorialMsg: ") && !messages.Contains(line.Trim()))
						messages.Add(line.Trim());
			if (done())
				return host.Show();
			// Turn lessons are passed by a left swipe whenever turn input opens.
			if (pass && GameManager.Instance.PlayerController.allowTurnInput)
				host.Execute("swipe left");
			foreach (TutorialSegment step in UnityEngine.Object.FindObjectsOfType(typeof(TutorialSegment)) as TutorialSegment[])
			{
				// This is the runner's position in the lesson segment's own space. The move is
				// made at 5 to 8 along z, or 1.5 to 4.5 for the wall run, within 3 across and
				// while Running; any other lesson type maps to an empty command.
				Vector3 at = step.transform.InverseTransformPoint(GameManager.Instance.PlayerGO.transform.position);
				float from = step.lessonType == TutorialSegment.LessonTypes.RightWallRun ? 1.5f : 5;
				if (pass && at.z > from && at.z < from + 3 && Math.Abs(at.x) < 3 && GameManager.Instance.Player.currentState.Name == "Running")
					host.Execute(step.lessonType switch { TutorialSegment.LessonTypes.Slide => "swipe down", TutorialSegment.LessonTypes.Jump => "swipe up",
						TutorialSegment.LessonTypes.RightWallRun => "swipe right", TutorialSegment.LessonTypes.FatVaseObstacle => "tap", _ => "" });
			}
		}
		throw new Exception("never done:\n" + host.Show());
	}

	[Fact]
	public void LessonsShowTheirMessagesAndArrowsInOrderAndDyingRetriesTheLesson()
	{
		GameHost host = Play(RunJobsTests.Prefs());
		List<string> messages = new List<string>();
		RunUntil(host, "tutorialMsg: Swipe Left And Right To Turn", 5, false, messages);
		// Passing the turn shows the flying message and the left arrow. No move is made after
		// that, so the slide lesson kills the runner with only two messages shown.
		RunUntil(host, "tutorialFlyingMsg: Nice Job", 5, true);
		Assert.True(MenuManager.Instance.hudRef.tutorialArrowsTweener[(int)TutorialArrowsOptions.LeftArrow].gameObject.activeSelf);
		RunUntil(host, "player: NoSlideToDeath", 20, false, messages);
		Assert.Equal(new[] { "HUDMenu/tutorialMsg: Swipe Left And Right To Turn", "HUDMenu/tutorialMsg: Swipe Down to Slide" }, messages);

		messages.Clear();
		// Dying restarts the slide lesson, with the distance travelled below 40, and shows its
		// message once more.
		string screen = RunUntil(host, "tutorialMsg: Swipe Down to Slide", 5, false, messages);
		Assert.Contains("game: playingTutorial", screen);
		Assert.Contains("menu: HUD", screen);
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled < 40);
		Assert.Single(messages);
	}

	[Fact]
	public void FinishingTheLessonsSavesTheTutorialDoneAndSwitchesToTheNormalGame()
	{
		string prefs = RunJobsTests.Prefs();
		GameHost host = Play(prefs);
		RunUntil(host, "tutorialMsg: Tap Anywhere", 60, true);
		// Not tapping at the vase lesson trips and kills the runner, and the tap lesson restarts
		// below 40 m.
		RunUntil(host, () => GameManager.Instance.Player.currentState.Name == "Tripping", 5, false);
		RunUntil(host, () => GameManager.Instance.Player.currentState.Name == "TrippingToDeath", 3, false);
		RunUntil(host, "tutorialMsg: Tap Anywhere", 5, false);
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled < 40);
		// Once the game reaches playingGame, the generator is in Random mode and the prefs file
		// already holds the done flag. A new Play on the same file opens the boost menu.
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
		string prefs = RunJobsTests.Prefs();
		GameHost host = Play(prefs);
		// Passes lessons until the skip button shows, still in the tutorial. Pressing it switches
		// at once to the normal game.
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
