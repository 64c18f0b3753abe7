/*
 * Plays runs from the host to check deaths, continues and pausing. One test passes an obstacle
 * name through Weight and checks the player state that each obstacle leaves. Another walks through
 * three deaths, their continue offers and the game-over figures that are saved. The last pauses,
 * resumes and checks that leaving a run asks first. The two helpers read the live player state
 * name and the current menu, for use as WaitUntil conditions.
 */
using System.IO;
using Xunit;

/// <summary>Issue 11, jobs 6-8: obstacles, death and pause, played from the host.</summary>
public class DeathPauseTests
{
	static string PlayerState { get { return GameManager.Instance.Player.currentState.Name; } }

	static bool InMenu(MenuStates menu) { return MenuManager.Instance.currentMenuState == menu; }

	[Fact]
	public void AnObstacleOrAGapKillsWithItsDeathAndAVaseBreaksOnAHit()
	{
		GameHost host = RunJobsTests.Play(0, RunJobsTests.Weight("WallJumpObstacle"));
		// This waits for the first state change after Running; with this obstacle it must be the
		// death for not jumping.
		RunJobsTests.WaitUntil(host, () => PlayerState != "Running");
		Assert.Contains("player: NoJumpToDeath", host.Show());
		RunJobsTests.WaitUntil(host, () => InMenu(MenuStates.RestartMenu));
		host.Execute("press RestartMenu MainMenuClicked");
		host.Execute("wait 1");
		// Going back to the main menu after a death must write no exception to the log during the
		// following second.
		Assert.DoesNotContain("Exception", File.ReadAllText(UnityStub.Engine.LogPath));

		host = RunJobsTests.Play(0, RunJobsTests.Weight("WallGapObstacle"));
		RunJobsTests.WaitUntil(host, () => PlayerState != "Running");
		// A gap leaves the player in the Falling state rather than in a state of its own.
		Assert.Contains("player: Falling", host.Show());
		RunJobsTests.WaitUntil(host, () => InMenu(MenuStates.RestartMenu));

		host = RunJobsTests.Play(0, RunJobsTests.Weight("WallBreakableObstacle"));
		RunJobsTests.WaitUntil(host, () => PlayerState != "Running");
		Assert.Contains("player: Tripping", host.Show());
		// A vase only trips the player, so the test finds the vase afterwards and checks that it
		// counts as broken and its idle mesh is hidden.
		BreakableObstacle vase = UnityEngine.Object.FindObjectOfType(typeof(BreakableObstacle)) as BreakableObstacle;
		Assert.True(vase.IsBroken);
		Assert.False(vase.idleMesh.activeSelf);
	}

