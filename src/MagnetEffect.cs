using UnityEngine;

// The magnet (Vortex): shows the magnet particles around the player while on.
public class MagnetEffect : PowerUpEffect
{
	public MagnetEffect(int weight) : base(weight)
	{
	}

	public override void TurnOnEffect()
	{
		base.TurnOnEffect();
		ShowParticles(true);
	}

	public override void TurnOffEffect()
	{
		base.TurnOffEffect();
		ShowParticles(false);
	}

	void ShowParticles(bool show)
	{
		if (Player.MagnetParticlesScript != null)
		{
			Player.MagnetParticlesScript.p.gameObject.SetActiveRecursively(show);
		}
	}
}
