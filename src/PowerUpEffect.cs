using UnityEngine;

// The look of one power-up on the player. PowerUpEffectManager builds one for each power-up with its
// weight (the heaviest body colour wins), turns it on and off, and ticks it while it is in its list.
public class PowerUpEffect
{
	protected int weight;
	protected bool changesBodyColor = false;
	protected bool canToggle = false;
	protected Color targetBodyColor = Color.white;

	bool isActive = false;
	bool toggleEffect = false;
	Color fromBodyColor = Color.white;
	float colorTime = 0;
	float blinkTime = 0;

	const float colorChangeDuration = 0.5f;
	const float blinkPeriod = 0.25f;

	public PowerUpEffect(int weight)
	{
		this.weight = weight;
	}

	public int Weight
	{
		get { return weight; }
	}

	public bool ChangesBodyColor
	{
		get { return changesBodyColor; }
	}

	public Color TargetBodyColor
	{
		get { return targetBodyColor; }
	}

	public bool IsActive
	{
		get { return isActive; }
	}

	public bool CanToggle
	{
		get { return canToggle; }
	}

	// Set when the power-up is about to end: the body colour blinks until it goes off.
	public bool ToggleEffect
	{
		get { return toggleEffect; }
		set
		{
			toggleEffect = value;
			blinkTime = 0;
		}
	}

	public virtual void TurnOnEffect()
	{
		isActive = true;
		ToggleEffect = false;
		if (changesBodyColor)
		{
			fromBodyColor = PowerUpEffectManager.instance.PlayerCurrentBodyColor;
			colorTime = 0;
			SetBodyColor(fromBodyColor);
		}
	}

	public virtual void TurnOffEffect()
	{
		isActive = false;
		ToggleEffect = false;
		if (changesBodyColor)
		{
			SetBodyColor(PowerUpEffectManager.instance.PlayerNextBodyColor);
		}
	}

	public virtual void Update()
	{
		if (!isActive || !changesBodyColor)
		{
			return;
		}
		if (toggleEffect)
		{
			blinkTime += Time.deltaTime;
			SetBodyColor(((int)(blinkTime / blinkPeriod)) % 2 == 0 ? Color.white : targetBodyColor);
		}
		else if (colorTime < colorChangeDuration)
		{
			colorTime += Time.deltaTime;
			SetBodyColor(Color.Lerp(fromBodyColor, targetBodyColor, colorTime / colorChangeDuration));
		}
	}

	protected Playr Player
	{
		get { return GameManager.Instance.Player; }
	}

	protected void SetBodyColor(Color color)
	{
		Player.PlayerMaterial.SetColor("_Color", color);
	}
}
