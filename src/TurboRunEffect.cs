using UnityEngine;

// Ninja Runner: the boost fire on the player, a fiery body colour, gaps filled and walls raised ahead.
public class TurboRunEffect : PowerUpEffect
{
	public TurboRunEffect(int weight) : base(weight)
	{
		changesBodyColor = true;
		canToggle = true;
		targetBodyColor = new Color(1f, 0.5f, 0.1f, 1f);
	}

	public override void TurnOnEffect()
	{
		base.TurnOnEffect();
		ShowFire(true);
		SegmentsGenerator.Instance.BroadcastMessage("TurboRunActivate", SendMessageOptions.DontRequireReceiver);
	}

	public override void TurnOffEffect()
	{
		base.TurnOffEffect();
		ShowFire(false);
	}

	void ShowFire(bool show)
	{
		if (Player.PlayerBoostFireGO != null)
		{
			Player.PlayerBoostFireGO.SetActiveRecursively(show);
		}
	}
}
