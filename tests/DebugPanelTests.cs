using System;
using System.IO;
using Xunit;

public class DebugPanelTests
{
	static GameHost Start(string prefs, bool debugGui, string platform = "IPhonePlayer")
	{
		GameHost host = new GameHost();
		host.Start(new GameHost.Options { PrefsPath = prefs, ShowDebugGUI = debugGui, Platform = platform });
		host.Execute("wait 5");
		return host;
	}

	static string ObjectiveCompletedThroughThePanel(bool debugGui)
	{
		GameHost host = Start(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"), debugGui);
		host.Execute("press MainMenu ObjectivesClicked");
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
		GameHost host = Start(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"), true);
		host.Execute("gui Obj Complete");
		host.Execute("press MainMenu StatsClicked");
		Assert.Contains("StatsMenu/multiplayer: Multiplier : 10x", host.Show());
	}

	static string HudAfterPlay(string prefs, bool debugGui, string platform)
	{
		GameHost host = Start(prefs, debugGui, platform);
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		return host.Show();
	}

	[Fact]
	public void HudFpsShowsTheFrameRateWithTheDebugGuiInTheEditor()
	{
		Assert.Contains("HUDMenu/fpsLable: 50.00 FPS", HudAfterPlay(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"), true, "OSXEditor"));
	}

	[Fact]
	public void HudFpsStaysOffOnTheDeviceUnlessTheTestingPrefIsSet()
	{
		Assert.DoesNotContain("fpsLable", HudAfterPlay(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"), true, "IPhonePlayer"));
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		File.WriteAllText(prefs, "i\tTesting\t1\n");
		Assert.Contains("HUDMenu/fpsLable: 50.00 FPS", HudAfterPlay(prefs, false, "IPhonePlayer"));
	}
}
