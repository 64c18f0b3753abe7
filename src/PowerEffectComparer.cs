using System.Collections.Generic;

// Orders power-up effects by weight, lowest first.
public class PowerEffectComparer : IComparer<PowerUpEffect>
{
	public int Compare(PowerUpEffect x, PowerUpEffect y)
	{
		return x.Weight.CompareTo(y.Weight);
	}
}
