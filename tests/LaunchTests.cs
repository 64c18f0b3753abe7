/*
 * After start the loading overlay is closed, the main menu is open, and the start-up settings have
 * set the player's start speed and the bonus meter's maximum.
 */
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LoadingOverlayClosesSettingsApplyAndMainMenuOpens()
	{
		GameHost host = RunJobsTests.Start(RunJobsTests.Prefs());
		string screen = host.Show();
		Assert.Contains("loading: closed", screen);
		Assert.Contains("menu: MainMenu", screen);
		Assert.Contains("MainMenu/moreAppLable: FREE APPS", screen);
		Assert.Equal(12f, GameManager.Instance.PlayerController.startSpeed);
		Assert.Equal(20, BonusMeter.Instance.MeterMaxValue);
	}
}
