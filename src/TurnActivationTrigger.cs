/*
 * Reacts to the player inside a turn trigger. When the parent segment is flagged as being in its
 * pivot trigger and the player's turning direction is one the segment allows, it starts the
 * player's turn around the pivot collider's centre. It also disables the segment's triggers and
 * narrows a branching segment's next points to the chosen branch before telling SegmentsGenerator
 * which path was taken. Along the way it updates achievement counters for turns and for
 * consecutive same-direction tee turns. A tilt factor is raised while the player is inside and
 * cleared on exit, and in auto mode the trigger's transform is replaced once by autoModeSettings.
 */
using UnityEngine;

/// <summary>
/// Turn activation trigger
/// </summary>
public class TurnActivationTrigger : MonoBehaviour
{
    protected Segment.TurnDirections chosenDirection;
    private Segment segment;
    /// <summary>
    /// Transform applied once when auto mode is on; if it is null, nothing is changed.
    /// </summary>
    public TriggerSettings autoModeSettings;

	// This flag points out if the object needs to be updated
    private bool needUpdate = true;

    /// <summary>
    /// Looks up the Segment on the parent the first time it is read and caches it, so the trigger
    /// must sit directly under a segment.
    /// </summary>
    private Segment ParentSegment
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

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.Instance.RunInAutoMode && needUpdate)
        {
            if(autoModeSettings != null)
            {
                transform.localEulerAngles = autoModeSettings.rotation;
                transform.localPosition = autoModeSettings.position;
                transform.localScale = autoModeSettings.scale;
            }

            needUpdate = false;
        }
    }

    private void UpdateTurnActivation()
    {
        // Does nothing until the parent segment marks the player as inside its pivot trigger.
        if (ParentSegment.isInPivotTrigger)
        {
            // Turns are not counted during the tutorial state.
            if (GameManager.Instance.currentState.Name != "playingTutorial" && IsAvailablePath(GameManager.Instance.PlayerController.TurningDirection))
            {
                GameManager.Instance.DataForAchievementsProgress.NumberOfTurns++;
            }

            chosenDirection = GameManager.Instance.PlayerController.TurningDirection;

            // Tee turns build a streak: the same direction as last time increments the count, a
            // new direction restarts it at 1 and remembers that direction.
            if (ParentSegment.segmentType == Segment.SegmentTypes.Tee && IsAvailablePath(chosenDirection))
            {
                if (GameManager.Instance.DataForAchievementsProgress.previouseTeeTurnDirection == chosenDirection)
                {
                    GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns++;
                    AchievementManager.Instance.CheckTeeTurnObjectives();
                }
                else
                {
                    GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns = 1;
                    GameManager.Instance.DataForAchievementsProgress.previouseTeeTurnDirection = chosenDirection;
                }
            }
          
            // These checks only log; execution continues.
            if (ParentSegment == null)
            {
                Debug.LogError("Turn Activator:: Parent Segment is Null!");
            }
            else if (ParentSegment.AvailablePathComponent == null)
            {
                Debug.LogError("Turn Activator:: Parent Segment's Available Path Component is Null!");
            }

            GameManager.Instance.PlayerController.forceTiltFactor = 12.0f;
            
            if (IsAvailablePath(chosenDirection))
            {
                // Clearing the flag makes later OnTriggerStay calls return at the first check, so
                // the turn fires once.
                ParentSegment.isInPivotTrigger = false;
                // This code will rotate the player

                GameManager.Instance.PlayerController.ActivateTurn(ParentSegment.Pivot.collider.bounds.center);
                // BroadcastMessage calls DisableTrigger on every component of the parent and its
                // children.
                transform.parent.BroadcastMessage("DisableTrigger");
                GameManager.Instance.PlayerController.SendMessage("UpdateSegmentInfo", ParentSegment.Pivot.collider.bounds.center);

                // For a branching segment, Left keeps point 0 and Right keeps point 1; any other
                // direction leaves the index at 0. Only the chosen point remains in
                // NextSegmentPoints.
                if (ParentSegment.NextSegmentPoints.Count > 1)
                {
                    int index = 0;
    
                    switch (chosenDirection)
                    {
                        case Segment.TurnDirections.Left:
                            index = 0;
                            break;
    
                        case Segment.TurnDirections.Right:
                            index = 1;
                            break;
                    }
    
                    Transform chosen = ParentSegment.NextSegmentPoints[index];
                    ParentSegment.NextSegmentPoints.Clear();
                    ParentSegment.NextSegmentPoints.Add(chosen);
    
                    SegmentsGenerator.Instance.ChoosePath(index);
                }
                
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            UpdateTurnActivation();
        }
    }

    /// <summary>
    /// Checking on stay as well as on enter lets a turn input given after entering still take
    /// effect.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            UpdateTurnActivation();
        }
    }
	
	private void OnTriggerExit(Collider other)
	{
	    if (other.gameObject.tag == "Player")
        {
            // Leaving the trigger resets the tilt factor set while inside.
            GameManager.Instance.PlayerController.forceTiltFactor = 0.0f;
        }
	}

    /// <summary>
    /// None is never available; a LeftOrRight segment accepts any other direction, otherwise the
    /// direction must match exactly.
    /// </summary>
    public bool IsAvailablePath(Segment.TurnDirections dir)
    {
        if (dir == Segment.TurnDirections.None)
        {
            return false;
        }
        
        return (ParentSegment.turnDirection == Segment.TurnDirections.LeftOrRight || dir == ParentSegment.turnDirection);
    }
	
	/// <summary>
	/// Serializable so the auto-mode transform values can be set in the Inspector.
	/// </summary>
	[System.Serializable]
	public class TriggerSettings
	{
	    public Vector3 position;
	    public Vector3 scale;
	    public Vector3 rotation;
	}
}
