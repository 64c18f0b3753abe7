/*
 * Lets the player turn at a segment's pivot. Entering or staying allows turn input and notifies
 * the parent segment, and in auto mode also asks for a turn. Leaving restores tripping input.
 */
using UnityEngine;

public class PivotTrigger : MonoBehaviour
{
	bool inTrigger = false;
	public bool turnWithoutTripping = false;
	Segment segment;

	bool turnTriggersActivated;
	bool turnAutoRunHasDone = false;
	
	/// <summary>
	/// Lazily caches the parent's Segment.
	/// </summary>
	public Segment ParentSegment
	{
		get
		{
			if (segment == null)
			{
				segment = transform.parent.gameObject.GetComponent<Segment>();		
			}
			
			return segment;
		}
	}
	
	void Start()
	{

	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player" && !inTrigger)
		{
			inTrigger = true;
			other.SendMessage("AllowTurnInput", true);

			if(GameManager.Instance.RunInAutoMode)
			{
				transform.parent.SendMessage("AutoTurn");
				turnAutoRunHasDone = true;
			}

			transform.parent.SendMessage("InPivotTrigger");
		}
	}

	void OnTriggerStay (Collider other)
	{
		if ( other.tag == "Player" )
		{
			// Stay repeats the entry work if it was missed, or if auto mode is on and no auto turn
			// was made yet.
			if ( !inTrigger || ( !turnAutoRunHasDone && GameManager.Instance.RunInAutoMode ) )
			{
				inTrigger = true;
				other.SendMessage( "AllowTurnInput", true );

				if ( GameManager.Instance.RunInAutoMode )
				{
					// Unlike entry, this sends the turn to the player with the segment's
					// direction.
					GameManager.Instance.SendMessageToPlayer( "AutoTurn", ParentSegment.turnDirection );
					turnAutoRunHasDone = true;
				}

				transform.parent.SendMessage( "InPivotTrigger" );
			}
		}
		
		// Needs two or more turn triggers and a turn in progress; the flag is never cleared, so
		// this runs at most once per instance.
		if(ParentSegment.isInPivotTrigger
		   && !turnTriggersActivated
		   && ParentSegment.turnTriggers != null
		   && ParentSegment.turnTriggers.Length>= 2 
		   && GameManager.Instance.PlayerController.TurningDirection!=Segment.TurnDirections.None)
		{
			ParentSegment.ActiveTurnTrigger();
			turnTriggersActivated=true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player"){
		GameManager.Instance.PlayerController.EnableTrippingInput();
		}
	}
}
