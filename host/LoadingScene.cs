// The start: the first scene, built in code with blank art: the managers, the menus and popup,
// the loading overlay and the IAP agent, with the inspector values the game's code reads.
using System;
using System.IO;
using UnityEngine;
using UnityStub;
using static SceneKit;

/// <summary>
/// Builds the first scene's objects in order. The managers come first, then a UI root whose
/// MenuManager receives the HUD, the popup and the more-coins menu, then the remaining menus.
/// Helpers such as Menu, Slider and Upgrade create a named child, attach a component and wire its
/// fields, and Fill runs on each component once those fields are set. DataManager's package ids are
/// handed to the IAP agent, and the objectives prefab is shared by two menus.
/// </summary>
public static class LoadingScene
{
	/// <summary>
	/// Read during Build from a data folder beside the program; a missing file makes
	/// File.ReadAllText throw, which stops the build.
	/// </summary>
	public static string SettingsPath = Path.Combine(AppContext.BaseDirectory, "data", "DifficultySettings.xml");

	public static void Build(bool showDebugGUI)
	{
		// 4 is the position of "ninjacelerator" in defaultPackagesIDs below.
		Obj("GameManager", null, typeof(GameManager)).GetComponent<GameManager>().indexOfNinjacelerator = 4;
		Obj("LoadingManager", null, typeof(LoadingManager));
		Obj("LoadGameSceneWithProgress", null, typeof(LoadGameSceneWithProgressScript));
		Fill(Obj("AdditiveLoadingObject", null, typeof(SimpleLoadingScreen)).GetComponent<SimpleLoadingScreen>());

		DataManager data = Add<DataManager>(Obj("DataManager"));
		data.UtitltiesPurchaseAmount = new int[] { 1000, 500, 2500 };
		data.maxPowerUp = 5;
		data.PowerUpsLevelAmmounts = new int[] { 500, 1000, 2000, 4000, 8000, 0 };
		// Both fields hold the same array object, so a change made through one shows through the
		// other; its six entries end with 0.
		data.PowerUpsAmmounts = data.PowerUpsLevelAmmounts;
		data.defaultPackagesIDs = new string[] { "stars_pack_1", "stars_pack_2", "stars_pack_3", "stars_pack_4", "ninjacelerator" };
		data.defaultPackagesPrices = new string[] { "$0.99", "$2.99", "$4.99", "$9.99", "$1.99", " " };
		data.StoreKitPackagesCoins = new int[] { 5000, 20000, 40000, 100000 };
		Fill(data);
		Fill(Add<StatsManager>(Obj("StatsManager")));

		SoundsManager sounds = Add<SoundsManager>(Obj("SoundsManager"));
		sounds.numberOfAudioSources = 10;
		sounds.backgroundSounds = new AudioClip[5];
		for (int i = 0; i < sounds.backgroundSounds.Length; i++)
			sounds.backgroundSounds[i] = Sound("NinjaRun" + (i + 1));
		sounds.inGameSounds = new System.Collections.Generic.List<SoundsManager.InGameSounds>();
		// One entry per LevelSoundsEnum member, with a clip named after it, so every sound id has
		// a clip.
		foreach (SoundsManager.LevelSoundsEnum id in Enum.GetValues(typeof(SoundsManager.LevelSoundsEnum)))
		{
			SoundsManager.InGameSounds entry = new SoundsManager.InGameSounds();
			entry.soundID = id;
			entry.soundClip = Sound(id.ToString());
			sounds.inGameSounds.Add(entry);
		}
		// All four step fields share one single-clip array.
		sounds.wallSteps = sounds.roofSteps = sounds.stoneSteps = sounds.woodSteps = new AudioClip[] { Sound("step") };
		Fill(sounds);

		DifficultyManager difficulty = Add<DifficultyManager>(Obj("DifficultyManager"));
		difficulty.settingsXML = new TextAsset(File.ReadAllText(SettingsPath));
		Fill(difficulty);
		Fill(Add<AchievementManager>(Obj("AchievementManager")));
		Obj("PluginsManager", null, typeof(PluginsManager));
		AppleIAPAgent agent = Add<AppleIAPAgent>(Obj("AppleIAPAgent"));
		// The same array as DataManager's ids, so the agent and the data list the same five
		// products.
		agent.productIds = data.defaultPackagesIDs;
		Fill(agent);

		GameObject ui = Obj("UI Root");
		MenuManager menus = Add<MenuManager>(Obj("MenuManager", ui));
		menus.ShowDebugGUI = showDebugGUI;
		menus.hudRef = Hud(ui);
		menus.popupRef = Popup(ui);
		menus.moreCoinsMenuRef = Menu<MoreCoinMenuScript>(ui, "MoreCoinsMenu");
		MoreCoinMenuScript moreCoins = menus.moreCoinsMenuRef;
		// Four price labels, each a child named price under CoinsPackage1 to CoinsPackage4.
		moreCoins.PackagesPriceLable = new UILabel[4];
		for (int i = 0; i < 4; i++)
			moreCoins.PackagesPriceLable[i] = Child<UILabel>(Obj("CoinsPackage" + (i + 1), moreCoins.gameObject), "price");
		Fill(moreCoins);
		Fill(menus);

		Fill(Menu<MainMenuScript>(ui, "MainMenu"));
		Fill(Menu<StatsMenuScript>(ui, "StatsMenu"));
		Fill(Menu<PauseMenuScript>(ui, "PauseMenu"));
		Fill(Menu<RestartMenuScript>(ui, "RestartMenu"));
		Fill(Menu<QAMenuScript>(ui, "QAMenu"));

		OptionsMenuScript options = Menu<OptionsMenuScript>(ui, "OptionsMenu");
		options.musicVolumnBar = Slider(options.gameObject, "musicVolumnBar", "OnMusicVolumnChange");
		options.soundVolumnBar = Slider(options.gameObject, "soundVolumnBar", "OnSoundVolumnChange");
		Fill(options);

		ContinueMenuScript continueMenu = Menu<ContinueMenuScript>(ui, "ContinueMenu");
		continueMenu.contiueCountdown = Child<CountDownScript>(continueMenu.gameObject, "contiueCountdown");
		continueMenu.contiueCountdown.startCounterValue = 5;
		Fill(continueMenu);

		StoreMenuScript store = Menu<StoreMenuScript>(ui, "StoreMenu");
		store.MegaCoinObject = Upgrade(store.gameObject, "MegaCoinObject");
		store.Magnet = Upgrade(store.gameObject, "Magnet");
		store.InvisibilityObject = Upgrade(store.gameObject, "InvisibilityObject");
		store.BoostValue = Upgrade(store.gameObject, "BoostValue");
		store.CoinValue = Upgrade(store.gameObject, "CoinValue");
		int characters = Enum.GetNames(typeof(PlayerCharacters)).Length;
		// One row per PlayerCharacters member; entry 0 stays 0 and character i costs 5000 × i, so
		// i = 2 costs 10000.
		store.AllCharacter = Many<MultipleDataHandlerScript>(store.gameObject, "Character", characters);
		store.AllCharacterPurchaseAmount = new int[characters];
		for (int i = 1; i < characters; i++)
			store.AllCharacterPurchaseAmount[i] = 5000 * i;
		// Six points from 0 to 1 in steps of 0.2, one per upgrade level.
		store.progressBarPoints = new float[] { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f };
		Fill(store);
		// Passing true includes inactive rows, so every upgrade and character row is filled after
		// the store.
		foreach (MultipleDataHandlerScript row in store.GetComponentsInChildren<MultipleDataHandlerScript>(true))
			Fill(row);

		PreGameBoostMenuScript boosts = Menu<PreGameBoostMenuScript>(ui, "PreGameBoostMenu");
		Fill(boosts);
		foreach (MultipleDataHandlerScript row in boosts.GetComponentsInChildren<MultipleDataHandlerScript>(true))
			Fill(row);

		ObjectivesMenuScript objectives = Menu<ObjectivesMenuScript>(ui, "ObjectivesMenu");
		objectives.objectivePrefab = ObjectiveRow();
		Fill(objectives);
		ObjectivesCompletedMenuScript completed = Menu<ObjectivesCompletedMenuScript>(ui, "ObjectivesCompletedMenu");
		// The completed menu reuses the objectives menu's prefab object.
		completed.objectivePrefab = objectives.objectivePrefab;
		Fill(completed);

	}

