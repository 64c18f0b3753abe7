using System;
using UnityEngine;
using Xunit;

/// <summary>Issue 11 jobs 4 and 5: stars and power-ups in a run from the host.</summary>
public class StarsPowerUpsTests
{
	/// <summary>From the main menu: buy the store upgrades asked (stars given), then play.</summary>
	static GameHost Play(params string[] upgrades)
	{
		GameHost host = RunJobsTests.Launch(95000, "");
		host.Execute("press MainMenu StoreClicked");
		host.Execute("wait 1");
		foreach (string upgrade in upgrades)
			host.Execute("press StoreMenu " + upgrade);
		host.Execute("press StoreMenu BackBtnClicked");
		host.Execute("wait 1");
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		return host;
	}

	[Fact]
	public void StarsCountFillTheBonusMeterFlyToTheHudAndTheMagnetPullsThemIn()
	{
		GameHost host = Play("MagnetClicked", "MagnetClicked", "MagnetClicked", "MagnetClicked", "MagnetClicked");
		bool magnet = false, flew = false;
		for (int i = 0; i < 2000 && BonusMeter.Instance.MeterFillStreak == 0; i++)
		{
			host.Execute("wait 0.02");
			magnet |= PowerUpsManager.Instance.IsMagnetActivated;
			foreach (TweenPositionWithRange star in UnityEngine.Object.FindObjectsOfType(typeof(TweenPositionWithRange)) as TweenPositionWithRange[])
				flew |= star.gameObject.activeInHierarchy && star.transform.localPosition.y > 0;
		}
		string screen = host.Show();
		Assert.True(magnet && flew, "magnet " + magnet + ", flying star " + flew);
		Assert.Equal(20, GameManager.Instance.CoinsCollected);
		Assert.True(GameManager.Instance.PlayerController.DistanceTravelled < 500, "20 stars by " + GameManager.Instance.PlayerController.DistanceTravelled + " m");
		Assert.Contains("HUDMenu/coinsCount: 20", screen);
		Assert.Contains("HUDMenu/bonusScore: 100", screen);
		Assert.Contains("HUDMenu/thisRunMultiplier: 1", screen);
		host.Execute("wait 1");
		foreach (TweenPositionWithRange star in UnityEngine.Object.FindObjectsOfType(typeof(TweenPositionWithRange)) as TweenPositionWithRange[])
			Assert.False(star.gameObject.activeInHierarchy);
	}
}
