/*
 * Drives the options, stats, objectives, store and More Coins menus through host commands and
 * checks what they show and save. Do runs commands in order and returns the screen. Run plays one
 * run from the main menu until the HUD closes, optionally buying and using a Ninja Dash and
 * calling back during the run. Earned reads an objective row's earned mark, and Menus gathers
 * several menus into one string so that two game starts can be compared. Purchase tests subscribe
 * to the agent's static events and remove their handlers in finally blocks.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

// Issue 10: options, stats, objectives, store, More Coins and persistence, run from the host with the
// commands a player types.
public class MenuJobsTests
{
	/// <summary>
	/// Each line of a prefs string has tab-separated fields and ends with a newline.
	/// </summary>
	const string NoTutorial = "i\tfirstRunTutorialIsDone\t1\n";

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

	// From the main menu: play, run (using a Ninja Dash bought before it, if asked) until the run ends.
	static string Run(GameHost host, bool ninjaDash, Action duringRun = null)
	{
		Do(host, "press MainMenu PlayGameClicked", "wait 1");
		if (ninjaDash)
			host.Execute("press PreGameBoostMenu BoostClicked");
		Do(host, "press PreGameBoostMenu PlayGameClicked", "wait 4");
		if (ninjaDash)
			host.Execute("press HUDMenu BoostClicked");
		if (duringRun != null)
			duringRun();
		// This allows up to 60 one-second waits and stops as soon as any menu other than the HUD
		// is current, such as the restart menu or the objectives-completed menu.
		for (int i = 0; i < 60 && MenuManager.Instance.currentMenuState == MenuStates.HUD; i++)
			host.Execute("wait 1");
		return host.Show();
	}

	[Fact]
	public void OptionsSaveVolumesThatTheSoundsFollowAndSwitchTutorialAndFriendMarkers()
	{
		GameHost host = RunJobsTests.Start(RunJobsTests.Prefs(""));
		// Each scroll is given its value and then a click, and it is the click that applies the
		// value.
		Do(host, "press MainMenu OptionsClicked", "wait 1", "press musicVolumnBar SetValue 0.2", "press soundVolumnBar SetValue 0.3",
			"press tutorialScroll SetValue false", "press tutorialScroll OnClick", "press friendsMarkerScroll SetValue false", "press friendsMarkerScroll OnClick",
			"press OptionsMenu BackBtnClicked", "wait 1");

		Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicVolumn"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("soundVolumn"));
		AudioSource[] sources = SoundsManager.Instance.GetComponents<AudioSource>();
		// The first AudioSource follows the music volume, while the button click sound follows the
		// sound volume.
		Assert.Equal(0.2f, sources[0].volume);
		Assert.Contains(sources, s => s.clip != null && s.clip.name == "ButtonClickSound" && s.volume == 0.3f);
		Assert.False(DataManager.Instance.isTutorialOn);
		// Turning the tutorial off also writes the firstRunTutorialIsDone key.
		Assert.True(PlayerPrefs.HasKey("firstRunTutorialIsDone"));
		Assert.False(DataManager.Instance.isFriendMarkerOn);
		host.Quit();
	}

	[Fact]
	public void StoreBuysUtilitiesUpgradesToFullAndACharacterTheRunUses()
	{
		GameHost host = RunJobsTests.Launch(95500);
		Do(host, "press MainMenu StoreClicked", "wait 1", "press StoreMenu ResurrectionClicked", "press StoreMenu BoostClicked", "press StoreMenu MegaBoostClicked");
		StoreMenuScript store = (StoreMenuScript)UnityEngine.Object.FindObjectOfType(typeof(StoreMenuScript));
		Assert.Equal(new[] { "1", "1", "1" }, new[] { store.Resurrection, store.Boost, store.MegaBoost }.Select(r => Text(r.floatValueObject)));
		// Starting from 95500, Resurrection costs 1000, Boost 500 and Mega Boost 2500, which
		// leaves 91500 with one of each.
		Assert.Equal(95500 - 1000 - 500 - 2500, DataManager.Instance.GetTotalCoins());

		foreach (string upgrade in new[] { "MegaCoinClicked", "MagnetClicked", "InvisiblityClicked", "BoostPowerClicked", "CoinValueClicked" })
			for (int level = 0; level < 5; level++)
				host.Execute("press StoreMenu " + upgrade);
		// Each upgrade costs 15500 over its five levels, so the five upgrades cost 77500 and leave
		// 14000, with every row showing FULL.
		Assert.Equal(91500 - 5 * 15500, DataManager.Instance.GetTotalCoins());
		foreach (MultipleDataHandlerScript row in new[] { store.MegaCoinObject, store.Magnet, store.InvisibilityObject, store.BoostValue, store.CoinValue })
			Assert.Equal("FULL", Text(row.TextValueObject));
		// A sixth press on a full upgrade only shows a popup and charges nothing.
		string screen = Do(host, "press StoreMenu CoinValueClicked");
		Assert.Contains("PopUpMenu/message: Ninja Star Collector is already Maximum", screen);
		Assert.Equal(91500 - 5 * 15500, DataManager.Instance.GetTotalCoins());
		// Maxing out every upgrade earns all of the "Fully Upgrade" objectives.
		Assert.True(AchievementManager.Instance.Achievements.Where(a => a.Description.StartsWith("Fully Upgrade")).All(a => a.Earned));

		Do(host, "press PopUpMenu OkBtnClicked", "press StoreMenu CharacterClicked 2", "press StoreMenu CharacterClicked 0", "press StoreMenu CharacterClicked 2");
		// Buying character 2 takes the stars from 14000 to 4000; switching to the owned character
		// 0 and back to 2 costs nothing more.
		Assert.Equal(4000, DataManager.Instance.GetTotalCoins());
		Assert.Equal(new[] { "Active", "Inactive", "Currently Active" }, store.AllCharacter.Select(c => Text(c.TextValueObject)));
		// Character 1 costs more than the 4000 stars left, so the popup offers More Coins and Yes
		// opens that menu.
		screen = Do(host, "press StoreMenu CharacterClicked 1");
		Assert.Contains("PopUpMenu/message: You don't have enough stars, get more?", screen);
		Assert.Equal(4000, DataManager.Instance.GetTotalCoins());
		Assert.Contains("menu: MoreCoins", Do(host, "press PopUpMenu YesBtnClicked", "wait 1"));

		Do(host, "press MoreCoinsMenu BackBtnClicked", "wait 1", "press StoreMenu BackBtnClicked", "wait 1");
		Do(RunJobsTests.Play(host), "wait 2");
		// During the run only the selected third character is active.
		Assert.Equal(new[] { false, false, true }, GameManager.Instance.Player.Characters.Select(c => c.gameObject.activeSelf));
	}

	[Fact]
	public void MoreCoinsPacksAndTheNinjaceleratorComeBackUnpaidAndRestoreOwnsNothing()
	{
		GameHost host = RunJobsTests.Launch(300);
		System.Collections.Generic.List<string> failed = new System.Collections.Generic.List<string>();
		int restored = 0;
		AppleIAPAgent.OnPurchaseFailed_Delegate onFailed = (id, err) => failed.Add(id);
		AppleIAPAgent.OnCompletedTransactionsRestored_Delegate onRestored = () => restored++;
		AppleIAPAgent.OnPurchaseFailed += onFailed;
		AppleIAPAgent.OnCompletedTransactionsRestored += onRestored;
		try
		{
			string screen = Do(host, "press MainMenu StoreClicked", "wait 1", "press StoreMenu GetMoreCoinsClicked", "wait 1", "press MoreCoinsMenu CoinsPackage1Clicked", "press MoreCoinsMenu CoinsPackage2Clicked",
				"press MoreCoinsMenu CoinsPackage3Clicked", "press MoreCoinsMenu CoinsPackage4Clicked", "press MoreCoinsMenu RestorePurchaseClicked", "wait 1");
			// The host's press command reaches only buttons, and the agent is not one, so a native
			// message cannot be sent this way.
			Assert.Equal("no such button AppleIAPAgent\n", host.Execute("press AppleIAPAgent _IAPcompleteProductPurchase stars_pack_1|||0|||t|||1|||d"));
			Assert.Contains("MoreCoinsMenu/coinsCounter: 300", screen);
			Assert.Contains("MoreCoinsMenu/price: $9.99", screen);
			// The restore is reported as complete once, even though nothing is owned.
			Assert.Equal(1, restored);

			Do(host, "press MoreCoinsMenu BackBtnClicked", "wait 1", "press StoreMenu BackBtnClicked", "wait 1");
			Run(host, false);
			// The restart menu's Ninjacelerate button makes a fifth purchase attempt, which also
			// fails unpaid.
			Do(host, "press RestartMenu NinjacelerateClicked", "wait 1");
			Assert.Equal(new[] { "stars_pack_1", "stars_pack_2", "stars_pack_3", "stars_pack_4", "ninjacelerator" }, failed);
			Assert.Equal(300, DataManager.Instance.GetTotalCoins());
			// Nothing from the Ninjacelerator applies while it is unpaid: its flag, double coins,
			// disabled ads and the SmokeAndMirrors count all stay off.
			Assert.False(DataManager.Instance.isNinjacelerateDone || GameManager.Instance.DoubleCoins || DataManager.Instance.isAdDisabled);
			Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
		}
		finally
		{
			AppleIAPAgent.OnPurchaseFailed -= onFailed;
			AppleIAPAgent.OnCompletedTransactionsRestored -= onRestored;
		}
	}

	// Only here, in the tests, does the store answer paid: a completed purchase grants what its product id names;
	// a restore gives back an owned Ninjacelerator once, and no coin pack, which is used up when bought.
	[Fact]
	public void APaidPurchaseGrantsItsPackOrTheNinjaceleratorAndARestoreOnlyTheNinjaceleratorOnce()
	{
		GameHost host = RunJobsTests.Launch(300);
		Do(host, "press MainMenu StoreClicked", "wait 1", "press StoreMenu GetMoreCoinsClicked", "wait 1", "press MoreCoinsMenu CoinsPackage2Clicked", "wait 1");
		// A completion sent straight to the agent counts as paid: pack 2 adds 20000, taking 300 to
		// 20,300, and the unknown product adds nothing.
		Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "stars_pack_2|||1700000000|||t1|||1|||receipt");
		Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "other_product|||1700000000|||t2|||1|||receipt");
		Assert.Contains("MoreCoinsMenu/coinsCounter: 20,300", Do(host, "wait 1"));

		// The Ninjacelerator adds 5000, making 25,300, sets its three flags and gives two
		// SmokeAndMirrors.
		Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "ninjacelerator|||1700000000|||t3|||1|||receipt");
		Assert.Contains("MoreCoinsMenu/coinsCounter: 25,300", Do(host, "wait 1"));
		Assert.True(DataManager.Instance.isNinjacelerateDone && GameManager.Instance.DoubleCoins && DataManager.Instance.isAdDisabled);
		Assert.Equal(2, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);

		host = RunJobsTests.Launch(300);
		Do(host, "press MainMenu StoreClicked", "wait 1", "press StoreMenu GetMoreCoinsClicked", "wait 1", "press MoreCoinsMenu RestorePurchaseClicked", "wait 1");
		// The restored pack 4 grants nothing and the Ninjacelerator grants only once, so the stars
		// go from 300 to 5,300 and SmokeAndMirrors stays at 2.
		foreach (string owned in new[] { "stars_pack_4", "ninjacelerator", "ninjacelerator" })
			Engine.SendNativeMessage("AppleIAPAgent", "_IAPitemReported", owned + "|||1700000000|||t4|||1|||receipt");
		Assert.Contains("MoreCoinsMenu/coinsCounter: 5,300", Do(host, "wait 1"));
		Assert.True(DataManager.Instance.isNinjacelerateDone);
		Assert.Equal(2, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
	}

	[Fact]
	public void StatsShowTheLifetimeFiguresARunAddedTo()
	{
		// These prefs set lifetime totals before the run: 4 games, 1000 m in total, a best run of
		// 900 m, a high score of 50000 and total scores of 70000.
		GameHost host = RunJobsTests.Start(RunJobsTests.Prefs(NoTutorial + "i\ttotalCoins\t300\ni\tgamesPlayed\t4\ni\ttotalDistance\t1000\ni\tlongestRun\t900\ni\thighScore\t50000\ns\ttotalScores\t70000\n"));
		Run(host, false);
		int distance = (int)DataManager.Instance.GetRecentRunDistance(), score = DataManager.Instance.GetRecentRunScore();
		// A run between 50 and 900 m adds to the total distance but leaves the longest run at 900;
		// for example, 300 m makes the total 1,300m.
		Assert.True(distance > 50 && distance < 900);
		string screen = Do(host, "press RestartMenu MainMenuClicked", "wait 2", "press MainMenu StatsClicked", "wait 1");
		Assert.Contains("menu: StatsMenu", screen);
		Assert.Contains("StatsMenu/totalGames: 5\n", screen);
		Assert.Contains("StatsMenu/totalDistance: " + (1000 + distance).ToString("#,###0") + "m\n", screen);
		Assert.Contains("StatsMenu/longestRun: 900m\n", screen);
		Assert.Contains("StatsMenu/highestScore: 50,000\n", screen);
		// "#,###0" inserts thousands separators, so 70000 plus a score of 2500 shows as 72,500.
		Assert.Contains("StatsMenu/totalScore: " + (70000 + score).ToString("#,###0") + "\n", screen);
		Assert.Contains("StatsMenu/remainingCoins: 300\n", screen);
		// With no objectives earned, the multiplier stays at the base 10x.
		Assert.Contains("StatsMenu/multiplayer: Multiplier : 10x\n", screen);
	}

	static bool Earned(string row)
	{
		// An objective row is earned when its enabler's true object is active.
		return GameObject.Find(row).GetComponent<ConditionBasedObjectEnablerScript>().trueEnablerObject.activeSelf;
	}

	[Fact]
	public void ObjectivesShowEarnedMarksHideTheSecretAndAfterARunListTheOnesItEarned()
	{
		GameHost host = RunJobsTests.Start(RunJobsTests.Prefs(NoTutorial + "i\ttotalCoins\t500\ni\tachievement0Earned\t1\n"));
		string screen = Run(host, true);
		Assert.Contains("menu: ObjectivesCompletedMenu", screen);
		Assert.Contains("ObjectivesCompletedMenu/detailObject: Use a Ninja Dash Powerup\n", screen);
		// Exactly one objective is completed by this run.
		Assert.Single(screen.Split('\n'), line => line.Contains("ObjectivesCompletedMenu/detailObject"));
		Assert.Contains("ObjectivesCompletedMenu/nextObjectiveDetail: Run 1,000 meters without tripping\n", screen);
		// The multiplier is the base 10 plus the two earned objectives, the one from prefs and the
		// Ninja Dash one, which makes 12.
		Assert.Contains("ObjectivesCompletedMenu/multipler: 12\n", screen);

		screen = Do(host, "press ObjectivesCompletedMenu NextBtnClicked", "wait 1", "press RestartMenu MainMenuClicked", "wait 2", "press MainMenu ObjectivesClicked", "wait 1");
		Assert.Contains("PopUpMenu/message: Complete these objectives to permanently increase your multiplier and score even higher!", screen);
		Assert.True(Earned("Objective00") && Earned("Objective01") && !Earned("Objective02"));
		// While unearned, Objective22 is not in the scene, yet 22 rows, Objective00 to
		// Objective21, are listed.
		Assert.Null(GameObject.Find("Objective22"));
		Assert.Equal(22, screen.Split('\n').Count(line => line.Contains("ObjectivesMenu/detailObject")));
		screen = Do(host, "press PopUpMenu OkBtnClicked", "press ObjectivesMenu BackBtnClicked", "wait 1", "press MainMenu ObjectivesClicked", "wait 1");
		// The explanatory popup appears only on the first opening of the objectives menu.
		Assert.DoesNotContain("PopUpMenu/message", screen);
	}

	// A run's own objectives (jumps, Tee turns...) are checked when it ends; rows hidden at an earlier showing come back.
	[Fact]
	public void ObjectivesOfARunAreCheckedAtItsEndAndRowsHiddenBeforeShowOnceEarned()
	{
		GameHost host = RunJobsTests.Launch(500);
		// Opening the objectives menu here is the earlier showing at which Objective22 is hidden.
		Do(host, "press MainMenu ObjectivesClicked", "wait 1", "press PopUpMenu OkBtnClicked", "press ObjectivesMenu BackBtnClicked", "wait 1");
		Run(host, true);
		Do(host, "press ObjectivesCompletedMenu NextBtnClicked", "wait 1", "press RestartMenu MainMenuClicked", "wait 2");

		// The callback sets the run's jump and T-turn counts mid-run, so the check at the end of
		// the run sees 25 jumps and 7 turns and earns three objectives at once.
		string screen = Run(host, false, delegate {
			GameManager.Instance.DataForAchievementsProgress.NumberOfJumps = 25;
			GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns = 7;
		});
		Assert.Contains("menu: ObjectivesCompletedMenu", screen);
		Assert.Equal(new[] { "Jump 25 times in one run", "Turn the same way at 3 Tees in a row", "Turn the same way at 7 Tees in a row" },
			screen.Split('\n').Where(line => line.Contains("ObjectivesCompletedMenu/detailObject")).Select(line => line.Substring(line.IndexOf(": ") + 2)));

		Do(host, "press ObjectivesCompletedMenu NextBtnClicked", "wait 1", "press RestartMenu MainMenuClicked", "wait 2", "press MainMenu ObjectivesClicked", "wait 1");
		// The row hidden at the earlier showing now exists and is marked earned.
		Assert.True(Earned("Objective22"));
	}

	// What the stats, store, objectives and options menus show, opened one after the other from the main menu.
	static string Menus(GameHost host)
	{
		string shown = "";
		foreach (string[] menu in new[] { new[] { "StatsClicked", "StatsMenu" }, new[] { "StoreClicked", "StoreMenu" }, new[] { "ObjectivesClicked", "ObjectivesMenu" } })
		{
			// Each menu's own lines start with two spaces and the menu name.
			shown += string.Join("\n", Do(host, "press MainMenu " + menu[0], "wait 1").Split('\n').Where(line => line.StartsWith("  " + menu[1])));
			if (menu[1] == "ObjectivesMenu")
				for (int i = 0; i < 22; i++)
					shown += Earned("Objective" + i.ToString("00")) ? " E" + i : "";
			Do(host, "press " + menu[1] + " BackBtnClicked", "wait 1");
		}
		Do(host, "press MainMenu OptionsClicked", "wait 1");
		OptionsMenuScript options = (OptionsMenuScript)UnityEngine.Object.FindObjectOfType(typeof(OptionsMenuScript));
		// The invariant culture keeps decimals as "0.2" whatever the machine's locale is.
		shown += string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", options.musicVolumnBar.GetComponent<UISlider>().sliderValue, options.soundVolumnBar.GetComponent<UISlider>().sliderValue,
			options.tutorialScroll.GetComponent<UIScrollBar>().scrollValue, SoundsManager.Instance.musicVolume, GameManager.Instance.SelectedPlayerIndex);
		Do(host, "press OptionsMenu BackBtnClicked", "wait 1");
		return shown;
	}

	[Fact]
	public void StarsUtilitiesUpgradesCharactersOptionsStatsAndObjectivesAreTheSameAfterQuittingAndStartingAgain()
	{
		string prefs = RunJobsTests.Prefs("i\ttotalCoins\t20000\n");
		GameHost host = RunJobsTests.Start(prefs);
		Do(host, "press MainMenu OptionsClicked", "wait 1", "press musicVolumnBar SetValue 0.2", "press soundVolumnBar SetValue 0.3",
			"press tutorialScroll SetValue false", "press tutorialScroll OnClick", "press OptionsMenu BackBtnClicked", "wait 1",
			"press MainMenu StoreClicked", "wait 1", "press StoreMenu ResurrectionClicked", "press StoreMenu MagnetClicked", "press StoreMenu CharacterClicked 1",
			"press StoreMenu BackBtnClicked", "wait 1");
		Run(host, true);
		Do(host, "press ObjectivesCompletedMenu NextBtnClicked", "wait 1", "press RestartMenu MainMenuClicked", "wait 2");
		string before = Menus(host);
		// The check covers the stars left after the purchases and a run, one game played, E1 from
		// the Ninja Dash objective, and the option values music 0.2, sound 0.3, tutorial 0, music
		// volume 0.2 and player index 1.
		Assert.Contains("StoreMenu/TotalCoins: 13,025", before);
		Assert.Contains("StatsMenu/totalGames: 1", before);
		Assert.Contains(" E1", before);
		Assert.EndsWith("0.2 0.3 0 0.2 1", before);
		host.Quit();

		host = RunJobsTests.Start(prefs);
		// A second start from the same prefs string must show exactly the same menus, so
		// everything changed above must have been saved by the time the game quit.
		Assert.Equal(before, Menus(host));
	}
}
