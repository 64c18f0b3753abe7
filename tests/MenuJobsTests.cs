using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

// Issue 10: options, stats, objectives, store, More Coins and persistence, run from the host with the
// commands a player types.
public class MenuJobsTests
{
	const string NoTutorial = "i\tfirstRunTutorialIsDone\t1\n";

	static GameHost Start(string prefsPath)
	{
		GameHost host = new GameHost();
		host.Start(new GameHost.Options { PrefsPath = prefsPath });
		host.Execute("wait 5");
		return host;
	}

	static string Prefs(string content)
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		File.WriteAllText(path, content);
		return path;
	}

	static string Do(GameHost host, params string[] commands)
	{
		foreach (string command in commands)
			host.Execute(command);
		return host.Show();
	}

	static string Text(ValueEditScript value)
	{
		return value.GetComponent<UILabel>().text;
	}

	// Play, buy a Ninja Dash before the run if there are stars for it, use it on the HUD, and run until the run ends.
	static string RunUsingNinjaDash(GameHost host)
	{
		Do(host, "press MainMenu PlayGameClicked", "wait 1", "press PreGameBoostMenu BoostClicked", "press PreGameBoostMenu PlayGameClicked", "wait 4", "press HUDMenu BoostClicked");
		for (int i = 0; i < 60 && MenuManager.Instance.currentMenuState == MenuStates.HUD; i++)
			host.Execute("wait 1");
		return host.Show();
	}

	[Fact]
	public void OptionsSaveVolumesThatTheSoundsFollowAndSwitchTutorialAndFriendMarkers()
	{
		GameHost host = Start(Prefs(""));
		Do(host, "press MainMenu OptionsClicked", "wait 1", "press musicVolumnBar SetValue 0.2", "press soundVolumnBar SetValue 0.3",
			"press tutorialScroll SetValue false", "press tutorialScroll OnClick", "press friendsMarkerScroll SetValue false", "press friendsMarkerScroll OnClick",
			"press OptionsMenu BackBtnClicked", "wait 1");

		Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicVolumn"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("soundVolumn"));
		AudioSource[] sources = SoundsManager.Instance.GetComponents<AudioSource>();
		Assert.Equal(0.2f, sources[0].volume);
		Assert.Contains(sources, s => s.clip != null && s.clip.name == "ButtonClickSound" && s.volume == 0.3f);
		Assert.False(DataManager.Instance.isTutorialOn);
		Assert.True(PlayerPrefs.HasKey("firstRunTutorialIsDone"));
		Assert.False(DataManager.Instance.isFriendMarkerOn);
		host.Quit();
	}
}
