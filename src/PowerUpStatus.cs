/*
 * Mutable record pairing a power-up type with its active and toggling flags.
 */
using UnityEngine;

public class PowerUpStatus
{
	public PowerUpTypes thisPowerUpType;
	public bool isActive = false;
	
	public bool isToggling = false;
}
