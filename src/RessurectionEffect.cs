using UnityEngine;

// Ninja Wings after a resurrection: a golden body colour while the player is protected.
public class RessurectionEffect : PowerUpEffect
{
	public RessurectionEffect(int weight) : base(weight)
	{
		changesBodyColor = true;
		targetBodyColor = new Color(1f, 0.85f, 0.3f, 1f);
	}
}
