/*
 * Shows tutorial guidance on the HUD when the player runs through a track segment. OnTriggerEnter
 * filters each entry, then PlayAnimation picks the arrow, message or praise for lessonType, and
 * the end-of-lesson cases also send a Flurry completion event and echo it to the log. A 5-unit
 * distance check and the enteredOnce flag gate entry, so through the trigger path a segment's
 * lesson plays at most once. With usesAnimationTriggers set, the trigger never calls
 * PlayAnimation, which is public so it can be called directly.
 */
using UnityEngine;

public class TutorialSegment : Segment {
	
	/// <summary>Types of tutorial segments. Each one has a purpose</summary>
	public enum LessonTypes : int
	{
		/// <summary>
		/// Values are implicit ints counting from 0 in declaration order, so inserting a member
		/// renumbers every later one, including values Unity has already serialized on segments.
		/// Start/End pairs bracket a lesson, and the values between them mark single moves in it.
		/// </summary>
		TurnLeft,	TurnRight, Slide,	Jump, Tilt,	BonusMeter,
		StartTurnLesson,	EndTurnLesson,
		StartSlideLesson,	EndSlideLesson,	StartJumpLesson,	
		EndJumpLesson,	StartTiltLesson,	EndTiltLesson,
		StartBonusMeterLesson ,	EndBonusMeterLesson,
		StartWallRunLesson, LeftWallRun, RightWallRun, EndWallRunLesson,
		StartBreakableObstacleLesson, FatVaseObstacle, SlimVaseObstacle, EndBreakableObstacleLesson, FinalWords, TutorialEnd
	}

	/// <summary>
	/// Selects the branch PlayAnimation runs; being public, it is serialized and set per segment.
	/// </summary>
	public TutorialSegment.LessonTypes lessonType; //this segment's current lesson type
	
	/// <summary>
	/// Becomes true after the first Player entry that plays the lesson, and from then on
	/// OnTriggerEnter returns before the base handling too; EnterOnce reads and writes it, so other
	/// code can reset it.
	/// </summary>
	bool enteredOnce ;
	
	public bool EnterOnce {
		get {
			return enteredOnce;	
		}
		set{
			enteredOnce = value;
		}
	}
	
	/*previously, we triggered the tutorial screens from the trigger, but there's
	 * a bug where the trigger is entered multiple times. 
	 * */
	public bool usesAnimationTriggers;
	
	protected override void Start ()
	{
		base.Start ();
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update ();
		
		
		
	}
	
	protected override void InPivotTrigger ()
	{
		base.InPivotTrigger ();
		if(lessonType==LessonTypes.TurnLeft)
		{
		}
		else if(lessonType==LessonTypes.TurnRight)
		{
		}
		
	}

