using System;
using System.IO;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LoadingOverlayClosesSettingsApplyAndMainMenuOpens()
	{
		GameHost host = new GameHost();
		host.Start(new GameHost.Options { PrefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs") });
		host.Execute("wait 5");

		string screen = host.Show();
		Assert.Contains("loading: closed", screen);
		Assert.Contains("menu: MainMenu", screen);
		Assert.Contains("MainMenu/moreAppLable: FREE APPS", screen);
		Assert.Equal(12f, GameManager.Instance.PlayerController.startSpeed);
		Assert.Equal(20, BonusMeter.Instance.MeterMaxValue);
	}
}