	static T Menu<T>(GameObject ui, string name) where T : Menu
	{
		GameObject go = Obj(name, ui);
		// Each menu gets a tween given the name TweenFinished before the menu component is added.
		Tween(go, "TweenFinished");
		return Add<T>(go);
	}

	static ValueEditScript Slider(GameObject menu, string name, string function)
	{
		// The UISlider reports changes to the menu object through the named method, e.g.
		// OnMusicVolumnChange on the options menu.
		ValueEditScript bar = Value(menu, name, ValueEditObjects.ScrollValue);
		UISlider slider = bar.GetComponent<UISlider>();
		slider.sliderValue = 0f; // inspector value: the menu skips the message that opening it sends when it sets the saved volume
		slider.eventReceiver = menu;
		slider.functionName = function;
		return bar;
	}

	static MultipleDataHandlerScript Upgrade(GameObject menu, string name)
	{
		MultipleDataHandlerScript row = Child<MultipleDataHandlerScript>(menu, name);
		// Progress shows on a ScrollValue slider with six level descriptions, matching the store's
		// six progress points.
		row.floatValueObject = Value(row.gameObject, "progress", ValueEditObjects.ScrollValue);
		row.FloatIsSlider = true;
		row.Descriptions = new string[] { "Level 0", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5" };
		return row;
	}

	static GameObject ObjectiveRow()
	{
		GameObject row = Prefab("Objective", typeof(UIDragPanelContents), typeof(ConditionBasedObjectEnablerScript));
		FillAll(row);
		return row;
	}

	static PopUpMenuScript Popup(GameObject ui)
	{
		PopUpMenuScript popup = Menu<PopUpMenuScript>(ui, "PopUpMenu");
		GameObject go = popup.gameObject;
		// Two popup parents; popup i uses entry i of the message, button and label arrays.
		popup.PopupsParents = Objects(go, "Popup", 2);
		int n = popup.PopupsParents.Length;
		popup.yesBtn = new GameObject[n];
		popup.noBtn = new GameObject[n];
		popup.okBtn = new GameObject[n];
		popup.yesBtnLable = new UILabel[n];
		popup.noBtnLable = new UILabel[n];
		popup.okBtnLable = new UILabel[n];
		popup.popupMsg = new UILabel[n];
		for (int i = 0; i < n; i++)
		{
			GameObject parent = popup.PopupsParents[i];
			popup.popupMsg[i] = Child<UILabel>(parent, "message");
			popup.yesBtn[i] = Obj("YesBtn", parent);
			popup.noBtn[i] = Obj("NoBtn", parent);
			popup.okBtn[i] = Obj("OkBtn", parent);
			popup.yesBtnLable[i] = Child<UILabel>(popup.yesBtn[i], "label");
			popup.noBtnLable[i] = Child<UILabel>(popup.noBtn[i], "label");
			popup.okBtnLable[i] = Child<UILabel>(popup.okBtn[i], "label");
		}
		Fill(popup);
		return popup;
	}

	static HUDMenuScript Hud(GameObject ui)
	{
		HUDMenuScript hud = Menu<HUDMenuScript>(ui, "HUDMenu");
		GameObject go = hud.gameObject;
		hud.bonusMeter1 = Value(go, "bonusMeter1", ValueEditObjects.FilledSprite);
		hud.bonusMeter2 = Value(go, "bonusMeter2", ValueEditObjects.FilledSprite);
		hud.thisRunMultiplier = Value(go, "thisRunMultiplier", ValueEditObjects.Text);
		Add<BounceTweenScript>(hud.thisRunMultiplier.gameObject);
		// These tweens get an empty string where menus pass TweenFinished.
		hud.bonusScore = Tween(Value(go, "bonusScore", ValueEditObjects.Text).gameObject, "");
		hud.HighScoreObject = Tween(Obj("HighScoreObject", go, typeof(UILabel)), "");
		hud.tutorialFlyingMsg = Child<UILabel>(go, "tutorialFlyingMsg");
		Tween(hud.tutorialFlyingMsg.gameObject, "");
		hud.achivementsMsgLable = Child<UILabel>(Obj("achivements", go), "achivementsMsgLable");
		hud.achivementTweener = Tween(hud.achivementsMsgLable.transform.parent.gameObject, "");
		// One arrow tween per TutorialArrowsOptions member, named after it; the cast from i needs
		// the members' values to run 0 to n-1.
		hud.tutorialArrowsTweener = new UITweener[Enum.GetNames(typeof(TutorialArrowsOptions)).Length];
		for (int i = 0; i < hud.tutorialArrowsTweener.Length; i++)
			hud.tutorialArrowsTweener[i] = Tween(Obj(((TutorialArrowsOptions)i).ToString(), go), "");
		hud.CountDown = Child<CountDownScript>(go, "CountDown");
		hud.CountDown.startCounterValue = 3;
		hud.milestonesLimit = new int[] { 0, 1000, 2500, 5000, 10000, 20000 };
		hud.dustParticles = Prefab("dustParticles");

		FlyingCoinGeneratorScript flying = Child<FlyingCoinGeneratorScript>(go, "flyingCoinsObj");
		flying.spriteNames = new string[] { "star_gold", "star_silver", "star_bronze" };
		flying.coinsToSave = 5;
		flying.coinPrefab = Prefab("flyingCoin", typeof(UISprite), typeof(DisableAfterTween), typeof(TweenPositionWithRange));
		TweenPositionWithRange flight = flying.coinPrefab.GetComponent<TweenPositionWithRange>();
		// Each flying star uses the three fromRange points 200 below center (middle, left, right)
		// and goes to (-120, 150) in 0.5, then calls TweenFinished on the prefab.
		flight.fromRange = new Vector3[] { new Vector3(0, -200, 0), new Vector3(-150, -200, 0), new Vector3(150, -200, 0) };
		flight.to = new Vector3(-120, 150, 0);
		flight.duration = 0.5f;
		flight.eventReceiver = flying.coinPrefab;
		flight.callWhenFinished = "TweenFinished";
		flying.coinPrefab.GetComponent<DisableAfterTween>().positionTweener = flight;
		FillAll(flying.coinPrefab);
		// Set after FillAll, so the prefab keeps the first name, star_gold.
		flying.coinPrefab.GetComponent<UISprite>().spriteName = flying.spriteNames[0];
		hud.flyingCoinsObj = flying;
		Fill(Child<HUDFPS>(go, "HUDFPS"));
		Fill(hud);
		return hud;
	}
}
