/*
 * Kills the player when the player's collider enters this trigger, unless game-wide conditions
 * block it. It sets a shared flag on the game manager before calling Die.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
	bool isTriggered = false;
	public Playr.DeathType deathType = Playr.DeathType.FallDeath;
	
	public bool deadDrop = false;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		// The death is skipped while disabled, in auto mode, during boost, with no current state,
		// while Falling, or once the shared flag is set, so a second trigger cannot fire.
		if (other.tag == "Player" && !disableTrigger && !GameManager.Instance.RunInAutoMode && !PowerUpsManager.Instance.IsBoostActivated &&  GameManager.Instance.Player.currentState != null && GameManager.Instance.Player.currentState.Name != "Falling" && !GameManager.Instance.enableDeathTrigger)
		{
			// Dead-drop triggers alone are ignored under invisibility.
			if (deadDrop && PowerUpsManager.Instance.IsInvisibilityActivated)
			{
				return ;
			}
			
			Segment	segment = transform.parent.GetComponent<Segment>();
			
			// On a turning segment, turn input is cleared so the dying player cannot turn.
			if(segment != null && segment.Pivot != null)
			{
				segment.isInPivotTrigger = false;
				GameManager.Instance.PlayerController.allowTurnInput = false;
			}
			
			GameManager.Instance.enableDeathTrigger = true;
			GameManager.Instance.PlayerController.Die( this.gameObject , true );
		}
	}
	
	/// <summary>
	/// While true, entries are ignored; toggled by the two handlers below.
	/// </summary>
	bool disableTrigger;
	
	void DisableTrigger()
	{
		disableTrigger = true;
	}
	
	void EnableTrigger()
	{
		disableTrigger = false;
	}
}
