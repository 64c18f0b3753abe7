/*
 * Checks that the debug GUI panel acts only when it is enabled and only for the menu that is open,
 * and when the HUD shows a frame rate. Completing an objective through the panel raises the stats
 * multiplier from 10x to 11x, which is how the panel's effect is seen.
 */
using Xunit;

public class DebugPanelTests
{
	static string ObjectiveCompletedThroughThePanel(bool debugGui)
	{
		GameHost host = RunJobsTests.Start(RunJobsTests.Prefs(), debugGui);
		host.Execute("press MainMenu ObjectivesClicked");
		// This presses the objectives panel's Complete button; with the debug GUI off it must
		// leave the multiplier at 10x.
		host.Execute("gui Obj Complete");
		host.Execute("press ObjectivesMenu BackBtnClicked");
		host.Execute("press MainMenu StatsClicked");
		return host.Show();
	}

	[Fact]
	public void OpenMenusPanelButtonActsWithTheDebugGuiOnly()
	{
		Assert.Contains("StatsMenu/multiplayer: Multiplier : 11x", ObjectiveCompletedThroughThePanel(true));
		Assert.Contains("StatsMenu/multiplayer: Multiplier : 10x", ObjectiveCompletedThroughThePanel(false));
	}

	[Fact]
	public void PanelOfAMenuThatIsNotOpenDoesNotAct()
	{
		GameHost host = RunJobsTests.Start(RunJobsTests.Prefs(), true);
		host.Execute("gui Obj Complete");
		host.Execute("press MainMenu StatsClicked");
		Assert.Contains("StatsMenu/multiplayer: Multiplier : 10x", host.Show());
	}

	static string HudAfterPlay(string prefs, bool debugGui, string platform)
	{
		GameHost host = RunJobsTests.Start(prefs, debugGui, platform);
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		return host.Show();
	}

	[Fact]
	public void HudFpsShowsTheFrameRateWithTheDebugGuiInTheEditor()
	{
		Assert.Contains("HUDMenu/fpsLable: 50.00 FPS", HudAfterPlay(RunJobsTests.Prefs(), true, "OSXEditor"));
	}

	[Fact]
	public void HudFpsStaysOffOnTheDeviceUnlessTheTestingPrefIsSet()
	{
		// On the device the debug GUI alone does not show the label, but the Testing pref set to 1
		// does, even without the debug GUI.
		Assert.DoesNotContain("fpsLable", HudAfterPlay(RunJobsTests.Prefs(), true, "IPhonePlayer"));
		Assert.Contains("HUDMenu/fpsLable: 50.00 FPS", HudAfterPlay(RunJobsTests.Prefs("i\tTesting\t1\n"), false, "IPhonePlayer"));
	}
}
