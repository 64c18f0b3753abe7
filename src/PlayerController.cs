/*
 * Moves a runner character on each physics step. It reads swipes and accelerometer tilt, pushes a
 * CharacterController forward along the current segment, eases it sideways toward a tilt-chosen
 * lane, applies gravity and a speed ramp, and snaps it around corners. Swipes arrive in
 * HandleInput, which only sets intent (turning vector, trip direction, a queued wall run, or a
 * queued jump or slide) that FixedUpdate, Turn and the character consume on later steps. The
 * segment center, turnCenter and willTurn are written by the segment and turn methods and read by
 * FixedUpdate for lane placement and turning. Die picks a death animation or, when resurrection is
 * active, schedules RepositionPlayerForRessurection to respawn the player on a segment. Start
 * fetches components and then calls Init, which must run before gameplay because it seeds speeds,
 * counters and the camera target.
 */
using UnityEngine;
using SwipeDirection = FingerGestures.SwipeDirection;

/* Represents the player controller and abstracts the player and camera movement.
 * 
 * This class is responsible for detecting player input from the touch screen and send it to the player character classes.
 * Also, It handles player terrain actions like falling into holes, jumping over holes, turning at the end of the segment.
 * Moreover, It controls the player camera movement according to the player movement.
*/
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Point the camera follows; Init places it camDist behind the player and
	/// UpdateCameraTargetPosition recomputes it.
	/// </summary>
	public Transform cameraTarget;
    public GameObject deathSmokePrefab;
	public bool enablePlayerInput;
    
    float lerpVal;

    //this float value is used to force the tilt to the player character to move him immediately in reaction to the device tilt
	//it is mainly used to force player tilt when playing in NoJump Tutorial and when hitting obstacles
	public float forceTiltFactor; 
	
	/// <summary>
	/// Set once player.Trip has fired for the current tripDirection, so the trip animation plays
	/// only once per swerve; cleared when the player settles within 0.1 of the lane target.
	/// </summary>
	bool tripOnce;
	
	/// <summary>
	/// True only between EnableRunOnWallInput and DisableRunOnWallInput; while set, a swipe toward
	/// wallSide starts or queues a wall run instead of a trip.
	/// </summary>
	bool allowRunOnWallInput;
	
	RunOnWallTrigger.WallSide wallSide;

	enum TripDirections {left, right, none};
	/// <summary>
	/// none means the lane target comes from the accelerometer; left or right forces the target to
	/// -1.2 or +1.2 until the trip sequence in FixedUpdate ends it.
	/// </summary>
	TripDirections tripDirection=TripDirections.none;
	public bool allowTrippingInput=true;	//this variable check if the player is allowed to trip and used to disable tripping input through the segment if tip is not enabled
	/// <summary>
	/// Kept at 10 or above by GravitySetting, and copied into gravity by EnableGravity.
	/// </summary>
	float gravitySettings=30; //this is the gravity value at which the player will be running on different sloped
	
	public Segment.TurnDirections TurningDirection
	{
		get{return turningDirection;}
		set{	turningDirection=value;}
	}
	
	Segment.TurnDirections turningDirection=Segment. TurnDirections.None;
	
	/// <summary>
	/// Killer remembered by Die for RessurectAfterDeath and RepositionPlayerForRessurection; the
	/// as-cast leaves it null when the argument is not a GameObject.
	/// </summary>
	GameObject deathObject=null;
	
	/// <summary>
	/// Camera elevation in degrees, clamped to 0–90 before use; 0 keeps the camera behind the
	/// player, 90 bends its direction fully to straight up.
	/// </summary>
	public float camPosAngle;
		
	public float startSpeed=20.0f; //the speed at which the runner starts to run
	public float wantedSpeed = 10.0f; //the target speed
	public float Acceleration{get;set;}
	private float speed = 10.0f;
	/// <summary>
	/// Setting Speed also scales the run animation above 16: 20 gives 1 + 4 × 0.025 = 1.1, and any
	/// value up to 16 gives 1. player must already be fetched, which Start does before Init sets
	/// Speed.
	/// </summary>
	public float Speed 
	{
		get{return speed;}
	set{
		speed=value;
		if(speed>16.0f)
		{
			player.RunAnimationSpeed=1+Mathf.Abs(speed-16)*0.025f;
		}
		else
		{	
			player.RunAnimationSpeed=1;
		}}
	}
	   
    public float jumpSpeed = 8.0f;
    public float gravity = 30.0f;
	/// <summary>
	/// Values below 10 are raised to 10, so 4 stores 10 and 25 stores 25; motion only changes once
	/// EnableGravity copies the value into gravity.
	/// </summary>
	public float GravitySetting
	{
		get
		{
			return gravitySettings;
		}
		set
		{
			if(value<10) //gravity value cannot be lower than 10
			gravitySettings=10;
			else
			gravitySettings=value;
		}
	}
	
    public float acceleration = 0.5f;
	public float speedDamping = 2.0f;
    public float camDist = 8.0f;
	/// <summary>
	/// Character component on the same GameObject, fetched in Start; most state checks here compare
	/// its currentState.Name strings.
	/// </summary>
	private Playr player;

	private float tiltSensitivity = 0.5f; 
    /// <summary>
    /// Center of the current platform, replaced by UpdateSegmentInfo; its coordinate along
    /// transform.right is the lane origin, and its y is the reference for the fall-out test 20
    /// units below.
    /// </summary>
    private Vector3 currentSegmentCenter = Vector3.zero;
		
	private CharacterController controller ;
	/// <summary>
	/// At full tilt ±1 the lane target lies this far either side of the segment center; a forced
	/// trip at ±1.2 pushes it to about 0.99.
	/// </summary>
	public float pathWidth = 0.825f; //this variable represent the path width this corresponds to 7.5/9.088 the original width of the path in Unity Units times the scale applied in unity editor which is *10

	/// <summary>
	/// Wall-run endpoints handed to player.StartRunOnWall; stored by EnableRunOnWallInput.
	/// </summary>
	private Vector3 wallStartPos;
	private Vector3 wallEndPos;
			
	/// <summary>
	/// Velocity passed to controller.Move each step: forward × Speed while grounded, with y lowered
	/// by gravity in the air, or the jump vector from CalculateJumpSpeed.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Facing the player will take at the next turn, ±transform.right at the moment of the swipe or
	/// AutoTurn; zero means no turn was chosen, and Turn or ActivateTurn then only clear state.
	/// </summary>
	private Vector3 turningVector = Vector3.zero;
	private Vector3 tiltVector = Vector3.zero;
   
	/// <summary>
	/// Next whole-meter distance that shows a HUD message; grows by 250 below 1000 and by 500 from
	/// 1000 on.
	/// </summary>
	private int nextMilestone=250;

    public float jumpHeight = 1.0f;
	private Vector3 rigidbodyVelocity = Vector3.zero;
    private Vector3 rigidbodyAngularVelocity = Vector3.zero;  
    
	public float MaxSpeed = 10.0f;

    /// <summary>
    /// Toggled by StopJumpInput and AllowJumpInput; when false, an up swipe on the ground is
    /// broadcast to jumpEventHandler instead of jumping.
    /// </summary>
    private bool canJump = true;                 
    private float currentTilt = 0.0f;
    private float lastTilt=0.0f;
	
    /// <summary>
    /// Player position with its sideways coordinate replaced by the segment center's, i.e. the
    /// point on the path center line level with the player; used for the camera and as the spawn
    /// point after an enemy death.
    /// </summary>
    private Vector3 playerCenterPos;
	
	public Vector3 deviceTilt;
	/// <summary>
	/// Opens 0.3 s after a jump through AllowToQueueJump and closes on landing, so a mid-air up or
	/// down swipe is stored in player.queuedInput only inside that window.
	/// </summary>
	public bool canQueueInputOnJump;
	/// <summary>
	/// Rate of the sideways Lerp; overwritten every step from Speed, or set to 10 during a forced
	/// trip.
	/// </summary>
	public float tiltDamping = 3.0f;
	
	public Vector3 PlayerCenterPos
	{
		get{return playerCenterPos;}
	}
	
	public Vector3 MoveDirection
	{
		get{return moveDirection;}
	}
	
	public bool IsPlayerInputEnabled
	{
		
		get{return enablePlayerInput;}
		set
		{
			enablePlayerInput=value;
		}
	}
	
	public bool IsTrippingEnable
	{
		get{ return allowTrippingInput;}
		}
	
	public RunOnWallTrigger.WallSide WallSide
	{
		get{return wallSide;}	
	}
		
	
	
	    public bool allowTurnInput=false;      	
		/// <summary>
		/// Incremented by AllowTurnInput once per call.
		/// </summary>
		int SegmentsCrossed=0;
				
		float distanceTravelled=0f;
		public float DistanceTravelled
		{
			get{return distanceTravelled;}
			set{distanceTravelled=value;}
		}
		
		public float LevelDistanceScore
		{
			get;
			private set;
		}
		
		/// <summary>
		/// wantedSpeed saved by the first ActivateTurboSpeed; 0 means nothing is saved, so nested
		/// activations keep the pre-turbo value until DeactivateTurboSpeed restores it and resets
		/// this to 0.
		/// </summary>
		float speedAtTurbo=0f;
		float startMaxSpeed=0f;
    
	private bool isPaused = false;
	private bool doReduceJumpSpeed;
	
	/// <summary>
	/// Receives a broadcast Jump message when an up swipe cannot make the player jump; set by
	/// SetJumpEventHandler and may be null.
	/// </summary>
	GameObject jumpEventHandler;
	/// <summary>
	/// Set together with willTurn by ActivateTurn1; FixedUpdate calls Turn once the player passes
	/// this point along the running axis, and Turn clears willTurn.
	/// </summary>
	Vector3 turnCenter;
	bool willTurn=false;
	
	string debugMsg;
   
	/// <summary>
	/// Called by name through Invoke; opens the mid-air input queue window.
	/// </summary>
	internal void AllowToQueueJump()
	{
		canQueueInputOnJump=true;		
	}
	
    /// <summary>
    /// Subscribes HandleInput to swipe events, so every later swipe reaches this controller; the
    /// lambda drops position and velocity. Init comes last because it uses player and controller
    /// fetched here.
    /// </summary>
    void Start()
    {			
		player = GetComponent<Playr>();	
		
		if(player==null)
		{
			Debug.Log("Player is null");
		}

		startMaxSpeed=MaxSpeed;
			
		controller = GetComponent<CharacterController>();
		FingerGestures.OnSwipe += (pos, direction, velocity) => HandleInput(direction);
			
		Init();

    }
	
	/// <summary>
	/// Resets per-run state so the same controller serves a new run: registers itself with
	/// GameManager, faces the generator's forward, restarts Speed and wantedSpeed at startSpeed and
	/// clears trip, queue and turn flags.
	/// </summary>
	internal void Init()
	{
		GameManager.Instance.PlayerController=this;
		
		
		transform.forward=SegmentsGenerator.Instance.transform.forward;
		
		moveDirection=Vector3.zero;
		
        wantedSpeed = Speed = startSpeed;

       	
		canQueueInputOnJump=false;
		runOnWallQueued=false;
		
		forceTiltFactor=0.0f;
		LevelDistanceScore=0f;
		nextMilestone=250;
		
		allowTrippingInput=true;
		tripOnce=false;
		tripDirection=TripDirections.none;
		
		willTurn=false;
		
		if(player!=null)
		{
			player.Init();
		}
		
		cameraTarget.transform.position=transform.position-transform.forward*camDist;
		
	}
	
	/// <summary>
	/// Turns a swipe into intent. Left and right choose a turn, a wall run or a trip; up jumps or
	/// queues a jump; down queues or clears input and always slides. Only the jump moves the player
	/// here; everything else is consumed later. Ignored unless input is enabled, the game is not
	/// paused and the HUD is the current menu.
	/// </summary>
	public void HandleInput(SwipeDirection direction)
    {	//leave early if player input is disabled
		      		
		Debug.Log("Handling Input for direction:"+direction+":enablePlayerInput:"+enablePlayerInput+":Paused:"+GameManager.Instance.IsPaused()+":Current:"+MenuManager.Instance.currentMenuState);
		
		if(!enablePlayerInput || GameManager.Instance.IsPaused() ||  MenuManager.Instance.currentMenuState!=MenuStates.HUD)
		{ 
          return;
		}     
		     
		switch(direction)
		{
			case SwipeDirection.Left:
					// One left swipe can record a turn and also start a wall run or trip in the
					// same call; the turn itself happens only when Turn or ActivateTurn runs.
					if(allowTurnInput && !GameManager.Instance.RunInAutoMode)
					{
						TurningDirection=Segment.TurnDirections.Left;
						turningVector = -transform.right;
					}
					
					// On the ground the wall run starts at once; in the air it is queued and
					// FixedUpdate starts it on the first grounded step.
					if(allowRunOnWallInput && wallSide==RunOnWallTrigger.WallSide.LeftSide)
					{
						if(controller.isGrounded)
						{
							player.StartRunOnWall(wallStartPos,wallEndPos);
							DisableRunOnWallInput();
						}
						else
						{
							runOnWallQueued=true;
						}
						
					}	
					else if(controller.isGrounded && !GameManager.Instance.RunInAutoMode && allowTrippingInput)	
					{
						// A trip starts only when none is in progress and the current category
						// allows tripping; a swipe never cancels a running trip.
						if(tripDirection==TripDirections.none && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
						{
							// On the first trip (TripCount 1) the HUD dust is hidden and the pause
							// menu is blocked.
							if(TripHandlerScript.Instance.TripCount==1 && SegmentsGenerator.Instance.CurrentPlayerCategory!=null && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
							{
								MenuManager.Instance.hudRef.DisableDust();
								DataManager.Instance.canShowPauseMenu = false;
							}
							
							tripDirection=TripDirections.left;
						}
						
					}				
			break;
			case SwipeDirection.Right:
					if(allowTurnInput && !GameManager.Instance.RunInAutoMode)
					{
						TurningDirection=Segment.TurnDirections.Right;
						turningVector = transform.right;
					}
					
					if(allowRunOnWallInput && wallSide==RunOnWallTrigger.WallSide.RightSide)
					{
						if(controller.isGrounded)
						{
							player.StartRunOnWall (wallStartPos,wallEndPos);
						}
						else
						{
							runOnWallQueued=true;
						}
						
					}	
					else
						if(controller.isGrounded && !GameManager.Instance.RunInAutoMode && allowTrippingInput)	
					{
						if(tripDirection==TripDirections.none && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
						{
							if(TripHandlerScript.Instance.TripCount==1 && SegmentsGenerator.Instance.CurrentPlayerCategory!=null && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
							{
								MenuManager.Instance.hudRef.DisableDust();
								DataManager.Instance.canShowPauseMenu = false;
							}
							
							tripDirection=TripDirections.right;
						}
						
					}				
			break;
			
			case SwipeDirection.Up:
				if(controller.isGrounded)
				{
					
					canQueueInputOnJump=false;
					
					// CancelInvoke before Invoke keeps a single pending timer, so the queue window
					// opens 0.3 s after the latest jump.
					if(canJump)
					{									player.Jump(false);
						Jump();
						CancelInvoke("AllowToQueueJump");
						Invoke("AllowToQueueJump",0.3f);
					}
					else
					if (jumpEventHandler != null)
					{
						jumpEventHandler.BroadcastMessage("Jump", SendMessageOptions.DontRequireReceiver);
					}
				}
				else 
					if(!controller.isGrounded && jumpEventHandler!=null)
				{
					jumpEventHandler.BroadcastMessage("Jump", SendMessageOptions.DontRequireReceiver);
				}
				
				// While airborne or in a wall-run state, an up swipe replaces a queued slide, or
				// is stored if the window is open, so the latest of jump or slide wins.
				if(!controller.isGrounded || player.currentState.Name=="RunningOnWall" || player.currentState.Name=="StartingRunOnWall" || player.currentState.Name=="EndingRunOnWall")
				{
					if( canQueueInputOnJump || player.queuedInput==Playr.QueuedInputType.Slide)
					{
						player.queuedInput=Playr.QueuedInputType.Jump;
						canQueueInputOnJump=false;
						
					}
				}
			break;
			
			case SwipeDirection.Down:
				
				// Mirrors the jump queue for slides; otherwise any queued input is cleared.
				// player.Slide runs in every case, leaving it to the character whether a slide
				// applies.
				if((!controller.isGrounded ||  player.currentState.Name=="RunningOnWall" || player.currentState.Name=="StartingRunOnWall" || player.currentState.Name=="EndingRunOnWall")
					&& (canQueueInputOnJump || player.queuedInput==Playr.QueuedInputType.Jump))
				{	
					player.queuedInput=Playr.QueuedInputType.Slide;
					canQueueInputOnJump=false;						
				}	
				else if(controller.isGrounded || !canQueueInputOnJump)
				{
					player.queuedInput=Playr.QueuedInputType.None;
				}
				
				
				player.Slide();
			break;
			
		}
		
	}
	/// <summary>
	/// Restarts the 0.3 s timer; calling it again before it expires pushes the window back.
	/// </summary>
	internal void AllowToQueueJumpInput()
	{
		CancelInvoke("AllowToQueueJump");
		Invoke("AllowToQueueJump",0.3f);
	}

    	
	internal void ResetMoveDirection()
	{
		moveDirection=Vector3.zero;
	}
		
	/// <summary>
	/// Replaces moveDirection with the jump vector and applies one step of it immediately; while
	/// grounded, FixedUpdate rebuilds moveDirection from forward × Speed, dropping the vertical
	/// part.
	/// </summary>
	public void Jump ()
	{				
		CalculateJumpSpeed();	
			
		controller.Move(moveDirection*Time.deltaTime);
				
	}
	
	private void SetJumpEventHandler(GameObject jumpGO)
	{
		jumpEventHandler = jumpGO;
	}
	
	internal void StopJumpInput()
	{
		canJump=false;
	}
	
	internal void AllowJumpInput()
	{
		canJump=true;
	}

	public void ResetTilt()
	{
		tiltVector = Vector3.zero;
	}

    /// <summary>
    /// Launch speed that reaches jumpHeight under constant gravity, from v² = 2gh: height 1 and
    /// gravity 30 give √60 ≈ 7.75. With gravity 0 after DisableGravity the result is 0.
    /// </summary>
    float CalculateJumpVerticalSpeed()
    {
        return Mathf.Sqrt(2 * jumpHeight * gravity);
    }

    	
	/// <summary>
	/// Outside the tutorial, shows a distance message when the integer part of DistanceTravelled
	/// equals nextMilestone: 250, 500, 750, 1000, then 1500, 2000 and so on.
	/// </summary>
	void UpdateMilestone()
	{
		if(!DataManager.Instance.isTutorialOn)
		{
			if(DistanceTravelled>1 && DistanceTravelled <1000 && (int)DistanceTravelled==nextMilestone)
			{	
					MenuManager.Instance.hudRef.ShowAchievmentMsg((int)DistanceTravelled+"m");
					nextMilestone+=250;
					
			}		
			else
			if(DistanceTravelled>=1000 && (int)DistanceTravelled==nextMilestone)
			{
					MenuManager.Instance.hudRef.ShowAchievmentMsg((int)DistanceTravelled+"m");
					nextMilestone+=500;		
			}
			
		}
		
		
		
	}

    /// <summary>
    /// Measures distance since TripStartDistance. With no coins this run it completes the no-stars
    /// goals above 1000, 2000, 4000, 8000 and 10000; with no trips recorded, the no-trip goals
    /// above 1000, 4000 and 16000. It runs every active step, so passed thresholds are reported
    /// again.
    /// </summary>
    void CheckDistanceAchievments()
    {
		if(DataManager.Instance.thisRunCoins==0)
        {
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>1000)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 1,000 meters without collecting any stars");
            }
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>2000)
            {
				AchievementManager.Instance.SetAchievmentCompleted("Run 2,000 meters without collecting any stars");
            }
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>4000)
            {
				AchievementManager.Instance.SetAchievmentCompleted("Run 4,000 meters without collecting any stars");
            }
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>8000)
            {
				AchievementManager.Instance.SetAchievmentCompleted("Run 8,000 meters without collecting any stars");
            }
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>10000)
            {
				AchievementManager.Instance.SetAchievmentCompleted("Run 10,000 meters without collecting any stars");
            }
        }
        if(GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying==0)
        {
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>1000)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 1,000 meters without tripping");
            }
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>4000)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 4,000 meters without tripping");
            }
            if(DistanceTravelled-GameManager.Instance.DataForAchievementsProgress.TripStartDistance>16000)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 16,000 meters without tripping");
            }
        }
    }

    /// <summary>
    /// One physics step: milestones and achievements, grounding and fall-out, sideways steering
    /// from tilt or trip, gravity, speed ramp, forward move or turn, distance and score, then the
    /// camera. Returns at once unless GameManager exists and its state is playingGame or
    /// playingTutorial.
    /// </summary>
    void FixedUpdate()
    {   	   	   	   	   	   	
		// Stop updating player movement while paused or outside gameplay
		if(GameManager.Instance == null || GameManager.Instance.currentState == null || 
		GameManager.Instance.currentState.Name == "ShowingMenu" || 
		isPaused || 
		(GameManager.Instance.currentState.Name != "playingGame" && GameManager.Instance.currentState.Name != "playingTutorial"))
		return;
		
		UpdateMilestone();
		CheckDistanceAchievments();
			
        
        if (controller.isGrounded)
        {		
			// A wall run swiped in mid-air starts on landing.
			if(runOnWallQueued)
			{
				player.StartRunOnWall (wallStartPos,wallEndPos);
				runOnWallQueued=false;
			}
				
			//move player's feet on current segment
			moveDirection = transform.forward * Speed;
			// Landing closes the mid-air queue window and clears the tilt vector.
			canQueueInputOnJump=false ;
			
			ResetTilt();
						
        }
        else 
		{
			
			// The space bar in mid-air queues a jump inside the same window as the swipe queue.
			if(Input.GetKey(KeyCode.Space) && canQueueInputOnJump)
			{
					player.jumpQueued=true;
					canQueueInputOnJump=false;			
			}
			
			if( GameManager.Instance!=null && GameManager.Instance.currentState != null)
			{
				if((GameManager.Instance.currentState.Name == "playingGame" || GameManager.Instance.currentState.Name == "playingTutorial"))
				{		
					// Dropping 20 units below the segment center while not Idle counts as a fall
					// death: the character is hidden and the tutorial ends or the after-death menu
					// shows.
					if(transform.position.y < currentSegmentCenter.y - 20 && 						
					(player.currentState.Name != "Idle"))
					{				
						player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);	
						if(DataManager.Instance.isTutorialOn)
						{
							GameManager.Instance.EndGame();	
						}
						else
						{
                            MenuManager.Instance.AfterDeathMenuShowLogic();
						}
					}		
				}
				
			}
		}
        
       	if(!isPaused)
		{
		//get player center pos in world coordinates relative to the segment
		//about to used to calcul the lane center
		Vector3 currentSegCenterTemp=new Vector3(currentSegmentCenter.x*Mathf.Abs(transform.right.x),0,currentSegmentCenter.z*Mathf.Abs(transform.right.z))	;	
		
		// During wall-run start and end the stored height is kept instead of the character's y.
		if(player.currentState!=null && (player.currentState.Name=="StartingRunOnWall" || player.currentState.Name=="EndingRunOnWall") )
		{
			playerCenterPos=new Vector3(transform.position.x*Mathf.Abs(transform.forward.x),playerCenterPos.y,transform.position.z *Mathf.Abs(transform.forward.z));
			playerCenterPos=playerCenterPos+currentSegCenterTemp;
		}
		else
		{
			playerCenterPos=new Vector3(transform.position.x *Mathf.Abs(transform.forward.x),transform.position.y ,transform.position.z *Mathf.Abs(transform.forward.z));
			playerCenterPos=playerCenterPos+currentSegCenterTemp;
		}
		
		#region //process the device tilt and perform tripping animations
		
		deviceTilt=Vector3.zero;

		deviceTilt=Input.acceleration;	 //take the tilt value 
		
		if(tripDirection==TripDirections.none)
		{								
			// Scales raw accelerometer x by 5, rounds to tenths and clamps to ±1: 0.12 becomes
			// 0.6, and anything beyond ±0.2 saturates. Damping grows with speed: 20 gives 3 + 0.5
			// × 3 = 4.5.
			deviceTilt.x=Mathf.Round(deviceTilt.x*5*10)/10;
			deviceTilt.x=Mathf.Clamp(deviceTilt.x,-1.0f,1.0f);
            
            //tilt damping is directly proportional   to speed
            tiltDamping=3+(Speed/40)*3;
		}
		else
		if(tripDirection==TripDirections.left)
		{
			// A trip forces the target slightly past the normal lane edge (1.2 against 1) and
			// steers there fast with damping 10.
			deviceTilt.x=-1.2f;
            tiltDamping=10.0f;
			
		}
		else
		{
			deviceTilt.x=1.2f;
			tiltDamping=10.0f;
			
		}
		
		float laneCenterCoord;
		
		// Near-zero x means the lane axis is z, so the lane coordinate is measured along z,
		// otherwise along x. Center 5, tilt 0.6 and right.z 1 give 5 + 0.6 × 0.825 = 5.495.
		if(Mathf.Abs(currentSegCenterTemp.x)<0.001f)	
		{
			laneCenterCoord=currentSegCenterTemp.z+deviceTilt.x*pathWidth*transform.right.z;	
		}
		else
		{
			laneCenterCoord=currentSegCenterTemp.x+deviceTilt.x*pathWidth*transform.right.x;			
		}
				
		//get the position in world coordinates relative to the (currentSegmentCenter)
			
		Vector3 laneCenterPos=new Vector3((laneCenterCoord*Mathf.Abs(transform.right.x)),0,(laneCenterCoord *Mathf.Abs(transform.right.z)));
		 
		// Current position with its sideways coordinate removed, so adding laneCenterPos changes
		// only the sideways coordinate while forward progress and height stay.
		Vector3 playerPosOffset=new Vector3(transform.position.x * Mathf.Abs(transform.forward.x),transform.position.y ,transform.position.z *Mathf.Abs(transform.forward.z));
			
		debugMsg="deviceTilt"+deviceTilt.x+", laneCenterCoord: "+laneCenterCoord+ ", Segment Center: "+currentSegmentCenter;
		 
		// Steering is skipped in wall-run, Idle and TrippingToDeath states; there any pending trip
		// is just cancelled.
		if(player.currentState!=null && 
		(player.currentState.Name!="StartingRunOnWall" && 
		player.currentState.Name!="RunningOnWall" && 
		player.currentState.Name!="EndingRunOnWall"  && 
		player.currentState.Name!="Idle" &&
		player.currentState.Name!="TrippingToDeath"))
		{
			Vector3 endPos=new Vector3(laneCenterPos.x+playerPosOffset.x,laneCenterPos.y+playerPosOffset.y,laneCenterPos.z+playerPosOffset.z);
			
			// Covers the fraction (tiltDamping + forceTiltFactor) × dt of the remaining gap each
			// step: 4.5 with a 0.02 s step closes 9% per step.
			transform.position=Vector3.Lerp(transform.position , endPos , (tiltDamping+forceTiltFactor)*Time.deltaTime);
			
			// Trip sequence: within 0.15 of the forced target the trip animation fires once, and
			// within 0.1 the trip ends and tilt control returns. If the category disallows
			// tripping only tripOnce is set, so the swerve still happens and ends the same way.
			if(SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled  && !tripOnce && tripDirection!= TripDirections.none && (Vector3.Distance(transform.position , endPos)<0.15f))
			{
				player.Trip();
				tripOnce=true;
			}
			else
			if(tripDirection!= TripDirections.none && tripOnce && (Vector3.Distance(transform.position , endPos)<0.1f))
			{
				tripDirection=TripDirections.none;
				tripOnce=false;
			}
			else
			if(!SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled && tripDirection!= TripDirections.none && (Vector3.Distance(transform.position , endPos)<0.15f) )
			{
					tripOnce = true;
			}	
		}
		else
		if(tripDirection!= TripDirections.none)
		{
				tripDirection=TripDirections.none;
		}		
		#endregion
        //end of device tilt processing
		
		//Gravity    
		if (gravity!=0.0f)
		{
        // Fall acceleration grows slightly with speed: gravity 30 at speed 20 takes 30.67 × dt
        // from y each step.
        moveDirection.y -= (gravity+Speed/gravity) * Time.deltaTime;	
		}	
		
		//progressivly change linear running speed
		
		if(player.currentState!=null && player.currentState.Name!="NoJumpToDeath" && player.currentState.Name!="NoSlideToDeath" && player.currentState.Name!="BadJumpToDeath" && player.currentState.Name!="Idle"&&player.currentState.Name!="TrippingToDeath")
		{
		// wantedSpeed climbs by acceleration per step until it reaches MaxSpeed, ending up to one
		// acceleration above it, and Speed eases toward it; both freeze in death and Idle states.
		if(wantedSpeed<MaxSpeed)
		{
			wantedSpeed+=acceleration;
		}
        
        if(Speed!=wantedSpeed)
        {
            Speed = Mathf.Lerp(Speed,wantedSpeed,speedDamping * Time.deltaTime);
        }
		}
		
		//turning processing
        if(willTurn)
		{		
		// Turn fires once the player passes turnCenter along the running axis, in either travel
		// direction; until then movement continues, and Turn takes the current tilt as the lane on
		// the new path.
		if(Mathf.Abs(currentSegCenterTemp.x)<0.001f)
		{
			if((transform.forward.x>=0 && transform.position.x>turnCenter.x) || (transform.forward.x<0 && transform.position.x<turnCenter.x))
			{
				Turn(deviceTilt.x);
			}
			else
			{
				controller.Move(moveDirection*Time.deltaTime);
			}
		}
		else
		{
			
			if((transform.forward.z>=0 && transform.position.z>turnCenter.z) || (transform.forward.z<0 && transform.position.z<turnCenter.z))
			{
				
					Turn(deviceTilt.x);
			}
			else
			{
			
				controller.Move(moveDirection*Time.deltaTime);
			}
		}
		}
		else
		{
			
			controller.Move(moveDirection*Time.deltaTime);
		}//end turning processing
		
		//process distance
		DistanceTravelled+=Speed*Time.deltaTime;
		// In FixedUpdate, Time.deltaTime is the fixed step, so speed 20 over 0.02 s adds 0.4 m,
		// and with multiplier 2 the score gains 0.8.
		LevelDistanceScore+=Speed*Time.deltaTime*GameManager.Instance.GetMutiplier();
		}	
		
        //update the camera target unless the player is in a death animation or the game is paused
		if(player.currentState!=null && cameraTarget != null && !GameManager.Instance.IsPaused() && player.currentState.Name!="NoJumpToDeath" && player.currentState.Name!="NoSlideToDeath" && player.currentState.Name!="BadJumpToDeath")
		{
			UpdateCameraTargetPosition();
		}		
    }
	
	Vector3 dir;
	Vector3 camPos;
	
	
	/// <summary>
	/// Puts the target camDist from the center-line point at height 0. The direction starts from
	/// the player toward the current target at player height, bends 10% toward behind the player,
	/// then toward straight up by camPosAngle/90, halfway at 45°. A jumping player gets 0.5 extra
	/// distance.
	/// </summary>
	internal void UpdateCameraTargetPosition()
	{
		camPosAngle = Mathf.Clamp(camPosAngle, 0,90);
        float angleRatio = camPosAngle/90.0f;
        
		Vector3 camPosTemp=new Vector3(cameraTarget.position.x ,transform.position.y,cameraTarget.position.z);       
        
        dir=(camPosTemp-(playerCenterPos)).normalized;
		dir=Vector3.Lerp(dir,-transform.forward,0.1f);
		dir=Vector3.Lerp(dir,transform.up, angleRatio).normalized;
        
        if(player.currentState.Name != "Jumping")
        camPos = new Vector3 (playerCenterPos.x, 0, playerCenterPos.z) + dir*camDist;
        else
        camPos = new Vector3 (playerCenterPos.x, 0, playerCenterPos.z) + dir*(camDist+0.5f);
		cameraTarget.position =  camPos;		
	}
	
	/// <summary>
	/// Records the platform center that lanes and fall-out are measured from.
	/// </summary>
	private void UpdateSegmentInfo(Vector3 segmentCenter)
	{
		currentSegmentCenter = segmentCenter;
	}
	
	public Vector3 GetSegmentCenter()
	{
		return currentSegmentCenter;
	}
	     
    void CalculateJumpSpeed()
    {
        // Up × launch speed plus forward × Speed, e.g. 7.75 up and 20 forward.
        moveDirection = transform.up * CalculateJumpVerticalSpeed() + transform.forward* Speed;        
    }
    void DisableTurnInput()
    {
        allowTurnInput = false;
    }
    /// <summary>
    /// Enables turn swipes only when the segment reached is a turning one, and counts each call.
    /// </summary>
    void AllowTurnInput(bool turningSegment)
	{

        allowTurnInput = turningSegment;
		SegmentsCrossed++;
	}	
	/// <summary>
	/// Chooses a turn without a swipe. For LeftOrRight, Random.Range(-1,1) returns -1 or 0, so
	/// right and left each come up about half the time. Any other value leaves the turn unchanged.
	/// </summary>
	void AutoTurn(Segment.TurnDirections direction)
	{
		
		if (direction == Segment.TurnDirections.Right)
		{
			TurningDirection =Segment. TurnDirections.Right;
			turningVector = transform.right;
			
		}
		else if(direction==Segment.TurnDirections.LeftOrRight)
		{
			int randomSide=Random.Range(-1,1);
			
			if(randomSide<0)
			{
				TurningDirection = Segment.TurnDirections.Right;
				turningVector = transform.right;		
			}
			else
			{
				TurningDirection = Segment.TurnDirections.Left;
				turningVector = -transform.right;
			}
		}
		else 
			if (direction == Segment.TurnDirections.Left)
		{
			TurningDirection = Segment.TurnDirections.Left;
			turningVector = -transform.right;
		}
		
	}	
	
	/// <summary>
	/// Immediate turn: rotates in place without moving to turnCenter or re-placing the lane, and
	/// keeps the controller's speed magnitude along the new forward. The pending turn is always
	/// cleared, also when skipped while Falling or TrippingToDeath.
	/// </summary>
	public void ActivateTurn(Vector3 position)
	{
		allowTurnInput=false;
		
		if(turningVector!=Vector3.zero && player.currentState.Name!="Falling" && player.currentState.Name!="TrippingToDeath") //do not let the player turn while falling in
		{
			
				float velMag=controller.velocity.magnitude; //store the puller velocity magnitude
				
				moveDirection=Vector3.zero;
				
				controller.enabled=false; // disable the controller to snap the transform

				transform.forward = turningVector; //turn the player using the specified snap force	
				
				controller.enabled=true; //enable the controller
				
				moveDirection=transform.forward*velMag;
				
		}
		turningVector = Vector3.zero;
		TurningDirection =Segment.TurnDirections.None;
		willTurn=false;


	}
	//this function assumes that the CharacterController is near the turning point
	public void ActivateTurn1(Vector3 position)
	{
		// Defers the turn; FixedUpdate calls Turn once the player passes position.
		willTurn=true;
		turnCenter=position;
	}
	
	/// <summary>
	/// Snaps to turnCenter, faces turningVector, then rebuilds the position from the forward
	/// coordinate plus the lane at inTilt on the new path, so the player leaves the corner already
	/// in the lane the tilt points to. The controller's last speed magnitude becomes the new
	/// forward speed.
	/// </summary>
	public void Turn(float inTilt)
	{
		allowTurnInput=false;
		
		if(turningVector!=Vector3.zero && player.currentState.Name!="Falling") //do not let the player turn while falling in
		{
			float velMag=controller.velocity.magnitude; //store the puller velocity magnitude
		
		
			moveDirection=Vector3.zero;
			
			controller.enabled=false; // disable the controller to snap the transform
			
			
			transform.position=new Vector3(turnCenter.x,transform.position.y,turnCenter.z);
			
			//tilt +1 or -1
			 
			transform.forward = turningVector; //turn the player using the specified snap force	
										
			// Sideways origin recomputed with the new right vector, since the lane axis changed
			// with the turn.
			Vector3 currentSegCenterTemp=new Vector3(currentSegmentCenter.x*Mathf.Abs(transform.right.x),0,currentSegmentCenter.z*Mathf.Abs(transform.right.z)) ;
		
			//per decision turn the current decision tilt +-1 recalculate the position
			 Vector3 laneCenterPos=new Vector3((currentSegCenterTemp.x+inTilt*pathWidth*transform.right.x),0,(currentSegCenterTemp.z+inTilt*pathWidth*transform.right.z));
								
			 // Drops the old sideways coordinate before the lane offset is added.
			 transform.position=new Vector3(transform.position.x * Mathf.Abs(transform.forward.x),transform.position.y ,transform.position.z *Mathf.Abs(transform.forward.z));
			 
			 transform.position+=laneCenterPos;
			
			controller.enabled=true; //enable the controller
			moveDirection=transform.forward*velMag;				
		}
		turningVector = Vector3.zero;
		TurningDirection =Segment.TurnDirections.None;
		willTurn=false;
		
	}
	
	void Pause()
	{
		// Makes FixedUpdate return before any movement.
		isPaused = true;
		
	}
	
	void Unpause()
	{
		isPaused = false;
	}

    /// <summary>
    /// Handles every death. Beyond the ad it does nothing unless the HUD is the current menu. It
    /// disables input, dust and boost sprites, then either runs the resurrection path and returns,
    /// or picks a death from the kind of object that killed the player.
    /// </summary>
    public void Die(object deathObject,bool showSmoke=true)
    {
		// Runs before the HUD check, so it happens even when the rest is skipped.
		RestartMenuScript.ShowDeathAd ();
		
        if(MenuManager.Instance==null || MenuManager.Instance.currentMenuState!=MenuStates.HUD)
        return;
        
        runOnWallQueued=false;
		DataManager.Instance.canShowPauseMenu = false;
		
		MenuManager.Instance.hudRef.DisableDust();
		
		TripHandlerScript.Instance.Reset();
        
        Shadow.Instance.gameObject.SetActiveRecursively(false);
		
        enablePlayerInput=false;
		
		if(MenuManager.Instance.hudRef!=null)
		{
			if (MenuManager.Instance.hudRef.boostSprite != null && MenuManager.Instance.hudRef.boostSprite.active)
				MenuManager.Instance.hudRef.boostSprite.SetActiveRecursively(false);
			
			if (MenuManager.Instance.hudRef.megaBoostSprite != null && MenuManager.Instance.hudRef.megaBoostSprite.active)
				MenuManager.Instance.hudRef.megaBoostSprite.SetActiveRecursively(false);
		}
        
        // Log Flurry Death event with when level ends
		if(DataManager.Instance.isTutorialOn)
		{
			PluginsManager.Flurry_LogEvent("Death_Level:Tutorial");
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:Tutorial");
		}
		else
		{
			PluginsManager.Flurry_LogEvent("Death_Level:" + DifficultyManager.Instance.currentLevel.LevelName);
		}
		        
        if(TripHandlerScript.Instance!=null)
        TripHandlerScript.Instance.Reset();

      
        // Without resurrection the power-ups are cleared and the killer is kept; with it the
        // player is hidden, made invisible for 0.5 s, and respawned by
        // RepositionPlayerForRessurection after 3 s, or 0.1 s without smoke.
        if(!PowerUpsManager.Instance.IsRessurectionActivated) //Regular Death
        {
            PowerUpsManager.Instance.ClearAll();  
			
			this.deathObject = deathObject as GameObject;
        }
        else
        {
            runOnWallQueued=false;
            allowTurnInput=false;
			tripDirection=TripDirections.none;
			
			this.deathObject = deathObject as GameObject;
            PowerUpsManager.Instance.CancelPickedPowerUp(PowerUpTypes.Ressurection);
			GameManager.Instance.UnpauseGame();
			//spawn Power up PowerUpTypes.Invisibility for 0.5 sec
            PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Invisibility,0.5f);
			//disable playermodel					
			
			player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
			
			GameManager.Instance.PauseGame();
			//spawn pop prefab
						
			if(deathSmokePrefab!=null && showSmoke)
			{						
				// The smoke appears at the screen center, at the camera's distance from the
				// player.
				Vector3 pos =Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,Vector3.Distance(Camera.mainCamera.transform.position,transform.position)));
				Instantiate(deathSmokePrefab,pos,Quaternion.identity);
			}	
			
			if(showSmoke)
			{
			Invoke("RepositionPlayerForRessurection",3.0f);
			}
			else
			{
				Invoke("RepositionPlayerForRessurection",0.1f);
				
			}
			return;
        }

		
        //if the object of death is an Obstacle we need different death scenario from the death trigger or trip while running on wall
		Obstacle obstacle=((GameObject)deathObject).GetComponent<Obstacle>();		
		// Obstacle deaths depend on the action the obstacle required and the current state: a Jump
		// obstacle hit while not Jumping plays the no-jump death, while Jumping the bad-jump
		// death.
		if(obstacle !=null && obstacle.mainActionForDeathAnimation!=Obstacle.ObstacleAvoidanceActions.None)
        {
            switch(obstacle.mainActionForDeathAnimation)
            {
                case Obstacle.ObstacleAvoidanceActions.Jump:
                    if(player.currentState.Name != "Jumping")
                    {
                        player.DieForNotJumping();
                    }
                    else
                    {
                        player.DieForBadJump();
                    }
					EnemiesHandlerScript.Instance.Reset();	
				break;
				
                // For JumpOrSlide, states other than Running or Jumping skip the animation and end
                // the run at once.
                case Obstacle.ObstacleAvoidanceActions.JumpOrSlide:
                    if(player.currentState.Name == "Running")
                    {
                        player.DieForNotJumping();
                        
                    }
                    else if(player.currentState.Name == "Jumping")
                    {
                        player.DieForBadJump();
                    }
                    else
                    {
                        
                        player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
                        if(DataManager.Instance.isTutorialOn)
						{
							GameManager.Instance.EndGame();	
						}
						else
						{
                            MenuManager.Instance.AfterDeathMenuShowLogic();
						}
					}
					EnemiesHandlerScript.Instance.Reset();	
				break;
				
                case Obstacle.ObstacleAvoidanceActions.Slide:
                    if(player.currentState.Name != "Sliding")
                    {
                         player.DieForNotSliding();                        
                    }
					
					else if(PowerUpsManager.Instance.IsRessurectionActivated)
					{
						RepositionPlayerForRessurection();
					}
                    else
                    {
                        
                        player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
                        if(DataManager.Instance.isTutorialOn)
						{
							GameManager.Instance.EndGame();	
						}
						else
						{
                            MenuManager.Instance.AfterDeathMenuShowLogic();
						}
					}
					EnemiesHandlerScript.Instance.Reset();	
				break;
				
				default:
						
						if(PowerUpsManager.Instance.IsRessurectionActivated)
						{
							RepositionPlayerForRessurection();
						}
						else
						{
							player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
							if(DataManager.Instance.isTutorialOn)
							{
								GameManager.Instance.EndGame();	
							}
							else
							{
                                MenuManager.Instance.AfterDeathMenuShowLogic();
							}
						}
						
				break;
            }
			
			PluginsManager.Flurry_LogEvent("Death_Manner:Obstacle");
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:Obstacle");
        }
        else if(((GameObject)deathObject).GetComponent<DeathTrigger>() != null)
        {
            // Death triggers play a fall using the trigger's deadDrop value.
            player.Fall(((GameObject)deathObject).GetComponent<DeathTrigger>().deadDrop);
			EnemiesHandlerScript.Instance.Reset();	
        }
		else
        if(((GameObject)deathObject).GetComponent<TripHandlerScript>() != null)	//tip while hitting with the guy with the staff
        {
            // Enemy hits trip the player to death and show death dust.
            GameManager.Instance.Player.TripToDie();  
			MenuManager.Instance.hudRef.ShowDust(DustCategories.OnDeath);
			
			PluginsManager.Flurry_LogEvent("Death_Manner:TripDeath");		
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TripDeath");
        }
        else
        {            
            // Any other object resurrects the player if resurrection is active, else trips them to
            // death.
            if(PowerUpsManager.Instance.IsRessurectionActivated)
            RepositionPlayerForRessurection();
            else
            GameManager.Instance.Player.TripToDie();	//tripping in air from running on wall death possiblity
			
			EnemiesHandlerScript.Instance.Reset();	
        }
    }
	
	/// <summary>
	/// Grants a resurrection power-up with value 30 and reruns Die on the stored killer without
	/// smoke; if Die takes its resurrection branch, the respawn comes after 0.1 s.
	/// </summary>
	public void RessurectAfterDeath()
	{
		PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection,30);
		Die(deathObject,false);
	}
	
	/// <summary>
	/// Respawns by cause of death: slows the player by 7 with a floor of 15 (30 becomes 23, 18
	/// becomes 15), then picks a point on the relevant segment and calls player.Ressurect.
	/// </summary>
	internal void RepositionPlayerForRessurection()
	{
		//decrease player speed
		EnemiesHandlerScript.Instance.Reset();	
		
		Speed-=7;
		if(Speed<15)
			Speed=15;
		
		//set player position according to the segment before 1-5 m also set the camera forward to char forward and position to char position
		if(deathObject!=null && deathObject.GetComponent<Obstacle>()!=null)
		{
			// The obstacle's parent must hold a Segment. The spawn is the center-line point level
			// with the player, 4 further along the direction to the segment's first next point;
			// within 3 of the pivot it uses 1 above the pivot, facing the next point from there.
			Debug.Log("Death By Obstacles");
			//we can ressurect on this segment only
			Segment segment=deathObject.transform.parent.GetComponent<Segment>();
			
			//get nearest point on segment
			Vector3 spawnPos=GetNearestPointOnSegment(segment,false);
			
			//forward the player to face the next segment direction
			transform.forward=(segment.NextSegmentPoints[0].position-segment.transform.position).normalized;
			
			//move it forward 4-5m
			spawnPos+=transform.forward*4f;
			//and make sure it's not on a pivoit
			
			if(segment.Pivot!=null && Vector3.Distance(segment.Pivot.position,spawnPos)<3)
			{
				spawnPos=segment.Pivot.position+Vector3.up*1;
				transform.forward=(segment.NextSegmentPoints[0].position-segment.Pivot.position).normalized;
			}
			
			player.Ressurect(spawnPos);
			
		}
		else
		if(deathObject!=null && deathObject.GetComponent<DeathTrigger>()!=null)
		{
			Debug.Log("Death By Death Triggers");
			DeathTrigger deathTrigger=deathObject.GetComponent<DeathTrigger>();
			
			Playr.DeathType deathType=deathTrigger.deathType;
		
			Segment parentSegment=deathTrigger.transform.parent.GetComponent<Segment>();
		
			switch(deathType)
			{
				case Playr.DeathType.FallDeath:
						
						// Fall and gap deaths spawn 1 above the center-line point, which already
						// sits 2 above the segment origin; near the pivot they switch to it and
						// put the camera 5 behind.
						Debug.Log("Death Type FallDeath");
							//so either we can ressurect him on the same segment but backwards or we move him to the start pos of the next
						
						Vector3 pos=GetNearestPointOnSegment(parentSegment)+Vector3.up*1;
						
						if(parentSegment.Pivot!=null && Vector3.Distance(parentSegment.Pivot.position,pos)<3)
						{
							pos=parentSegment.Pivot.position+Vector3.up*1;
							transform.forward=(parentSegment.NextSegmentPoints[0].position-parentSegment.Pivot.position).normalized;
						
						cameraTarget.position= Camera.mainCamera.transform.position=pos-transform.forward*5;
						}
						player.Ressurect(pos);
				break;
				case Playr.DeathType.FallInGap:
							Debug.Log("Death Type FallInGap");
							//so either we can ressurect him on the same segment but backwards or we move him to the start pos of the next
						
						Vector3 spawnPosInGap=GetNearestPointOnSegment(parentSegment)+Vector3.up*1;
						
						if(parentSegment.Pivot!=null && Vector3.Distance(parentSegment.Pivot.position,spawnPosInGap)<3)
						{
							spawnPosInGap=parentSegment.Pivot.position+Vector3.up*1;
							transform.forward=(parentSegment.NextSegmentPoints[0].position-parentSegment.Pivot.position).normalized;
							
						cameraTarget.position= Camera.mainCamera.transform.position=spawnPosInGap-transform.forward*5;
						}
				
						player.Ressurect(spawnPosInGap);
				
				break;
				case Playr.DeathType.HitObstacleDeath:
						Debug.Log("Death Type HitObstacleDeath");
						//we can ressurect on this segment only
						//get nearest point on segment
						Vector3 spawnPos=GetNearestPointOnSegment(parentSegment,true)+Vector3.up*1;;
		
						if(parentSegment.Pivot!=null && Vector3.Distance(parentSegment.Pivot.position,spawnPos)<3)
						{
							spawnPos=parentSegment.Pivot.position+Vector3.up*1;
							transform.forward=(parentSegment.NextSegmentPoints[0].position-parentSegment.Pivot.position).normalized;
							
							cameraTarget.position= Camera.mainCamera.transform.position=spawnPos-transform.forward*5;
						}
						Debug.Log("SpawnPos:"+spawnPos);
						Debug.Break();
						player.Ressurect(spawnPos);
						
				break;
				case Playr.DeathType.FallAtTurn:
							// Restarts the corner: 1 above the pivot, facing the first exit,
							// keeping speed magnitude, with the platform center moved to the pivot
							// collider's center. With more than one exit, the path matching the
							// segment type is chosen, 1 for RightTurn and 0 otherwise.
							Debug.Log("Death Type FallAtTurn");
						//need to unpause every thing and redo a turn
						
            			float velMag=controller.velocity.magnitude; //store the puller velocity magnitude
						
            			moveDirection = Vector3.zero; //stop all movement
            			
						allowTurnInput = false;
            			turningVector = Vector3.zero;
            			turningDirection = Segment.TurnDirections.None;
							
						//set player position on the middle of the segment and forward it
						Vector3 spawnPosAtTurn=parentSegment.Pivot.position+Vector3.up*1;
						Bounds pivotBounds=parentSegment.Pivot.collider.bounds;
						UpdateSegmentInfo(pivotBounds.center); //update platform center
			
		
					 	transform.forward=(parentSegment.NextSegmentPoints[0].forward);
			
						moveDirection=transform.forward*velMag;
							
						//move the camera back to the center
						Vector3 camPosAtTurn= Camera.mainCamera.transform.position=spawnPosAtTurn-transform.forward*5;
						cameraTarget.position= camPosAtTurn;
								
						//this is done in the game for when the turning segment is the second,a process to get the player to a turning segment mathiching with currentdecision
						if(parentSegment.NextSegmentPoints.Count>1)
						{
							if(parentSegment.segmentType==Segment.SegmentTypes.RightTurn)
							{
								SegmentsGenerator.Instance.ChoosePath(1);
							}
							else
							{
								SegmentsGenerator.Instance.ChoosePath(0);
							}							
						 }
						 
						player.Ressurect(spawnPosAtTurn);
						
				break;
			}
			
		}
		else
		if(deathObject!=null && deathObject.GetComponent<TripHandlerScript>()!=null)
		{
			// Enemy deaths respawn at the current center-line point.
			Debug.Log("Death by Enemies");
			player.Ressurect(PlayerCenterPos);
		}
		else
		{
			Debug.LogError("Unknown Death Scenario!");
		}
		
		
	}
	
	/// <summary>
	/// Projects the player onto the segment's center line: running mostly along x keeps x and takes
	/// the segment's z, otherwise keeps z and takes its x; height is the segment's y + 2.
	/// avoidObstacle moves 4 further along travel, so x 10 facing +x becomes 14.
	/// </summary>
	Vector3 GetNearestPointOnSegment(Segment segment,bool avoidObstacle=false)
	{
		Vector3 spawnPos=transform.position;
		
		if(Mathf.Abs(transform.forward.x)>0.5f)
		{
			spawnPos=new Vector3(spawnPos.x,segment.transform.position.y+2,segment.transform.position.z);	
			
			if(avoidObstacle)
			{
			spawnPos+=new Vector3(transform.forward.x>0?4:-4,0,0);
			}
		}
		else
		{
			spawnPos=new Vector3(segment.transform.position.x,segment.transform.position.y+2,spawnPos.z);
			
			if(avoidObstacle)
			{
			spawnPos+=new Vector3(0,0,transform.forward.z>0?4:-4);	
			}
		}
		
		return spawnPos;
	}
	
	internal bool IsGrounded()
	{
		return controller.isGrounded;
	}
		
	/// <summary>
	/// Saves the pre-turbo target once and sets Speed and wantedSpeed straight to speedBoost, with
	/// no easing; the loop sound is stopped before being started again.
	/// </summary>
	internal void ActivateTurboSpeed(int speedBoost)
	{
		if(speedAtTurbo==0)
		speedAtTurbo=wantedSpeed;
        PowerUpEffectManager.instance.ActivatePowerUp(PowerUpTypes.TurboRun);
		
        player.RunAnimationSpeed = 2.2f;
		
        wantedSpeed = Speed = speedBoost;
		
		SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.FireSpeedLoop);
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.FireSpeedLoop,true);
	}
	
	
	/// <summary>
	/// Restores the saved target and drops current speed to 10 below it, but not under startSpeed:
	/// saved 35 with start 20 gives 25, saved 25 gives 20. Speed then eases back toward the
	/// restored target.
	/// </summary>
	internal void DeactivateTurboSpeed(int speedBoost)
	{
		wantedSpeed=speedAtTurbo;
		Speed=((speedAtTurbo-10 <startSpeed)?startSpeed:speedAtTurbo-10);
		speedAtTurbo=0;
		player.RunAnimationSpeed = 1f;
	}
	
	/// <summary>
	/// Halves the target near the end of turbo, e.g. boost 60 gives 30, and Speed eases down to it;
	/// the warning broadcast is skipped while invisibility is active.
	/// </summary>
	void TurboSpeedWarningSpeed(int speedBoost)
	{
		//decrease speed slightly
		wantedSpeed=speedBoost*0.5f;	
        
		if(!PowerUpsManager.Instance.IsInvisibilityActivated)
		SegmentsGenerator.Instance.BroadcastMessage("TurboRunWarning",SendMessageOptions.DontRequireReceiver);
		
		player.SetNormalSpeedTurboRun();
		
		
        PowerUpEffectManager.instance.TogglePowerUp(PowerUpTypes.TurboRun);
	}
	
	internal void InvisibilityWarning()
	{	
		// The warning broadcast is skipped while a boost is active.
		if(!PowerUpsManager.Instance.IsBoostActivated)
		SegmentsGenerator.Instance.BroadcastMessage("TurboRunWarning",SendMessageOptions.DontRequireReceiver);
		
        PowerUpEffectManager.instance.TogglePowerUp(PowerUpTypes.Invisibility);
	}
	
	public void SetJumpHeight(float height)
	{
		// The new height feeds CalculateJumpVerticalSpeed on the next jump.
		this.jumpHeight = height;
		this.player.AdjustJumpAnimationSpeed(height);
	}
	internal void ReduceJumpSpeed(bool reduce)
	{
		doReduceJumpSpeed=reduce;	
	}
	
	internal void DisableTrippingInput()
	{
		allowTrippingInput=false;
	}
	internal void EnableTrippingInput()
	{
		allowTrippingInput=true;
	}
	
	internal void DisableGravity ()
	{
		// Zero gravity stops the fall each step and makes the next jump's launch speed 0.
		gravity = 0;
	}
	
	internal void EnableGravity ()
	{
		// Restores GravitySetting, not whatever gravity held before it was disabled.
		gravity = this.GravitySetting;
	}	
	
	internal void EnableRunOnWallInput(RunOnWallTrigger.WallSide wallSide, Vector3 runStartPos, Vector3 runEndPos )
	{
		// Stores the wall side and run endpoints, then opens wall-run swipes.
		this.wallSide=wallSide;
		this.wallEndPos=runEndPos;
		this.wallStartPos=runStartPos;
		allowRunOnWallInput=true;
	}	
	
	internal void DisableRunOnWallInput()
	{
		allowRunOnWallInput=false;
	}	
	
	internal void SetCameraAccordingToJump()
	{
 	}	

	internal void ApplyPlayerSettings(DifficultyLevel.PlayerSettings settings)
	{
		// Applies a difficulty's max speed only when it is 40 or less and the current MaxSpeed is
		// at least 15; lowering also pulls wantedSpeed down, while raising leaves wantedSpeed to
		// climb by acceleration.
		if(settings != null && (settings.MaxSpeed <=40 && MaxSpeed>=15))
		{
			if (settings.MaxSpeed < MaxSpeed)
			{
				wantedSpeed = MaxSpeed = settings.MaxSpeed; 
			}
			 else
			{   
				MaxSpeed = settings.MaxSpeed;
			}	
		}
	}
	
	/// <summary>
	/// Set by a wall-run swipe in mid-air; consumed on the next grounded step and cleared by Init
	/// and Die.
	/// </summary>
	bool runOnWallQueued;
}
