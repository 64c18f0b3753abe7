using UnityEngine;

// Shadow Form: turns the player dark and fills the gaps of the track ahead.
public class InvisibilityEffect : PowerUpEffect
{
	public InvisibilityEffect(int weight) : base(weight)
	{
		changesBodyColor = true;
		canToggle = true;
		targetBodyColor = new Color(0.2f, 0.2f, 0.3f, 0.5f);
	}

	public override void TurnOnEffect()
	{
		base.TurnOnEffect();
		SegmentsGenerator.Instance.BroadcastMessage("InvisibilityActivate", SendMessageOptions.DontRequireReceiver);
	}
}
