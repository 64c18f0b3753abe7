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

	// From the main menu: play, run (using a Ninja Dash bought before it, if asked) until the run ends.
	static string Run(GameHost host, bool ninjaDash)
	{
		Do(host, "press MainMenu PlayGameClicked", "wait 1");
		if (ninjaDash)
			host.Execute("press PreGameBoostMenu BoostClicked");
		Do(host, "press PreGameBoostMenu PlayGameClicked", "wait 4");
		if (ninjaDash)
			host.Execute("press HUDMenu BoostClicked");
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

	[Fact]
	public void StoreBuysUtilitiesUpgradesToFullAndACharacterTheRunUses()
	{
		GameHost host = Start(Prefs(NoTutorial + "i\ttotalCoins\t95500\n"));
		Do(host, "press MainMenu StoreClicked", "wait 1", "press StoreMenu ResurrectionClicked", "press StoreMenu BoostClicked", "press StoreMenu MegaBoostClicked");
		StoreMenuScript store = (StoreMenuScript)UnityEngine.Object.FindObjectOfType(typeof(StoreMenuScript));
		Assert.Equal(new[] { "1", "1", "1" }, new[] { store.Resurrection, store.Boost, store.MegaBoost }.Select(r => Text(r.floatValueObject)));
		Assert.Equal(95500 - 1000 - 500 - 2500, DataManager.Instance.GetTotalCoins());

		foreach (string upgrade in new[] { "MegaCoinClicked", "MagnetClicked", "InvisiblityClicked", "BoostPowerClicked", "CoinValueClicked" })
			for (int level = 0; level < 5; level++)
				host.Execute("press StoreMenu " + upgrade);
		Assert.Equal(91500 - 5 * 15500, DataManager.Instance.GetTotalCoins());
		foreach (MultipleDataHandlerScript row in new[] { store.MegaCoinObject, store.Magnet, store.InvisibilityObject, store.BoostValue, store.CoinValue })
			Assert.Equal("FULL", Text(row.TextValueObject));
		string screen = Do(host, "press StoreMenu CoinValueClicked");
		Assert.Contains("PopUpMenu/message: Ninja Star Collector is already Maximum", screen);
		Assert.Equal(91500 - 5 * 15500, DataManager.Instance.GetTotalCoins());
		Assert.True(AchievementManager.Instance.Achievements.Where(a => a.Description.StartsWith("Fully Upgrade")).All(a => a.Earned));

		Do(host, "press PopUpMenu OkBtnClicked", "press StoreMenu CharacterClicked 2", "press StoreMenu CharacterClicked 0", "press StoreMenu CharacterClicked 2");
		Assert.Equal(4000, DataManager.Instance.GetTotalCoins());
		Assert.Equal(new[] { "Active", "Inactive", "Currently Active" }, store.AllCharacter.Select(c => Text(c.TextValueObject)));
		screen = Do(host, "press StoreMenu CharacterClicked 1");
		Assert.Contains("PopUpMenu/message: You don't have enough stars, get more?", screen);
		Assert.Equal(4000, DataManager.Instance.GetTotalCoins());
		Assert.Contains("menu: MoreCoins", Do(host, "press PopUpMenu YesBtnClicked", "wait 1"));

		Do(host, "press MoreCoinsMenu BackBtnClicked", "wait 1", "press StoreMenu BackBtnClicked", "wait 1", "press MainMenu PlayGameClicked", "wait 1", "press PreGameBoostMenu PlayGameClicked", "wait 2");
		Assert.Equal(new[] { false, false, true }, GameManager.Instance.Player.Characters.Select(c => c.gameObject.activeSelf));
	}

	[Fact]
	public void MoreCoinsPacksAndTheNinjaceleratorComeBackUnpaidAndRestoreOwnsNothing()
	{
		GameHost host = Start(Prefs(NoTutorial + "i\ttotalCoins\t300\n"));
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
			Assert.Contains("MoreCoinsMenu/coinsCounter: 300", screen);
			Assert.Contains("MoreCoinsMenu/price: $9.99", screen);
			Assert.Equal(1, restored);

			Do(host, "press MoreCoinsMenu BackBtnClicked", "wait 1", "press StoreMenu BackBtnClicked", "wait 1");
			Run(host, false);
			Do(host, "press RestartMenu NinjacelerateClicked", "wait 1");
			Assert.Equal(new[] { "stars_pack_1", "stars_pack_2", "stars_pack_3", "stars_pack_4", "ninjacelerator" }, failed);
			Assert.Equal(300, DataManager.Instance.GetTotalCoins());
			Assert.False(DataManager.Instance.isNinjacelerateDone || GameManager.Instance.DoubleCoins || DataManager.Instance.isAdDisabled);
			Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
		}
		finally
		{
			AppleIAPAgent.OnPurchaseFailed -= onFailed;
			AppleIAPAgent.OnCompletedTransactionsRestored -= onRestored;
		}
	}

	// Only here, in the tests, does the store answer paid: a completed purchase grants what its product id names.
	[Fact]
	public void ACompletedPurchaseGrantsItsPackOrTheNinjaceleratorAndAnUnknownProductNothing()
	{
		GameHost host = Start(Prefs(NoTutorial + "i\ttotalCoins\t300\n"));
		Do(host, "press MainMenu StoreClicked", "wait 1", "press StoreMenu GetMoreCoinsClicked", "wait 1", "press MoreCoinsMenu CoinsPackage2Clicked", "wait 1");
		Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "stars_pack_2|||1700000000|||t1|||1|||receipt");
		Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "other_product|||1700000000|||t2|||1|||receipt");
		Assert.Contains("MoreCoinsMenu/coinsCounter: 20,300", Do(host, "wait 1"));

		Engine.SendNativeMessage("AppleIAPAgent", "_IAPcompleteProductPurchase", "ninjacelerator|||1700000000|||t3|||1|||receipt");
		Assert.Contains("MoreCoinsMenu/coinsCounter: 25,300", Do(host, "wait 1"));
		Assert.True(DataManager.Instance.isNinjacelerateDone && GameManager.Instance.DoubleCoins && DataManager.Instance.isAdDisabled);
		Assert.Equal(2, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
	}
}
