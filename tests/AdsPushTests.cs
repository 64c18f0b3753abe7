/*
 * Checks the ad and push requests one session makes: push setup with placeholder IDs and an
 * interstitial at start, a second interstitial at game over, and a more-apps request from each of
 * the main menu and restart menu buttons.
 */
using ChartboostSDK;
using Xunit;

public class AdsPushTests
{
	[Fact]
	public void StartInitialisesPushMainMenuAndGameOverAskForInterstitialsFreeAppsForMoreApps()
	{
		// The request logs are static and shared between tests, so each is emptied before
		// launching.
		AdmobAds.Requests.Clear();
		GameThrive.Requests.Clear();
		Chartboost.Requests.Clear();
		GameHost host = RunJobsTests.Launch(0);
		Assert.Equal(new[] { "Init YOUR_GAMETHRIVE_APP_ID YOUR_GOOGLE_PROJECT_NUMBER" }, GameThrive.Requests);
		Assert.Equal(new[] { "InitializeAds", "ShowInterAd" }, AdmobAds.Requests);

		host.Execute("press MainMenu MoreCoinsClicked");
		Assert.Equal(new[] { "showMoreApps Default" }, Chartboost.Requests);

		RunJobsTests.Play(host);
		for (int i = 0; i < 60 && !host.Show().Contains("menu: RestartMenu"); i++)
			host.Execute("wait 1");
		Assert.Contains("menu: RestartMenu", host.Show());
		Assert.Equal(new[] { "InitializeAds", "ShowInterAd", "ShowInterAd" }, AdmobAds.Requests);

		host.Execute("press RestartMenu FreeGamesClicked");
		Assert.Equal(new[] { "showMoreApps Default", "showMoreApps Default" }, Chartboost.Requests);
	}
}
