/*
 * Drives the player character through a state machine inherited from StateImplementor.
 * SetupStateHandlers binds begin, update and ended callbacks to each public State, and outside
 * systems switch states through the internal entry points (Jump, Slide, Trip, Fall,
 * StartRunOnWall, the Die* calls). Begin handlers set animation clips, collider size, sounds and
 * speed. Update handlers move the character by hand or wait for a clip to finish, then call
 * UpdateState. Ended handlers undo that setup and return a bool to the base class. Speed saved in
 * prevWantedSpeed, the buffered queuedInput, and the current clip name are shared across states,
 * so the order of entering and leaving states matters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Player state machine: running, sliding, jumping, wall running, tripping, falling and dying.
/// </summary>
public class Playr : StateImplementor {
	
	/// <summary>
	/// Peak extra height above the wall-run start Y. RunningOnWall_Update reaches it halfway along
	/// the wall.
	/// </summary>
	public float runOnWallHeight = 4;
	

	/// <summary>
	/// Input buffered while airborne or on a wall. EndingRunOnWall_Update, Running_Update (right
	/// after a wall run) and Jumping_Update (on landing) each read it and reset it to None when
	/// they act on it.
	/// </summary>
	public enum QueuedInputType { None, Jump, Slide, }
    public enum DeathType { FallAtTurn, FallInGap, FallDeath, HitObstacleDeath}
	
	public GameObject shurikenPrefab;
	public Transform shurikenSpawningTransform;
	
	/// <summary>
	/// Written by Throw before entering Throwing, and read by ThrowShuriken when its delayed call
	/// fires.
	/// </summary>
	private Vector3 shurikenTarget;
	
	private GameObject ShadowObject;
	
	/// <summary>
	/// Guards Falling_Update so the death or resurrection branch runs once per fall. Falling_Begin
	/// clears it.
	/// </summary>
	bool fallEnded;
	
	bool isInvisible;
	
	/// <summary>
	/// Set by Fall. When true, Falling zeroes the forward speed and Falling_End restores it.
	/// </summary>
	bool deadDrop;
	
	/// <summary>
	/// Filled by StartRunOnWall and EndRunOnWall just before the state switch. The wall-run updates
	/// interpolate toward these points.
	/// </summary>
	Vector3 runOnWallStartPosition;
	Vector3 runOnWallEndPosition;
	
	/// <summary>
	/// Holds wantedSpeed while a death state or a dead drop has zeroed it. The matching Ended
	/// handler puts it back only when leaving to Running or Idle.
	/// </summary>
	float prevWantedSpeed;
	
	
	/// <summary>
	/// Footstep interval at run animation speed 1. Running_Update divides it by RunAnimationSpeed,
	/// so at 1.2 a step sounds about every 0.26/1.2 ≈ 0.217 s.
	/// </summary>
	float footStepDelay = 0.26f;
	float lastFootStepTime;
	float tripStartTime;
	
	/// <summary>
	/// Alternates between 0.37 and 0.29 after each limp step to give an uneven gait. Running_Update
	/// sets it to 0.027 when the limp starts, so the first step sounds almost at once.
	/// </summary>
	float limpFootStepDelay = 0.37f;
	bool isNextStepFaster = true;
	float lastLimpFootStepTime;

/// <summary>
/// Change these through the CurrentFootStepsSoundID / CurrentSlideSoundID properties, so the old
/// sound is stopped before the id changes.
/// </summary>
SoundsManager.LevelSoundsEnum currentFootStepsSoundID = SoundsManager.LevelSoundsEnum.WallFootSteps;
SoundsManager.LevelSoundsEnum currentSlideSoundID = SoundsManager.LevelSoundsEnum.WallSlide;	

	
	//The spawn point of the player
	public Vector3 spawnPoint;
	
	/// <summary>
	/// Set by Trip while jumping. Jumping_Update turns the landing into Tripping instead of
	/// Running, and Tripping_Begin clears it.
	/// </summary>
	bool tripAfterJump=false;
	
	/// <summary>
	/// Overwritten in Init from the "Slide" clip length. Sliding_Update uses it as the total slide
	/// duration.
	/// </summary>
	float SlidingStateTime=0.5f;
	/// <summary>
	/// Seconds after Falling begins before the fall resolves into resurrection or game over.
	/// </summary>
	float fallStateTime=0.5f;
	float fallingTime=0;
	
	/// <summary>
	/// Each of these states gets its callbacks in SetupStateHandlers. Identity comparison against
	/// these fields is how the handlers test currentState and prevState.
	/// </summary>
	public State Running = new State("Running");
	public State Sliding = new State("Sliding");
	public State Jumping = new State("Jumping");
	public State Landing = new State("Landing");
	public State Tripping = new State("Tripping");
	public State Falling = new State("Falling");
	public State Die = new State("Die");
	public State Invisibility = new State("Invisibility");
	public State Throwing = new State("Throwing");
    public State StartingRunOnWall = new State("StartingRunOnWall");
    public State RunningOnWall = new State("RunningOnWall");
    public State EndingRunOnWall = new State("EndingRunOnWall");
    public State TrippingToDeath = new State("TrippingToDeath");
    public State NoSlideToDeath = new State("NoSlideToDeath");
    public State NoJumpToDeath = new State("NoJumpToDeath");
    public State BadJumpToDeath = new State("BadJumpToDeath");
	public State Idle = new State("Idle");
	
	public Dictionary<PowerUpTypes,GameObject> powerUpsAcquired=new Dictionary<PowerUpTypes,GameObject>();
	
	CharacterController characterController;
	
	//Array of Transform for storing the faceless and the vanity characters in different transforms 
	public Transform[] Characters;

	public float camHeightAtSliding=0.5f;
	float camHeightAtNormal;

	/// <summary>
	/// Written from outside this class (jump or slide pressed at a point where it cannot act yet)
	/// and consumed here.
	/// </summary>
	public QueuedInputType  queuedInput=QueuedInputType.None;
	
	public bool jumpQueued;
	
	bool canRessurect;
	
	string currentAnimationClipName;
	
	Quaternion endQuaternion=Quaternion.identity;
	
	float  gravityValue;
	
	Animation mAnimation;
	
	/// <summary>
	/// Measured with GameManager.TimerTimeInSeconds rather than Time.time, so slide duration
	/// follows that game timer.
	/// </summary>
	float lastSlideTime;
	
	bool doBlinking=false;
	
	
	PlayerController playerController;

	Renderer[] playerRenderers;
	
	float slidingStartDistance;
	
	AudioClip DyingSound;
	AudioClip GetHitSound;
	
	
	/// <summary>
	/// Cooldown flag for tap throws. DisableShurikanThrowForSometime clears it, and
	/// ActiveShurikanThrow sets it again 0.25 s later.
	/// </summary>
	bool canThrowShurikenAnywhere=true;
	
	bool isTrickJump;
	
	Vector3 obstaclePosition;
	
	/// <summary>
	/// Set by Jump. Jumping_Begin reads it to allow queuing another jump, then clears it.
	/// </summary>
	bool doubeJump;
	
	/// <summary>
	/// Speed of the current clip saved by Pause, so Unpause can restore it after the clip was
	/// frozen at speed 0.
	/// </summary>
	float currAnimationSpeed = 1f;
	
	
	[HideInInspector]
	public AnimationClip		JumpAnimation;
	
	Light light;
	Vector3 wallRunPhaseStartPosition;
	public float distanceTravelled;
	
	float startRunOnWallTime;
	
	
	Material currentPlayerMaterial;
	

	
	PlayerCharacter currentCharacter;
	
	
	/// <summary>
	/// The getter reads GameManager's PlayerController while the setter writes the cached
	/// playerController. Before Init caches it, a set does nothing.
	/// </summary>
	public float PlayerControllerSpeed
	{
		get
		{return GameManager.Instance.PlayerController.Speed;}
		set
		{
			if(playerController!=null)
			{
				// The value is clamped to [0, MaxSpeed]. With MaxSpeed 20, a set of 25 stores 20
				// and a set of -3 stores 0.
				if(value > playerController.MaxSpeed)
				{
					value = playerController.MaxSpeed;
				}
				else if(value<0)
				{
					value = 0;
				}
				playerController.Speed = value;
			}
		}
	}
	

	public AnimationClip defaultJumpAnim;
	
	
	public float SingleTapTime;

	

	public SoundsManager.LevelSoundsEnum CurrentSlideSoundID 
	{
		get
		{
			return currentSlideSoundID;
		}
		// Only stops the old slide sound. The new one starts the next time a caller plays
		// CurrentSlideSoundID, as Sliding_Begin does.
		set
		{
			if( currentSlideSoundID!=value)
			{
				SoundsManager.Instance.StopSound(currentSlideSoundID);
				currentSlideSoundID = value;
				
			}
		}
	}	

	public SoundsManager.LevelSoundsEnum CurrentFootStepsSoundID 
	{
		get
		{
			return currentFootStepsSoundID;
		}
		// Same pattern as the slide sound: the old footstep sound is stopped and the new id is
		// only recorded.
		set
		{
			if( currentFootStepsSoundID!=value)
			{
				SoundsManager.Instance.StopSound(currentFootStepsSoundID);
				currentFootStepsSoundID = value;
				
			}
		}
	}
	
	public bool CanRessurect
	{
		get
		{return canRessurect;}
	}
	
	public bool IsBlinking
	{
		get
		{return doBlinking;}
	}
	
	public Material PlayerMaterial
	{
		get
		{return currentCharacter.PlayerMaterial;}
	}
	
	public GameObject PlayerBoostFireGO
	{
		get
		{return currentCharacter.boostFireObj;}
	}
	
	public ParticleAtrractor MagnetParticlesScript
	{
		// Returns null until Init has set currentCharacter.
		get
		{
			if(currentCharacter != null)
			{
				return currentCharacter.magnetParticleScript;
			}
			return null;
		}
	}
	
	public float RunAnimationSpeed {
        // Falls back to 1 when there is no Animation or no "run" clip, so footstep-delay division
        // stays finite.
        get {
            if (mAnimation != null && mAnimation["run"] != null)
            {
                return mAnimation["run"].speed;
            }
            return 1;
        }
        set { 
            // Values above 4 are ignored, leaving the previous speed.
            if(mAnimation != null && mAnimation["run"] != null && value <= 4)
            {
                mAnimation["run"].speed = value;
            }
        }
    }
	
	
	
	
	/// <summary>
	/// Base setup runs first, then Init registers the player and enters Running.
	/// </summary>
	protected override void Start() {
		base.Start();
		Init();
	}
	
	/// <summary>
	/// Registers the player in the game manager, sets up the selected character and enters the Running state
	/// </summary>
	public void Init(){
		
		UnityEngine.Debug.Log("In player init");
		GameManager.Instance.PlayerGO = gameObject;
		UnityEngine.Debug.Log("In player init");
		GameManager.Instance.Player = this;
		UnityEngine.Debug.Log("In player init");
		LoadingManager.instance.GetXml();
		UnityEngine.Debug.Log("In player init");
		// Removing before adding keeps a single subscription if Init runs more than once.
		FingerGestures.OnTap -= ThrowShurikenByTapAnywhere ;
		FingerGestures.OnTap += ThrowShurikenByTapAnywhere ;
		UnityEngine.Debug.Log("In player init");
		
		ShadowObject=Shadow.Instance.gameObject;
		UnityEngine.Debug.Log("In player init");
		characterController=GetComponent<CharacterController>();
		UnityEngine.Debug.Log("In player init");
		// Indexed by GameManager's selected index. SelectCharacter below deactivates every entry
		// and activates this one again.
		Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(true);
		
		// SET CURRENT CHARACTER SCRIPT OBJECT
		UnityEngine.Debug.Log("In player init");
		// currentCharacter backs PlayerMaterial, PlayerBoostFireGO and MagnetParticlesScript.
		currentCharacter=Characters[GameManager.Instance.SelectedPlayerIndex].GetComponent<PlayerCharacter>();
		
		UnityEngine.Debug.Log("In player init");
		currentCharacter.magnetParticleScript.p.gameObject.SetActiveRecursively(false);
		
		UnityEngine.Debug.Log("In player init");
		currentState=prevState=Running;
		UnityEngine.Debug.Log("In player init");
		
		UnityEngine.Debug.Log("In player init");
		fallingTime=0.0f;
		
		UnityEngine.Debug.Log("In player init");
		// Power-up state is cleared before the character and its animation are set up.
		PowerUpsManager.Instance.ClearAll();
		
		UnityEngine.Debug.Log("In player init");
		// SelectCharacter also fills mAnimation, which the slide timing and RunAnimationSpeed
		// below read.
		SelectCharacter();
		
		UnityEngine.Debug.Log("In player init");
		// Must be cached before UpdateState(Running), because Running_Begin calls into
		// playerController.
		playerController=GetComponent<PlayerController>();
		
		UnityEngine.Debug.Log("In player init");
		gravityValue=playerController.gravity;
		
		UnityEngine.Debug.Log("In player init");
		// Renderers and light are gathered after the selected character is active, so they come
		// from the active hierarchy.
		playerRenderers=GetComponentsInChildren<Renderer>();
		
		UnityEngine.Debug.Log("In player init");
		light=GetComponentInChildren<Light>();
		
		UnityEngine.Debug.Log("In player init");
		JumpAnimation=defaultJumpAnim;
		UnityEngine.Debug.Log("In player init");
		UpdateState(Running);
		UnityEngine.Debug.Log("In player init");
		
		if(mAnimation!=null && mAnimation["Slide"]!=null)
		{
			// Slide lasts a bit over half the clip. For a 1.5 s clip: (1.5 - 0.1) * 0.52 = 0.728
			// s.
			SlidingStateTime=(mAnimation["Slide"].length-0.1f) * 0.52f;
		}
		else
		{
			SlidingStateTime=0.693316f;
		}
		UnityEngine.Debug.Log("In player init");
        // Applied after Running has begun. It affects the run clip's speed and the footstep
        // interval.
        RunAnimationSpeed = 1.2f;
		UnityEngine.Debug.Log("In player init");
		jumpQueued = false;
		UnityEngine.Debug.Log("Out player init");
	}

	private void OnTap( Vector2 fingerPos, int tapCount )
	{
	}
	
    protected override void Update() {
		// The state machine only ticks when a game state exists, it is not the "ShowingMenu"
		// state, and the game is not paused. Otherwise every state freezes.
		if(GameManager.Instance.currentState != null && GameManager.Instance.currentState.Name != "ShowingMenu")
		{if(!GameManager.Instance.IsPaused()){
			base.Update();}
		}
	}
	
	/// <summary>
	/// Binds Begin/Update/Ended for every state. A state whose callbacks are not bound here has no
	/// behaviour.
	/// </summary>
	protected override void SetupStateHandlers () {
		base.SetupStateHandlers();
		
		Running.OnStateBegin = Running_Begin;
		Running.Update = Running_Update;
		Running.OnStateEnded = Running_End;
		
		Sliding.OnStateBegin = Sliding_Begin;
		Sliding.Update = Sliding_Update;
		Sliding.OnStateEnded = Sliding_End;
		
		Jumping.OnStateBegin = Jumping_Begin;
		Jumping.Update = Jumping_Update;
		Jumping.OnStateEnded = Jumping_End;
		
		Die.OnStateBegin = Die_Begin;
		Die.Update = Die_Update;
		Die.OnStateEnded = Die_End;
		
		Invisibility.OnStateBegin = Invisibility_Begin;
        Invisibility.Update = Invisibility_Update;
		Invisibility.OnStateEnded = Invisibility_End;

		Tripping.OnStateBegin = Tripping_Begin;
		Tripping.Update = Tripping_Update;
		Tripping.OnStateEnded = Tripping_End;
		
		Falling.OnStateBegin=Falling_Begin;
		Falling.Update=Falling_Update;
		Falling.OnStateEnded=Falling_End;
		
		Throwing.OnStateBegin=Throwing_Begin;
		Throwing.Update=Throwing_Update;
		Throwing.OnStateEnded=Throwing_Ended;
		
        StartingRunOnWall.OnStateBegin = StartingRunOnWall_Begin;
        StartingRunOnWall.Update = StartingRunOnWall_Update;
        StartingRunOnWall.OnStateEnded = StartingRunOnWall_Ended;
		
        RunningOnWall.OnStateBegin = RunningOnWall_Begin;
        RunningOnWall.Update = RunningOnWall_Update;
        RunningOnWall.OnStateEnded = RunningOnWall_Ended;

        EndingRunOnWall.OnStateBegin = EndingRunOnWall_Begin;
        EndingRunOnWall.Update = EndingRunOnWall_Update;
        EndingRunOnWall.OnStateEnded = EndingRunOnWall_Ended;

        TrippingToDeath.OnStateBegin = TrippingToDeath_Begin;
        TrippingToDeath.Update = TrippingToDeath_Update;
        TrippingToDeath.OnStateEnded = TrippingToDeath_Ended;

        NoSlideToDeath.OnStateBegin = NoSlideToDeath_Begin;
        NoSlideToDeath.Update = NoSlideToDeath_Update;
        NoSlideToDeath.OnStateEnded = NoSlideToDeath_Ended;

        NoJumpToDeath.OnStateBegin = NoJumpToDeath_Begin;
        NoJumpToDeath.Update = NoJumpToDeath_Update;
        NoJumpToDeath.OnStateEnded = NoJumpToDeath_Ended;

        BadJumpToDeath.OnStateBegin = BadJumpToDeath_Begin;
        BadJumpToDeath.Update = BadJumpToDeath_Update;
        BadJumpToDeath.OnStateEnded = BadJumpToDeath_Ended;

		Idle.OnStateBegin = Idle_Begin;
		Idle.OnStateEnded = Idle_Ended;
		Idle.Update = Idle_Update;
	}

	void Idle_Begin()
	{
	}

	void Idle_Update()
	{
	}

	bool Idle_Ended(State newState)
	{
		// Idle does nothing, and leaving it is allowed to any state.
		return true;
	}

	public bool IsInvisible
	{
		get
		{
			return isInvisible;
		}
	}


	/// <summary>
	/// Obstacle deaths share one pattern: play a death clip, save and zero speed, stop movement,
	/// and nudge the body back from the obstacle.
	/// </summary>
	void BadJumpToDeath_Begin()
	{
		currentAnimationClipName = "jump_death_fall_over";
		mAnimation[currentAnimationClipName].speed = 0.7f;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
		prevWantedSpeed = playerController.wantedSpeed;
		playerController.wantedSpeed = playerController.Speed = 0;
		playerController.ResetMoveDirection();
		// Steps back 1.5 units along the facing, away from the obstacle.
		transform.position -= transform.forward * 1.5f;
	}

	void BadJumpToDeath_Update()
    {
        // Waits for the death clip to end. Then either resurrection repositions the player, or the
        // character is hidden and the tutorial ends or the after-death menu is shown.
        if (!mAnimation.IsPlaying("jump_death_fall_over"))
        {
			if( !PowerUpsManager.Instance.IsRessurectionActivated)
			{
				Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
				if(DataManager.Instance.isTutorialOn)
				{
					GameManager.Instance.EndGame();
				}
				else {
					MenuManager.Instance.AfterDeathMenuShowLogic();
				}
				// Idle parks the machine with no-op handlers once the run is over.
				UpdateState(Idle);
			}
			else
			{
					playerController.RepositionPlayerForRessurection();
			}
        }
    }

	bool BadJumpToDeath_Ended(State newState)
	{
		// Only Running (after resurrection) or Idle restore the saved speed and return true. Any
		// other target gets false.
		if(newState == Running || newState == Idle)
		{
			playerController.Speed = playerController.wantedSpeed = prevWantedSpeed;
			return true;
		}
		return false;
	}

	void NoSlideToDeath_Begin()
	{
		currentAnimationClipName = "no_sliding_obstacle_death";
		mAnimation[currentAnimationClipName].speed = 1;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
		prevWantedSpeed = playerController.wantedSpeed;
		playerController.wantedSpeed = playerController.Speed = 0;
		playerController.ResetMoveDirection();
		transform.position -= transform.forward * 0.5f;
		// The camera target is pulled 3 units back so the death stays in view.
		playerController.cameraTarget.position -= transform.forward * 3;
	}

	void NoSlideToDeath_Update()
    {
        if (!mAnimation.IsPlaying("no_sliding_obstacle_death"))
        { 
			if( !PowerUpsManager.Instance.IsRessurectionActivated)
			{
				Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
				if(DataManager.Instance.isTutorialOn)
				{
					GameManager.Instance.EndGame();
				}
				else {
					MenuManager.Instance.AfterDeathMenuShowLogic();
				}
				UpdateState(Idle);
			}
			else
			{
					playerController.RepositionPlayerForRessurection();
			}
        }
    }

	bool NoSlideToDeath_Ended(State newState)
	{
		if(newState == Running || newState == Idle)
		{
			playerController.Speed = playerController.wantedSpeed = prevWantedSpeed;
			return true;
		}
		return false;
	}

	void NoJumpToDeath_Begin()
	{
		currentAnimationClipName = "no_jump_obstacle_death";
		mAnimation[currentAnimationClipName].speed = 1;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
		prevWantedSpeed = playerController.wantedSpeed;
		playerController.wantedSpeed = playerController.Speed = 0;
		// Unlike the other obstacle deaths, this one keeps the move direction and only moves the
		// body back 1 unit.
		transform.position -= transform.forward * 1.0f;
		playerController.cameraTarget.position -= transform.forward * 3.0f;
	}

	void NoJumpToDeath_Update()
    {
        if (!mAnimation.IsPlaying("no_jump_obstacle_death"))
        {
            if(PowerUpsManager.Instance.IsRessurectionActivated)
			{
		 		playerController.RepositionPlayerForRessurection();
			}
			else
			{
                Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
				UpdateState(Idle);
				if(DataManager.Instance.isTutorialOn)
				{
					GameManager.Instance.EndGame();
				}
				else if(DataManager.Instance.isTutorialOn)
				{
					GameManager.Instance.EndGame();
				}
				else {
					MenuManager.Instance.AfterDeathMenuShowLogic();
				}
			}
		}
    }

	bool NoJumpToDeath_Ended(State newState)
	{
		if(newState == Running || newState == Idle)
		{
			playerController.Speed = playerController.wantedSpeed = prevWantedSpeed;
			return true;
		}
		return false;
	}

	void TrippingToDeath_Begin()
	{
		currentAnimationClipName = "limp_death";
		mAnimation[currentAnimationClipName].speed = 1;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
		prevWantedSpeed = playerController.wantedSpeed;
		playerController.wantedSpeed = playerController.Speed = 0;
		// TripDeath sound plays at once, while the menu or resurrection waits for the "limp_death"
		// clip to end.
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.TripDeath);
	}

	void TrippingToDeath_Update()
    {
        if (!mAnimation.IsPlaying("limp_death"))
        {
			if( !PowerUpsManager.Instance.IsRessurectionActivated)
			{
				Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
				if(DataManager.Instance.isTutorialOn)
				{
					GameManager.Instance.EndGame();
				}
				else {
					MenuManager.Instance.AfterDeathMenuShowLogic();
				}
				UpdateState(Idle);
			}
			else
			{
					playerController.RepositionPlayerForRessurection();
			}
        }
    }

	bool TrippingToDeath_Ended(State newState)
	{
		if(newState == Running || newState == Idle)
		{
			playerController.Speed = playerController.wantedSpeed = prevWantedSpeed;
			return true;
		}
		return false;
	}

	void StartingRunOnWall_Begin()
	{
		// Shadow and gravity are off for the whole wall run. EndingRunOnWall_Ended shows the
		// shadow again, and EndingRunOnWall_Update restores gravity.
		ShadowObject.SetActiveRecursively(false);
        GameManager.Instance.PlayerController.DisableGravity();
        GameManager.Instance.PlayerController.StopJumpInput();
        if (playerController.WallSide == RunOnWallTrigger.WallSide.LeftSide)
        {
            currentAnimationClipName = "left_wall_run_start";
        }
        else
        {
            currentAnimationClipName = "right_wall_run_start";
        }
		// Enemy animations mirror each wall-run phase. The Ended handlers reset them to default.
		EnemiesHandlerScript.Instance.UpdateEnemyAnimation(currentAnimationClipName);
		mAnimation[currentAnimationClipName].speed = 1;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
        wallRunPhaseStartPosition = transform.position;
        startRunOnWallTime = Time.time;
    }

	void StartingRunOnWall_Update()
    {
        if(mAnimation.IsPlaying(currentAnimationClipName))
        {
            // t is elapsed time over the clip's real duration (length / speed). For a 0.8 s clip
            // at speed 1, t is 0.5 after 0.4 s. Vector3.Lerp clamps t above 1 to the start point.
            float t = (Time.time - startRunOnWallTime) / (mAnimation[currentAnimationClipName].length / mAnimation[currentAnimationClipName].speed);
            transform.position = Vector3.Lerp(wallRunPhaseStartPosition, runOnWallStartPosition, t);
        }
        else
        {
			UpdateState(RunningOnWall);
        }
    }

	bool StartingRunOnWall_Ended(State newState)
	{
		// Blocks a direct return to Running mid wall run.
		if(newState == Running)
		{
			return false;
		}
		return true;
	}

	void RunningOnWall_Begin()
	{
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.PlayerJump, false);
		// Lets a jump pressed on the wall be queued for EndingRunOnWall_Update.
		playerController.AllowToQueueJump();
		
        if (playerController.WallSide == RunOnWallTrigger.WallSide.LeftSide)
        {
            currentAnimationClipName = "left_wall_run_loop";
			mAnimation[currentAnimationClipName].speed = 1.2f;
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
        }
        else
        {
            currentAnimationClipName = "right_wall_run_loop";
			mAnimation[currentAnimationClipName].speed = 1.2f;
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
        }
		
		EnemiesHandlerScript.Instance.UpdateEnemyAnimation(currentAnimationClipName);


        float distanceToDecend = 0;

        // Picks the dominant horizontal axis of travel. If |forward.x| > 0.5 the wall runs along
        // x, otherwise along z.
        if (Mathf.Abs(transform.forward.x) > 0.5f)
        {
            // Distance between x-only vectors is |dx|. Start x = 0 and end x = 20 give a half
            // distance of 10.
            distanceToDecend = Vector3.Distance(new Vector3(runOnWallStartPosition.x, 0f, 0f), new Vector3(runOnWallEndPosition.x, 0f, 0f)) / 2;
            halfWallRunDistance = distanceToDecend;
        }
        else
        {
            distanceToDecend = Vector3.Distance(new Vector3(runOnWallStartPosition.z, 0f, 0f), new Vector3(runOnWallEndPosition.z, 0f, 0f)) / 2;
            halfWallRunDistance = distanceToDecend;
        }

        wallRunPhaseStartPosition = transform.position;
        Debug.Log("RunningOnWall_Begin:TempPos:" + wallRunPhaseStartPosition);
    }
	
	public float halfWallRunDistance;
	
	void RunningOnWall_Update()
    {
        float height = 0;
        if (Mathf.Abs(transform.forward.x) > 0.5f)
        {
            // Height follows a sine arc over the remaining distance. With end x = 20 and half =
            // 10: at x = 0 the ratio is 2 and sin(π) = 0; at x = 10 the ratio is 1 and the height
            // is startY + 4; at x = 20 it is startY again.
            height = wallRunPhaseStartPosition.y + Mathf.Abs(runOnWallHeight * Mathf.Sin((Mathf.Abs(runOnWallEndPosition.x - transform.position.x) / (halfWallRunDistance)) * (Mathf.PI / 2)));
            transform.position = new Vector3(transform.position.x, height, transform.position.z);
        }
        else
        {
            height = wallRunPhaseStartPosition.y + Mathf.Abs(runOnWallHeight * Mathf.Sin((Mathf.Abs(runOnWallEndPosition.z - transform.position.z) / (halfWallRunDistance)) * (Mathf.PI / 2)));
            transform.position = new Vector3(transform.position.x, height, transform.position.z);
        }
		}

	/// <summary>
	/// As in StartingRunOnWall, Running is refused, while EndingRunOnWall and other states are
	/// allowed.
	/// </summary>
	bool RunningOnWall_Ended(State newState)
	{
		if(newState == Running)
		{
			return false;
		}
		return true;
	}

	void EndingRunOnWall_Begin()
	{

		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.WallRunningLanding, false);
        if (playerController.WallSide == RunOnWallTrigger.WallSide.LeftSide)
        {
            currentAnimationClipName = "left_wall_run_end";
			// Speed 0.5 doubles the clip's real duration, which sets the length of the lerp to the
			// end point.
			mAnimation[currentAnimationClipName].speed = 0.5f;
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Once);
            wallRunPhaseStartPosition = transform.position;
            startRunOnWallTime = Time.time;
        }
        else
        {
            currentAnimationClipName = "right_wall_run_end";
			mAnimation[currentAnimationClipName].speed = 0.5f;
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Once);
            wallRunPhaseStartPosition = transform.position;
            startRunOnWallTime = Time.time;
        }
		EnemiesHandlerScript.Instance.UpdateEnemyAnimation(currentAnimationClipName);
    }

	void EndingRunOnWall_Update()
    {
        // Keeps lerping until within 1 unit of the end. Because Lerp clamps t, once the clip time
        // has passed the position equals the end point and the else branch runs.
        if (Vector3.Distance(transform.position, runOnWallEndPosition) > 1f)
        {
            float t = (Time.time - startRunOnWallTime) / (mAnimation[currentAnimationClipName].length / mAnimation[currentAnimationClipName].speed);
            Debug.DrawLine(wallRunPhaseStartPosition, runOnWallStartPosition, Color.red);
            transform.position = Vector3.Lerp(wallRunPhaseStartPosition, runOnWallEndPosition, t);
        }
        else
        {
			// Restores gravity, jump and trip input taken away for the wall run, before acting on
			// any buffered input.
			playerController.EnableGravity();
			playerController.AllowJumpInput();
			playerController.EnableTrippingInput();
			if (queuedInput == QueuedInputType.Jump)
			{
				queuedInput = QueuedInputType.None;
				playerController.Jump();
				// playerController.Jump applies the movement, and Jump() switches this machine
				// into Jumping.
				Jump();
				playerController.AllowToQueueJumpInput();
			}
			else if (queuedInput == QueuedInputType.Slide)
			{
				queuedInput = QueuedInputType.None;
				UpdateState(Sliding);
			}
			else
			{
				UpdateState(Running);
		}
    }
	}

	bool EndingRunOnWall_Ended(State newState)
	{
		// timeScale goes back to 1 and the shadow reappears on any exit from the wall-run end.
		Time.timeScale = 1;
		ShadowObject.SetActiveRecursively(true);
		EnemiesHandlerScript.Instance.ResetAnimationToDefault();
		return true;
    }



	void Throwing_Begin()
	{
		
		currentAnimationClipName="throw";
		
		mAnimation[currentAnimationClipName].speed=1.05f;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
		// The projectile spawns 0.02 s after the throw clip starts, through ThrowShuriken.
		Invoke("ThrowShuriken", 0.02f);
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ThrowShuriken);
 
	}
	
	void Throwing_Update()
	{
		// Returns to Running once no clip is playing on the character.
		if(!mAnimation.isPlaying)
		{
			UpdateState(Running);
		}
	}
	
	void ThrowShuriken()
	{
		// Checked again because this runs from a delayed Invoke that may land during a pause.
		if(!GameManager.Instance.IsPaused()){
		
		if(shurikenPrefab != null && shurikenSpawningTransform != null)
		{
			GameObject shurikenObject = Instantiate(shurikenPrefab, shurikenSpawningTransform.position, Quaternion.identity) as GameObject;
			// Uses shurikenTarget stored by Throw.
			shurikenObject.GetComponent<Shuriken>().Throw(shurikenTarget);
				
				
		}
		}
	}
	
	bool Throwing_Ended(State newState)
	{
		return true;
	}
	void Falling_Begin()
	{
		// Ground dust and invisibility end as soon as the fall starts.
		MenuManager.Instance.hudRef.DisableDust();
		
		if(isInvisible)
			DeactivateInvisibility();
		
		if(deadDrop)
		{
			prevWantedSpeed = playerController.wantedSpeed;
			playerController.wantedSpeed = playerController.Speed = 0;
			playerController.ResetMoveDirection();
		}
		fallEnded=false;
		fallingTime=Time.time;
		currentAnimationClipName="fall_start";
		
		// "fall_start" plays once. Falling_Update switches to the looping "fall_loop" when it
		// stops.
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Once);
		
		SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.PlayerFalling);
		
	}
	
	void Falling_Update()
	{

		if(!mAnimation.isPlaying)
		{
			currentAnimationClipName="fall_loop";
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
		}
		// With fallingTime = 10 and fallStateTime = 0.5, this fires on the first frame after 10.5
		// s.
		if(Time.time>fallingTime+fallStateTime && !fallEnded)
		{
			if(PowerUpsManager.Instance.IsRessurectionActivated)
			{
				playerController.RepositionPlayerForRessurection();
			}
			else
			{	
				UpdateState(Idle);
				Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
				if(DataManager.Instance.isTutorialOn)
				{
					GameManager.Instance.EndGame();
				}
				else {
					MenuManager.Instance.AfterDeathMenuShowLogic();
				}
			}
				// Set in both branches, so the death or resurrection call is made once per fall.
				fallEnded=true;
		}
		
	}
	
	bool Falling_End(State newState)
	{
		if(newState == Running || newState == Idle)
		{
			// Speed is restored only when Falling_Begin zeroed it, that is for a dead drop.
			if(deadDrop)
			{
				playerController.Speed = playerController.wantedSpeed = prevWantedSpeed;
			}
			return true;
		}
		return false;
	}
	
	void Running_Begin()
	{
		// Restores the full-height capsule (center 0.26, height 0.7) after a slide or other state.
		characterController.center = new Vector3(0, 0.26f, 0);
        characterController.height = 0.7f;
		playerController.EnableGravity();
		playerController.AllowJumpInput();
		playerController.EnableTrippingInput();
		PlayRunAnimation();
		
		// Footsteps play only while the HUD menu state is active.
		if(CurrentFootStepsSoundID != SoundsManager.LevelSoundsEnum.None && MenuManager.Instance.currentMenuState == MenuStates.HUD)
		{
			SoundsManager.Instance.PlayFootStepSound(CurrentFootStepsSoundID);
			lastFootStepTime = Time.time;
		}
	}
	
	void Running_Update()
	{
		if(prevState != null)
		{
		 // Right after a wall run, a buffered jump or slide is taken as soon as the player touches
		 // ground. The return skips the run animation logic for that frame.
		 if(prevState == EndingRunOnWall)
		 {
				if(playerController.IsGrounded())
				{
					if (queuedInput == QueuedInputType.Jump)
					{
						queuedInput = QueuedInputType.None;
						playerController.Jump();
						UpdateState(Jumping);
						playerController.AllowToQueueJumpInput();
						return;
					}
					else if (queuedInput == QueuedInputType.Slide)
					{
						queuedInput = QueuedInputType.None;
						UpdateState(Sliding);
						return;
					}
				}
		 }
		}
		// Clip priority: boost's "super_run" at 1.3, then "limp_run" while TripCount is 1, else
		// the normal "run" clip.
		if(PowerUpsManager.Instance.IsBoostActivated)
		{
			if(!mAnimation.IsPlaying("super_run"))
			{
				currentAnimationClipName="super_run";
				mAnimation[currentAnimationClipName].speed=1.3f;
				AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
			}
		} else if (TripHandlerScript.Instance.TripCount == 1)
		{
			if(!mAnimation.IsPlaying("limp_run"))
			{
				currentAnimationClipName="limp_run";
				mAnimation[currentAnimationClipName].speed = RunAnimationSpeed;
				AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
				
				// A tiny delay makes the first limp step sound at once. isNextStepFaster starts
				// the 0.37/0.29 alternation.
				limpFootStepDelay = 0.027f;
				lastLimpFootStepTime = Time.time;
				isNextStepFaster = true;
			}
		}
		else if(!mAnimation.IsPlaying("run"))
		{
			PlayRunAnimation();
		}
		
		if(MenuManager.Instance.currentMenuState == MenuStates.HUD)
		{
			// Footstep timing follows the clip actually playing. The speed checks keep the
			// interval division finite.
			if(mAnimation.IsPlaying("run") && RunAnimationSpeed > 0.001f)
			{
				if(Time.time > lastFootStepTime + footStepDelay/RunAnimationSpeed)
				{
					SoundsManager.Instance.PlayFootStepSound(CurrentFootStepsSoundID);
					lastFootStepTime = Time.time;
				}
			}
			else if(mAnimation.IsPlaying("limp_run") && RunAnimationSpeed > 0.0001f)
			{
				if(Time.time > lastLimpFootStepTime + limpFootStepDelay/RunAnimationSpeed)
				{
					SoundsManager.Instance.PlayFootStepSound(CurrentFootStepsSoundID);
					lastLimpFootStepTime = Time.time;
					
					// A step after a "faster" flag uses 0.37 s, the next 0.29 s. At speed 1.2 the
					// gaps are about 0.308 s and 0.242 s.
					if(isNextStepFaster)
					{
						isNextStepFaster = false;
						limpFootStepDelay = 0.37f;
					}
					else
					{
						isNextStepFaster = true;
						limpFootStepDelay = 0.29f;
						
					}
				}
			}
			
			
		}
	}
	
	bool Running_End(State newState)
	{
		// The footstep sound stops on leaving Running to any state.
		SoundsManager.Instance.StopSound(currentFootStepsSoundID);
		return true;
	}
	
	void PlayRunAnimation()
	{
		currentAnimationClipName="run";
		// Uses the current RunAnimationSpeed so the run clip and footstep timing stay matched.
		mAnimation[currentAnimationClipName].speed=RunAnimationSpeed;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
	}
	void Sliding_Begin()
	{
		
		// Re-entering Sliding while "slide_loop" still plays keeps the loop and the original start
		// distance. Only the timer, sound and dust restart.
		if(!mAnimation.IsPlaying("slide_loop"))
		{
			slidingStartDistance=DataManager.Instance.thisRunDistance;
			currentAnimationClipName="slide_start";
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Once);
			// Shrinks the capsule to 0.20 high so the player fits under obstacles.
			characterController.center=new Vector3(0,0.08f,0);
			characterController.height=0.20f;
		}
		
		SoundsManager.Instance.PlaySoundEffect(CurrentSlideSoundID, true);
		lastSlideTime=GameManager.Instance.TimerTimeInSeconds;
		MenuManager.Instance.hudRef.ShowDust(DustCategories.OnSlide);
		
	}
	
	void Sliding_Update()
	{
		if(!mAnimation.isPlaying)
		{
			currentAnimationClipName="slide_loop";
			AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
			characterController.center=new Vector3(0,0.08f,0);
			characterController.height=0.20f;	
		}
		
		float timeInSliding = GameManager.Instance.TimerTimeInSeconds - lastSlideTime;
		
		
		// The end clip starts when the remaining time equals its length. With SlidingStateTime
		// 0.728 and "slide_end" at 0.3 s, this is after 0.428 s.
		if(timeInSliding > SlidingStateTime - mAnimation["slide_end"].length)
		{
			// Once "slide_end" is the current clip, or nothing is playing, the next pass through
			// here takes the else branch to Running.
			if(mAnimation.isPlaying && currentAnimationClipName!="slide_end")
			{
				currentAnimationClipName="slide_end";
				AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Loop);
				characterController.center=new Vector3(0,0.08f,0);
				characterController.height=0.20f;	
			}
			else
			{
				UpdateState(Running);
			}
		}
	}
	
	bool Sliding_End(State newState)
	{
		// Capsule, sound and slide distance are only settled when actually leaving Sliding. The
		// distance added is this run's distance minus the distance at slide start.
		if (newState != Sliding)
        {
			characterController.center = new Vector3(0, 0.26f, 0);
			characterController.height = 0.7f;
			SoundsManager.Instance.StopSound(CurrentSlideSoundID);
			GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide+=DataManager.Instance.thisRunDistance-slidingStartDistance;
			Debug.Log("Total Distance of Slide:"+GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide + "This Slide Distance:"+ (DataManager.Instance.thisRunDistance-slidingStartDistance));
        }
		MenuManager.Instance.hudRef.DisableDust();

		return true;
	}
	


	
	
	void Jumping_Begin()
	{


		// A double jump re-allows queuing, so a further jump can be buffered mid-air.
		if(doubeJump)
		{
			doubeJump = false;
			playerController.AllowToQueueJump();
		}
		MenuManager.Instance.hudRef.DisableDust();
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.PlayerJump, false);
		PlayJumpAnimation();
		EnemiesHandlerScript.Instance.UpdateEnemyAnimation(currentAnimationClipName);
		// Jumps during the "playingTutorial" game state do not count toward achievements.
		if( GameManager.Instance.currentState.Name != "playingTutorial")
		{
			GameManager.Instance.DataForAchievementsProgress.NumberOfJumps++;
		}
		// Height and time at take-off are recorded for trick jumps.
		highestPoint = transform.position.y; //recording jump start pos for trick jump
		jumpStartTime = Time.time; //recording jump start time
	}

	void AllowChangeToRunning()
	{
		isTrickJump=false;
	}
	
		
	void  Jumping_Update()
	{
		// Acts on landing. A buffered jump or slide runs 0.1 s later through Invoke, unless a trip
		// happened mid-air, in which case Tripping wins.
		if(playerController.IsGrounded())
		{
			if (queuedInput == QueuedInputType.Jump)
			{
				// Cancelling both pending calls keeps only the latest buffered action.
				CancelInvoke("SlideAfterJump");
				CancelInvoke("DoubleJump");
				if(!tripAfterJump)
					Invoke("DoubleJump", 0.1f);
				else
					UpdateState(Tripping);
				
				
				queuedInput = QueuedInputType.None;
			}
			else if (queuedInput == QueuedInputType.Slide)
			{
				CancelInvoke("SlideAfterJump");
				CancelInvoke("DoubleJump");
				if(!tripAfterJump)
					Invoke("SlideAfterJump", 0.1f);
				else
					UpdateState(Tripping);
				
				queuedInput = QueuedInputType.None;
			}
			else
			{
				if(tripAfterJump)
                	UpdateState(Tripping);
				else 
					UpdateState(Running);
			}
		}
		
	}
	bool Jumping_End(State newState)
	{
		// Landing dust shows on leaving Jumping to any state.
		MenuManager.Instance.hudRef.ShowDust(DustCategories.OnJump);
		
		EnemiesHandlerScript.Instance.ResetAnimationToDefault();
		return true;
	}
	
	void PlayJumpAnimation()
	{
		
		// JumpAnimation may be swapped by SetJumpAnimation for trick jumps. Speed is forced to 0.7
		// each time.
		currentAnimationClipName=JumpAnimation.name;
		mAnimation[currentAnimationClipName].speed=0.7f;
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Once);
	}
	
	void SlideAfterJump()
	{
		// Ground is re-checked after the 0.1 s delay. If the player left the ground, the buffered
		// action is dropped.
		if(playerController.IsGrounded())
			Slide();
	}
	
	void DoubleJump()
	{
		if(playerController.IsGrounded())
		{
			playerController.Jump();
			// The true flag lets Jump re-enter Jumping although the current state is already
			// Jumping.
			Jump(true);
		}
	}
	
	// TRIPPING STATE
	
	void Tripping_Begin()
	{
		// Clears the deferred-trip flag first, so a trip consumed here cannot fire again on the
		// next landing.
		tripAfterJump=false;
		
		// A trip drops speed back to the start speed, clamped by PlayerControllerSpeed, and resets
		// the bonus meter and run multiplier.
		PlayerControllerSpeed=playerController.startSpeed;
		Camera.mainCamera.gameObject.SendMessage("Shake",0.4f);
		BonusMeter.Instance.ResetMeterLevel();
		currentAnimationClipName="trip";
		AnimationsHelper.PlayClip(mAnimation, currentAnimationClipName, WrapMode.Default);
		
		MenuManager.Instance.hudRef.ShowDust(DustCategories.OnTrip);
		if(TripHandlerScript.Instance != null)
		{TripHandlerScript.Instance.tripTriggered = true;}

		MenuManager.Instance.hudRef.ShowMultiplierBurn(true);
		MenuManager.Instance.hudRef.ResetThisRunMultiplier();
		
		tripStartTime = Time.time;
	}
	
	void Tripping_Update()
	{
		// Leaves when the clip stops or after length × speed seconds. A 1 s clip at speed 1 ends
		// after 1 s.
		if(!mAnimation.IsPlaying(currentAnimationClipName) || Time.time >= tripStartTime + mAnimation[currentAnimationClipName].length * mAnimation[currentAnimationClipName].speed)
		{
			UpdateState(Running);
		}
	}
	
	bool Tripping_End(State newState)
	{
		return true;
	}
	
	void Die_Begin()
	{
		float time =AnimationsHelper.PlayClip(mAnimation, "Die") ;
		
		// Waits for whichever is longer, the clip or the dying sound. With no sound, only the clip
		// time is used.
		Invoke("RespawnPlayer", (DyingSound==null || time> DyingSound.length)? time: DyingSound.length);
	}
	
	void Die_Update()
	{
	}
	
	bool Die_End(State newstate)
	{
		// Returns false for every target state.
		return false;
	}
	
	void Invisibility_Begin()
	{
	}
	
	void Invisibility_Update()
	{
	}
	
	bool Invisibility_End(State newstate)
	{
		return true;
	}
	
	internal void WarningPowerUp()
	{
				// Only raises the flag. Readers poll it through IsBlinking.
				doBlinking=true;

		
	}
	
	internal void StopBlinking()
	{
			doBlinking=false;

	}
	
	
	internal void Slide()
	{
		//if state is NOT jumping invoke sliding however
		if(currentState!=Jumping &&  currentState!=Falling && currentState!=RunningOnWall && currentState!=StartingRunOnWall && currentState!=EndingRunOnWall)
		{
			UpdateState(Sliding);
		}
	}
	
	internal void Jump(bool isDoubleJump = false)
	{
		// Stored for Jumping_Begin. A normal jump while already jumping is ignored, while a double
		// jump re-enters Jumping.
		doubeJump = isDoubleJump;
		if(currentState!=Jumping || isDoubleJump)
		{
				UpdateState(Jumping);
			}
	}
	
	internal void Fall(bool deadDrop=false)
	{
		// Stored for Falling_Begin and Falling_End before entering the state.
		this.deadDrop = deadDrop;
		UpdateState(Falling);
	}
	
	internal void Trip()
	{
		// Mid-jump trips are deferred to landing through tripAfterJump.
		if(currentState!=Jumping)
		{
			UpdateState(Tripping);
		}
		else
		{
			tripAfterJump=true;
		}
	}
	
	void ThrowShurikenByTapAnywhere( Vector2 pos, int count)
	{
		// Each tap schedules a throw 0.1 s later. The tap position and count are not used.
		SingleTapTime = Time.time;
		Invoke("ThrowShurikenAfterSomeDelay",0.1f);	
	}
	
	void ThrowShurikenAfterSomeDelay()
	{
		// Cancels any other pending call of this method, so taps within 0.1 s of each other
		// produce one throw.
		CancelInvoke("ThrowShurikenAfterSomeDelay");
		if(!DataManager.Instance.isGamePaused && MenuManager.Instance.currentMenuState == MenuStates.HUD )
		{
			// Throws need the cooldown to be clear and the player not on a wall, falling or
			// sliding.
			if(canThrowShurikenAnywhere && currentState!=RunningOnWall && currentState!=StartingRunOnWall && currentState!=EndingRunOnWall && currentState!=Falling && currentState!=Sliding) {
				// Aims 30 units straight ahead, at the spawn transform's height so the shuriken
				// flies level.
				Vector3 targetToThrowIn = this.transform.position+this.gameObject.transform.forward*30.0f;
				targetToThrowIn = new Vector3(targetToThrowIn.x, shurikenSpawningTransform.position.y, targetToThrowIn.z);
				Throw(targetToThrowIn);
				DisableShurikanThrowForSometime();
			}
		}
	}
	
	public void DisableShurikanThrowForSometime()
	{
		canThrowShurikenAnywhere = false;
		// Blocks further tap throws for 0.25 s.
		Invoke("ActiveShurikanThrow", 0.25f);
	}
	
	void ActiveShurikanThrow()
	{
		canThrowShurikenAnywhere = true;
	}
	
	internal void Throw(Vector3 targetPosition)
	{
		if(shurikenPrefab != null)
		{
			// Enters Throwing only if the prefab carries a Shuriken component.
			Shuriken shurikenScript = shurikenPrefab.GetComponent<Shuriken>();
			if(shurikenScript != null)
			{
				shurikenTarget = targetPosition;
				UpdateState(Throwing);
			}
		}
	}
	
	internal void StartRunOnWall(Vector3 startPos, Vector3 endPos)
	{
		// Positions are stored before the state switch, because the Begin handlers read them.
		runOnWallStartPosition = startPos;
		runOnWallEndPosition = endPos;
		UpdateState(StartingRunOnWall);
	}
	
	internal void EndRunOnWall(Vector3 endPos)
	{
		runOnWallEndPosition = endPos;
		UpdateState(EndingRunOnWall);
	}
	
	void RespawnPlayer()
	{
	}
	#region Helper_Methods
	void UpdateCategoryParams(SegmentCategory category)
	{
		playerController.SetCameraAccordingToJump();
		// Ambient light is grey, with every channel equal to the category's brightness.
		Color ambientColor=new Color(category.ambientBrightness,category.ambientBrightness,category.ambientBrightness,category.ambientBrightness);
		RenderSettings.ambientLight = ambientColor;
		light.transform.localRotation=Quaternion.Euler(category.RotationXY);
		light.intensity=category.directionalLightIntensity;
	}
	void SetObstacleWorldPos( Vector3 obstPosition)
	{
		obstaclePosition=obstPosition;
	}
	
	void SetJumpAnimation(AnimationClip anim)
	{
		JumpAnimation=anim;
	}
	
	void ResetJumpAnimToDefault()
	{
		JumpAnimation=defaultJumpAnim;
	}
	#endregion
	Vector3 originalCharacterPosition;
	bool prevAutoModeVal;

    public void Pause()
    {
        // Freezes the current clip by setting its speed to 0, keeping the old speed in
        // currAnimationSpeed. Only the current clip is saved.
        if (AnimationsHelper.ClipExists(mAnimation, currentAnimationClipName))
        {
            currAnimationSpeed = mAnimation[currentAnimationClipName].speed;
            mAnimation[currentAnimationClipName].speed = 0;
        }
    }
	
	public void Unpause()
    {
		// The clip speed is restored only when the object is active. Then the looping sound for
		// the current state is restarted.
		if(this.gameObject.active)
		{if (AnimationsHelper.ClipExists(mAnimation, currentAnimationClipName))
        {
            mAnimation[currentAnimationClipName].speed = currAnimationSpeed;
        }
		}
        if (currentState == Running)
        {
			if(CurrentFootStepsSoundID != SoundsManager.LevelSoundsEnum.None)
			{
				SoundsManager.Instance.PlayFootStepSound(CurrentFootStepsSoundID);
				lastFootStepTime = Time.time;
			}

        }
        else if (currentState == Sliding)
        {
			SoundsManager.Instance.PlaySoundEffect(CurrentSlideSoundID, true);
        }
        else if (currentState == Throwing)
        {
            if (mAnimation.isPlaying)
            {
                SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ThrowShuriken);
            }
        }
		// Enemy animations are brought back in line with the player's current clip.
		EnemiesHandlerScript.Instance.ResetToLastAnimation(currentAnimationClipName);
    }

	
	float jumpStartTime;
	float jumpHighestPointTime;
	float jumpEndTime;
	
	/// <summary>
	/// Jumping_Begin overwrites these with the take-off height and time.
	/// </summary>
	float highestPoint = -10f;
	float nextPosition;
	bool setOnce = false;
	
	
	internal bool IsDoingTrickJump()
    {
        // True while a non-default jump clip, compared by name, is playing.
        return JumpAnimation.name != defaultJumpAnim.name && mAnimation.IsPlaying(JumpAnimation.name);
    }
	internal void AdjustJumpAnimationSpeed(float height)
    {
        if (mAnimation != null && JumpAnimation.name == defaultJumpAnim.name)
        {
            // Clip speed is the inverse of the jump height, so height 2 gives speed 0.5. Only the
            // default jump clip is adjusted.
            mAnimation[defaultJumpAnim.name].speed = 1 / height;
        }
    }
	
	
	private void PlayAnimation(AnimationClip anim)
	{
		PlayAnimation(anim.name);
	}
	
	private void PlayAnimation(string animName)
	{
		PlayAnimation(animName, 1.0f);
	}

	/// <summary>
	/// Records the clip name so Pause/Unpause act on it. Does nothing before mAnimation is set.
	/// </summary>
	public void PlayAnimation(string animName, float speed)
	{
		if(mAnimation != null)
		{
			currentAnimationClipName = animName;
			mAnimation[animName].speed = speed;
			AnimationsHelper.PlayClip(mAnimation, animName);
		}
	}
	
	 internal void ActivateInvisibility()
            {
                // A pending delayed deactivation is cancelled so a new activation is not cut
                // short.
                CancelInvoke("DeactivateInvisibility");
                isInvisible = true;
                doBlinking = false;
                PowerUpEffectManager.instance.ActivatePowerUp(PowerUpTypes.Invisibility);
                SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ShadowLoop, true);
            }

            internal void DeactivateInvisibility()
            {
                    isInvisible = false;
				PowerUpEffectManager.instance.DeactivatePowerUp(PowerUpTypes.Invisibility);

                // Segments hear about the end of invisibility only when boost is not active.
                if (!PowerUpsManager.Instance.IsBoostActivated)
                {
                    SegmentsGenerator.Instance.BroadcastMessage("InvisibilityDeactivate", SendMessageOptions.DontRequireReceiver);
                }
				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.ShadowLoop);
                // Returns to Running unless the player is in the air or on a wall, where those
                // states finish themselves.
                if (currentState != RunningOnWall && currentState != StartingRunOnWall && currentState != EndingRunOnWall && currentState != Falling && currentState != Jumping)
                {

                    UpdateState(Running);
                }
            }



	
	void SetToRunningState()
	{
		UpdateState(Running);
	}
	

	void SelectCharacter()
	{
		
		// Hides every character, shows the selected one, then binds mAnimation to its Animation
		// component.
		foreach(Transform character in Characters)
		{
			character.gameObject.SetActiveRecursively(false);
		}
		
		Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(true);
		InitAnimation();
	}
	
	void InitAnimation()
	{
		mAnimation=Characters[GameManager.Instance.SelectedPlayerIndex].GetComponentInChildren<Animation>();	
	}
	
	
	internal void Ressurect(Vector3 spawnPoint)
	{
		// Pauses the game, restores gravity and input, and moves the player to the spawn point
		// before returning to Running.
		GameManager.Instance.PauseGame();
		GameManager.Instance.PlayerController.EnableGravity();
		GameManager.Instance.PlayerController.AllowJumpInput();
		playerController.enablePlayerInput = true;
		transform.position=spawnPoint;
		if(GameManager.Instance.PlayerController.deathSmokePrefab != null)
		{
			Instantiate(GameManager.Instance.PlayerController.deathSmokePrefab, spawnPoint, Quaternion.identity);
			// With a smoke prefab, the mesh reappears 1 s later through EnablePlayerMesh. Without
			// one it shows at once.
			Invoke("EnablePlayerMesh", 1.0f);
		}
		else
			Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(true);
		
		if(currentCharacter!= null)
		{
			currentCharacter.DisableFireStrip();
			currentCharacter.magnetParticleScript.p.gameObject.SetActiveRecursively(false);
		}
		
		SegmentsGenerator.Instance.PerformSegmentsCapacityCheck();
		UpdateState(Running);
		GameManager.Instance.PlayerController.InvisibilityWarning();
		GameManager.Instance.Player.WarningPowerUp();
		// After revival the death trigger is off, and invisibility and power-up warnings start.
		GameManager.Instance.enableDeathTrigger = false;
                DataManager.Instance.StartCounter();
                DataManager.Instance.canShowPauseMenu = true;
	
		//Rendering camera related code
		Transform _camera=Camera.mainCamera.transform;
		// The camera and its target go 8 units behind the player. Then the target is raised 4
		// units and the camera is told to update.
		Vector3 tempCameraPos=transform.position-transform.forward * 8.0f; //two steps are performed first update CamerTarget then HUD camera
		
		playerController.cameraTarget.position=tempCameraPos;
		
		_camera.position=tempCameraPos;
		
		playerController.cameraTarget.position+=Vector3.up * 4.0f;
		Camera.mainCamera.gameObject.SendMessage("UpdateCamera");

	}
	
	void EnablePlayerMesh()
	{
		Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(true);
	}
	
	void OnDeath()
	{
		
	}
	
	internal void TripToDie()
    {
        // Each Die* entry point only switches to its death state. The state handlers do the rest.
        UpdateState(TrippingToDeath);
    }

    internal void DieForNotSliding()
    {
        UpdateState(NoSlideToDeath);
    }

    internal void DieForNotJumping()
    {
        UpdateState(NoJumpToDeath);
    }

    internal void DieForBadJump()
    {
        UpdateState(BadJumpToDeath);
    }

    internal void SetNormalSpeedTurboRun()
    {
        // Drops a playing "super_run" back to speed 1.
        if (mAnimation.IsPlaying("super_run"))
        {
            mAnimation["super_run"].speed = 1;
        }
    }
}
