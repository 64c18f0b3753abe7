/*
 * Holds the magnet (vortex) particles of a character in p, whose object the game switches on and
 * off with the magnet.
 */
using UnityEngine;

public class ParticleAtrractor : MonoBehaviour
{
	public ParticleSystem p;
}