	[Fact]
	public void ThirdDeathOffersAFreeContinueThenOneForStarsThenGameOverIsSaved()
	{
		GameHost host = RunJobsTests.Play(5000, RunJobsTests.Weight("WallJumpObstacle"));
		// Setting the counter to 3 before the first death is what makes that death offer a free
		// continue, and the counter then reaches 4.
		DataManager.Instance.DeathCounter = 3;
		RunJobsTests.WaitUntil(host, () => InMenu(MenuStates.ContinueMenu));
		Assert.Contains("ContinueMenu/continueTitle: Free Continue", host.Show());
		// On the free continue, Skip still resumes the run, as the Running and HUD checks show.
		host.Execute("press ContinueMenu SkipClicked");
		RunJobsTests.WaitUntil(host, () => PlayerState == "Running");
		Assert.Contains("menu: HUD", host.Show());
		Assert.Equal(4, DataManager.Instance.DeathCounter);

		RunJobsTests.WaitUntil(host, () => InMenu(MenuStates.ContinueMenu));
		string screen = host.Show();
		Assert.Contains("ContinueMenu/continueTitle: Continue?", screen);
		Assert.Contains("ContinueMenu/continuePrice: 100", screen);
		Assert.Contains("ContinueMenu/contiueCountdown: 5", screen);
		host.Execute("press ContinueMenu ContinueClicked");
		// The paid continue costs 100 with a 5 second countdown, so paying takes the stars from
		// 5000 to 4900.
		Assert.Equal(4900, DataManager.Instance.GetTotalCoins());
		RunJobsTests.WaitUntil(host, () => PlayerState == "Running");

		RunJobsTests.WaitUntil(host, () => InMenu(MenuStates.ContinueMenu));
		// The next continue doubles the price to 200, and skipping it ends the run.
		Assert.Contains("ContinueMenu/continuePrice: 200", host.Show());
		host.Execute("press ContinueMenu SkipClicked");
		screen = host.Show();
		// Score and distance are read after the run ends so they can be compared with the restart
		// menu and the saved prefs. The score is formatted with thousands separators, so 12345
		// shows as 12,345.
		int score = (int)GameManager.Instance.LevelScore, distance = (int)GameManager.Instance.PlayerController.DistanceTravelled;
		Assert.Contains("menu: RestartMenu", screen);
		Assert.Contains("RestartMenu/thisRunScore: " + string.Format("{0:#,###0}", score), screen);
		Assert.Contains("RestartMenu/thisRunDistance: " + distance + "m", screen);
		Assert.Contains("RestartMenu/thisRunCoins: " + GameManager.Instance.CoinsCollected, screen);
		// Saved prefs are lines of key, tab, value and newline, and this is the first finished
		// game, so gamesPlayed is 1.
		string saved = File.ReadAllText(UnityStub.Engine.PlayerPrefsPath);
		Assert.Contains("highScore\t" + score + "\n", saved);
		Assert.Contains("longestRun\t" + distance + "\n", saved);
		Assert.Contains("gamesPlayed\t1\n", saved);

		host.Execute("press RestartMenu RunAgainClicked");
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		host.Execute("wait 2");
		Assert.Contains("player: Running", host.Show());
		// After Run Again and 2 seconds the distance lies between 10 and 40, which holds only if
		// the new run started again from zero.
		Assert.InRange(GameManager.Instance.PlayerController.DistanceTravelled, 10, 40);
	}

	[Fact]
	public void PauseShowsTheRunResumeCountsDownNewGameAndMainMenuAskFirst()
	{
		GameHost host = RunJobsTests.Play(0, "");
		host.Execute("wait 2");
		host.Execute("press HUDMenu PauseButtonClicked");
		string screen = host.Show();
		Assert.Contains("menu: PauseMenu", screen);
		Assert.Contains("PauseMenu/thisRunScore: " + (int)GameManager.Instance.LevelScore, screen);
		Assert.Contains("PauseMenu/NextObjectDetail: " + DataManager.Instance.GetNextAchievement().Description, screen);
		float distance = GameManager.Instance.PlayerController.DistanceTravelled;
		host.Execute("wait 1");
		// The game stays paused for a second before resuming; resuming starts a countdown from 3.
		host.Execute("press PauseMenu ResumeClicked");
		Assert.Contains("HUDMenu/CountDown: 3", host.Show());
		host.Execute("wait 1");
		// During the countdown the distance must not change at all.
		Assert.Equal(distance, GameManager.Instance.PlayerController.DistanceTravelled);
		host.Execute("wait 3");
		// Once the countdown ends the run moves again, by more than 5 m in 3 seconds.
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled > distance + 5);

		host.Execute("press HUDMenu PauseButtonClicked");
		host.Execute("press PauseMenu NewGameClicked");
		Assert.Contains("PopUpMenu/popupTitle: Restart Game?", host.Show());
		host.Execute("press PopUpMenu YesBtnClicked");
		Assert.Contains("menu: PreGameBoostMenu", host.Show());
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		host.Execute("wait 1");
		host.Execute("press HUDMenu PauseButtonClicked");
		host.Execute("press PauseMenu MainMenuClicked");
		Assert.Contains("PopUpMenu/popupTitle: Exit Game?", host.Show());
		// The exit question is shown while the pause menu is still the current menu; only Yes
		// leads to the main menu.
		Assert.Contains("menu: PauseMenu", host.Show());
		host.Execute("press PopUpMenu YesBtnClicked");
		Assert.Contains("menu: MainMenu", host.Show());
		host.Execute("wait 1");
		Assert.DoesNotContain("Exception", File.ReadAllText(UnityStub.Engine.LogPath));
	}
}