	/// <summary>
	/// The base handling runs for any collider that passes the distance and enteredOnce checks, but
	/// the lesson plays only for an object tagged Player when usesAnimationTriggers is false. With
	/// usesAnimationTriggers true, enteredOnce is never set here, so the base handling runs on
	/// every close entry.
	/// </summary>
	protected override void OnTriggerEnter (Collider other)
	{
		
		// Compares transform origins, not the contact point: a collider whose origin is 7 units
		// from this segment's origin is logged and ignored, while one at 4 units continues.
		if(Vector3.Distance (other.transform.position,transform.position)>5f)
		{
			Debug.Log("Illegal Trigger Enter avoided!");
			return;	
		}
		//dont continue if trigger has already been entered once
		if(enteredOnce) return;
		//trigger base class
		base.OnTriggerEnter (other);
		//check if we're showing any tutorial screens using this segment and whether player has entered wall
		//previously, we triggered the tutorial screens from the trigger, but there's
	 	//a bug where the trigger is entered multiple times. 
		if(!usesAnimationTriggers && other.gameObject.tag=="Player")
		{
			PlayAnimation ();
			enteredOnce = true; //avoid playing animation again and again.
		}
	}

	
	/// <summary>
	/// Start cases show a message with a 2f duration argument, single-move cases show an arrow, and
	/// End cases show "Nice Job", most of them also logging a Flurry event. Only TurnLeft,
	/// TurnRight and StartTurnLesson check DataManager.Instance.isTutorialOn; every other case runs
	/// whatever that flag is.
	/// </summary>
	public void PlayAnimation()
	{
		switch(lessonType)
		{
		case LessonTypes.TurnLeft:
			if(DataManager.Instance.isTutorialOn )MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.LeftArrow);
			break;
		case LessonTypes.TurnRight:
			if(DataManager.Instance.isTutorialOn )
				MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.RightArrow);
			break;
		case LessonTypes.Slide:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.BackArrow);
			break;
		case LessonTypes.Jump:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.FrontArrow);
			break;

		//TILT LESSON
		case LessonTypes.StartTiltLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Tilt phone to move\nside to side", 2f);
			MenuManager.Instance.hudRef.ShowTiledPhone();
			break;
		case LessonTypes.Tilt:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			break;
		case LessonTypes.EndTiltLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			break;
		case LessonTypes.BonusMeter:
			break;
		//TURN LESSON
		//'swipe right and leftto Turn'
		case LessonTypes.StartTurnLesson:
			if(DataManager.Instance.isTutorialOn )  MenuManager.Instance.hudRef.ShowTutoiralMsg ("Swipe\nLeft And Right\nTo Turn",2f);
			break;
		case LessonTypes.EndTurnLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			// The event name gains "_reactivated" when MenuManager reports a reactivated tutorial,
			// e.g. "TutorialTurnsComplete_reactivated", so repeat runs are counted apart from
			// first ones; the other completion events follow the same pattern.
			PluginsManager.Flurry_LogEvent("TutorialTurnsComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":"")); //flurry
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialTurnsComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":""));
			
			break;
		//SLIDE LESSON
		case LessonTypes.StartSlideLesson:
			//'Swipe down to slide'
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Swipe Down\nto Slide",2f);
			break;
		case LessonTypes.EndSlideLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialSlideComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":"")); //flurry
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialSlideComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":""));
			
			break;
		//JUMP LESSON
		case LessonTypes.StartJumpLesson:
			//'Swipe Up to jump'
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Swipe Up\nto Jump",2f);
			break;
		case LessonTypes.EndJumpLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialJumpComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":"")); 
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialJumpComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":""));
			break;
		
			//WALL RUN LESSON
		case LessonTypes.StartWallRunLesson:
			//'Swipe Right  to Climb Wall'
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Swipe Right \n to Climb Wall",2f);
			break;
		case LessonTypes.RightWallRun:
				MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.RightArrow);
			break;
		case LessonTypes.LeftWallRun:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.LeftArrow);
			break;
		case LessonTypes.EndWallRunLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialWallRunComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":"")); 
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialWallRunComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":""));
			break;
		case LessonTypes.StartBreakableObstacleLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Tap Anywhere\nto Throw\nNinja Stars",2f);
			break;
		case LessonTypes.EndBreakableObstacleLesson:
			
			// SetActiveRecursively turns on the skip button and all its children when the
			// breakable obstacle lesson ends.
			MenuManager.Instance.hudRef.SkipTutorialBtn.SetActiveRecursively(true);
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg ("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialBreakableObstacleComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":"")); //flurry
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialBreakableObstacleComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":""));
			break;
		//BONUS METER
		case LessonTypes.StartBonusMeterLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Fill the bonus\nMeter to\nincrease your\nMultiplier",2f);
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.BonusMeterArrow);
			break;
		case LessonTypes.EndBonusMeterLesson:
			break;
		//FINAL WORD
		case LessonTypes.FinalWords:
			//'Now you are ready to play'
			MenuManager.Instance.hudRef.ShowTutoiralMsg ("Good Luck\nNow You are\nready To Play",2f);
			// Logs overall completion; TutorialManager is told the tutorial is finished only in
			// the TutorialEnd case.
			PluginsManager.Flurry_LogEvent("TutorialComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":"")); 
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialComplete"+(MenuManager.Instance.TutorialReactivated?"_reactivated":""));
			Debug.Break();
			break;
		case LessonTypes.TutorialEnd:
			// This case has no HUD output or analytics; it only hands completion to
			// TutorialManager.
			TutorialManager.Instance.TutorialCompleted();
			Debug.Break();
			break;
			
		default:
		break;
		}
		
	}
}
