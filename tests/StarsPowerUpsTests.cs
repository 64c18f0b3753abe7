/*
 * Tests stars and power-ups during runs. Play launches with 95000 stars, buys the named store
 * upgrades and starts a run. The tests then poll PowerUpsManager, GameManager and BonusMeter state
 * in 0.02 s steps. The power-up timing test records each change of the active flags as letters
 * with rounded times, then reads durations from that record with regexes and Gap.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Issue 11 jobs 4 and 5: stars and power-ups in a run from the host.</summary>
public class StarsPowerUpsTests
{
	/// <summary>From the main menu: buy the store upgrades asked (stars given), then play.</summary>
	static GameHost Play(string obstacles, params string[] upgrades)
	{
		// With an empty obstacle block, Level1 is fixed at 5000 m so the difficulty stays the same
		// through these runs. With obstacles given, the shipped Level1 range is kept.
		GameHost host = RunJobsTests.Launch(95000, obstacles, obstacles != "" ? null : "<DifficultyLevel name=\"Level1\" min_distance=\"5000\" max_distance=\"5000\"");
		host.Execute("press MainMenu StoreClicked");
		host.Execute("wait 1");
		foreach (string upgrade in upgrades)
			host.Execute("press StoreMenu " + upgrade);
		host.Execute("press StoreMenu BackBtnClicked");
		host.Execute("wait 1");
		return RunJobsTests.Play(host);
	}

	[Fact]
	public void StarsCountFillTheBonusMeterFlyToTheHudAndTheMagnetPullsThemIn()
	{
		GameHost host = Play("", "MagnetClicked", "MagnetClicked", "MagnetClicked", "MagnetClicked", "MagnetClicked");
		bool magnet = false, flew = false;
		// Waits up to 60 s of game time until the bonus meter records a fill streak. Meanwhile it
		// notes whether the magnet was ever active and whether any active star tween was seen
		// above zero on y.
		for (int i = 0; i < 3000 && BonusMeter.Instance.MeterFillStreak == 0; i++)
		{
			host.Execute("wait 0.02");
			magnet |= PowerUpsManager.Instance.IsMagnetActivated;
			foreach (TweenPositionWithRange star in UnityEngine.Object.FindObjectsOfType(typeof(TweenPositionWithRange)) as TweenPositionWithRange[])
				flew |= star.gameObject.activeInHierarchy && star.transform.localPosition.y > 0;
		}
		string screen = host.Show();
		Assert.True(magnet && flew, "magnet " + magnet + ", flying star " + flew);
		// Twenty stars fill the meter before 650 m, giving a bonus score of 100 and a multiplier
		// of 1. A new game through the pause menu later shows a multiplier of 0.
		Assert.Equal(20, GameManager.Instance.CoinsCollected);
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled < 650, "20 stars by " + GameManager.Instance.PlayerController.DistanceTravelled + " m");
		Assert.Contains("HUDMenu/coinsCount: 20", screen);
		Assert.Contains("HUDMenu/bonusScore: 100", screen);
		Assert.Contains("HUDMenu/thisRunMultiplier: 1", screen);
		host.Execute("wait 1");
		foreach (TweenPositionWithRange star in UnityEngine.Object.FindObjectsOfType(typeof(TweenPositionWithRange)) as TweenPositionWithRange[])
			Assert.False(star.gameObject.activeInHierarchy);

		host.Execute("press HUDMenu PauseButtonClicked");
		host.Execute("press PauseMenu NewGameClicked");
		host.Execute("press PopUpMenu YesBtnClicked");
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		Assert.Contains("HUDMenu/thisRunMultiplier: 0", host.Show());
	}

	[Fact]
	public void PowerUpsFromTheTrackAndTheHudEndAfterTheirTimeWithTheirWarning()
	{
		GameHost host = Play("", "InvisiblityClicked", "MegaCoinClicked", "BoostClicked", "MegaBoostClicked");
		PowerUpsManager powers = PowerUpsManager.Instance;
		host.Execute("wait 3");
		host.Execute("press HUDMenu BoostClicked");
		// The HUD dash uses the one bought dash, dropping its count to 0, and lifts the speed
		// above 40.
		Assert.True(powers.IsBoostActivated && GameManager.Instance.PlayerController.Speed > 40);
		Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount);
		string seen = "", last = "";
		int stars = 0;
		bool mega = false;
		for (int i = 0; i < 6000 && !(seen.Contains("IW@") && mega && !powers.invisibilityActivated); i++)
		{
			host.Execute("wait 0.02");
			string now = (powers.invisibilityActivated ? "I" : "") + (powers.invisibilityWarningActivated ? "W" : "") + (powers.IsBoostActivated ? "T" : "") + (powers.boostWarningActivated ? "B" : "");
			// A jump of exactly 200 stars within one step marks the mega-coin pick-up.
			mega |= GameManager.Instance.CoinsCollected == stars + 200;
			stars = GameManager.Instance.CoinsCollected;
			if (now != last)
				seen += now + "@" + Math.Round(Time.time) + ".";
			last = now;
		}
		Assert.True(mega, seen);
		Match dash = Regex.Match(seen, "^T@(\\d+)\\.TB@(\\d+)\\.@(\\d+)\\.");
		Assert.True(dash.Success, seen);
		Assert.Equal(new[] { 10, 3 }, new[] { Gap(dash, 1, 2), Gap(dash, 2, 3) });
		// The last invisibility must run 7 s before its warning and 6 s in it, and the record must
		// end in a state without I.
		Match shadow = Regex.Match(seen, "I@(\\d+)\\.IW@(\\d+)\\.[^I]*@(\\d+)\\.$");
		Assert.True(shadow.Success, seen);
		Assert.Equal(new[] { 7, 6 }, new[] { Gap(shadow, 1, 2), Gap(shadow, 2, 3) });

		host.Execute("press HUDMenu MegaBoostClicked");
		Assert.True(powers.IsBoostActivated);
		Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount);
		// The HUD mega boost still shows no warning after 29 s and shows it by 31 s.
		host.Execute("wait 29");
		Assert.True(powers.IsBoostActivated && !powers.boostWarningActivated);
		host.Execute("wait 2");
		Assert.True(powers.boostWarningActivated);
	}

	[Fact]
	public void ADashTakenInTheWarningOfAnotherEndsAtTheRunningSpeed()
	{
		GameHost host = Play("", "BoostClicked", "BoostClicked");
		PowerUpsManager powers = PowerUpsManager.Instance;
		host.Execute("wait 3");
		host.Execute("press HUDMenu BoostClicked");
		// The second dash starts during the first dash's warning. A second after the boost ends,
		// the speed is back between 10 and 20.
		RunJobsTests.WaitUntil(host, () => powers.boostWarningActivated);
		host.Execute("press HUDMenu BoostClicked");
		RunJobsTests.WaitUntil(host, () => !powers.IsBoostActivated);
		host.Execute("wait 1");
		Assert.InRange(GameManager.Instance.PlayerController.Speed, 10, 20);
	}

	[Fact]
	public void ANewGameDuringADashStartsWithoutTheShake()
	{
		GameHost host = Play("", "BoostClicked");
		host.Execute("wait 3");
		host.Execute("press HUDMenu BoostClicked");
		host.Execute("press HUDMenu PauseButtonClicked");
		host.Execute("press PauseMenu NewGameClicked");
		host.Execute("press PopUpMenu YesBtnClicked");
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		host.Execute("wait 3");
		// Three seconds into the new game, the camera looks exactly at the player's center on x
		// and z.
		Vector3 shake = GameManager.Instance.mainCamera.GetLookPos() - GameManager.Instance.PlayerController.PlayerCenterPos;
		Assert.Equal(0f, shake.x);
		Assert.Equal(0f, shake.z);
	}

	[Fact]
	public void ADashAfterADashThatEndedUnderTheMagnetShowsItsFire()
	{
		GameHost host = Play("", "MagnetClicked", "MagnetClicked", "MagnetClicked", "MagnetClicked", "MagnetClicked", "BoostClicked", "MegaBoostClicked");
		PowerUpsManager powers = PowerUpsManager.Instance;
		// The first dash ends while the magnet is still on. The mega boost taken after it must
		// show the boost fire object.
		RunJobsTests.WaitUntil(host, () => powers.IsMagnetActivated);
		host.Execute("press HUDMenu BoostClicked");
		RunJobsTests.WaitUntil(host, () => !powers.IsBoostActivated);
		Assert.True(powers.IsMagnetActivated);
		host.Execute("press HUDMenu MegaBoostClicked");
		host.Execute("wait 0.5");
		Assert.True(GameManager.Instance.Player.PlayerBoostFireGO.activeSelf);
	}

	static int Gap(Match match, int from, int to)
	{
		// Subtracts the earlier captured rounded time from the later one; groups holding 15 and 18
		// give 3.
		return int.Parse(match.Groups[to].Value) - int.Parse(match.Groups[from].Value);
	}

	[Fact]
	public void ADoubleTapUsesTheWingsToRiseAgainAfterADeath()
	{
		GameHost host = Play(RunJobsTests.Weight("WallJumpObstacle"), "ResurrectionClicked");
		host.Execute("wait 3");
		// The double tap uses the bought wings, dropping their count to 0. The only obstacle is
		// the jump wall and no swipe follows, so the runner hits it.
		host.Execute("tap 2");
		Assert.True(PowerUpsManager.Instance.IsRessurectionActivated);
		Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
		bool paused = false;
		// Waits up to 20 s until the game has paused and then resumed. After that the wings are
		// spent, the next-wings timer runs and the runner covers more than 20 m in 3 s.
		for (int i = 0; i < 1000 && !(paused && !GameManager.Instance.IsPaused()); i++)
		{
			host.Execute("wait 0.02");
			paused |= GameManager.Instance.IsPaused();
		}
		PowerUpsManager powers = PowerUpsManager.Instance;
		Assert.True(paused && !powers.IsRessurectionActivated && powers.startEnableNextRessurectionTimer);
		float risen = GameManager.Instance.PlayerController.DistanceTravelled;
		host.Execute("wait 3");
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled > risen + 20);
		Assert.True(GameManager.Instance.Player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.activeSelf);
		string screen = host.Show();
		Assert.Contains("player: Running", screen);
		Assert.Contains("menu: HUD", screen);
	}
}
