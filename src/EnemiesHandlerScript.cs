/*
 * Keeps a spawned group of chasers behind the player after the player trips. Setting tripTriggered
 * to true runs OnTrip. The first trip shows the group far behind and moves it closer, after which
 * it drifts back, hides and resets the trip count. Another trip before that reset sends it toward
 * the death distance, where OnDeath hides it. LateUpdate moves the group each frame along the
 * player's backward direction by currentDistance, and the target distance decides which phase ends
 * next.
 */
using UnityEngine;

public class EnemiesHandlerScript : MonoBehaviour
{
	public GameObject enemiesParentPrefab;
	private GameObject _enemiesParentObject;
	private static EnemiesHandlerScript _instance=null;
	
	/// <summary>
	/// The group is spawned on first read, so Awake creates it and hides it right away; its "run"
	/// clip loops.
	/// </summary>
	public GameObject enemiesParentObject{
		get{
			if(_enemiesParentObject==null){
				_enemiesParentObject=Instantiate(enemiesParentPrefab,Vector3.zero,Quaternion.identity) as GameObject;
				_enemiesParentObject.animation["run"].wrapMode=WrapMode.Loop;
				_enemiesParentObject.animation.Play("run");
			}
			
			return _enemiesParentObject;
		}
	}
	public int TripCount {
		get {
			return tripCount;
		}
		set {
			tripCount = value;
		}
	}
	private GameObject playerObject;
	
	public float singleTripDistanceFromPlayer;
	public float EndTripDistanceFromPlayer;
	public float deathTripDistanceFromPlayer;
	
	/// <summary>
	/// Trips since the group was last hidden; a count above 1 counts as a fatal trip.
	/// </summary>
	private int tripCount=0;
	private float currentDistance;
	private float targetDistance;
	/// <summary>
	/// Negative speeds shrink currentDistance, moving the group toward the player; the positive one
	/// moves it away.
	/// </summary>
	private float onSingleTripSpeed=-3.0f;
	private float onDisableTripSpeed=0.15f;
	private float onDeathTripSpeed=-3.0f;
	private float Speed;
	private Vector3 calPos;
	private bool waitForPlayer=false;

	public static EnemiesHandlerScript Instance{
        get{
            if(_instance == null)
            {
                _instance = FindObjectOfType(typeof(EnemiesHandlerScript)) as EnemiesHandlerScript;
            }
            return _instance;
        }
    }
    private PlayerController playerControllerRef;
    void Awake()
    {
        playerControllerRef = FindObjectOfType(typeof(PlayerController)) as PlayerController;
		enemiesParentObject.SetActiveRecursively(false);
		tripCount=0;
    }
    
	private bool _tripTriggered=false;
	/// <summary>
	/// Any assignment also refreshes playerObject, which LateUpdate needs before the group is
	/// shown. OnTrip assigns false at its end, so the flag never stays true.
	/// </summary>
	public bool tripTriggered{
		get{
			return _tripTriggered;
		}
		set{
			_tripTriggered = value;
			if(_tripTriggered){
				OnTrip();
			}
			
			playerObject=GameManager.Instance.PlayerController.gameObject;
		}
	}
	
	void OnTrip()
    {
		if(tripTriggered)
        {
			tripCount++;
			if (tripCount > 1)
				{
					// A second trip before the count resets keeps the current distance and heads
					// for the death distance.
					targetDistance=deathTripDistanceFromPlayer;
					Speed=onDeathTripSpeed;
					if(CutSceneCameraScript.instance.CurrentState == CutSceneCameraScript.CutSceneState.Disable)
					{
						SoundsManager.Instance.PlaySoundEffect (SoundsManager.LevelSoundsEnum.TripDeath);
					}
				}
				else
                {
					// Starts at the far end distance and closes in on the single-trip distance at
					// 3 units per second.
					currentDistance=EndTripDistanceFromPlayer;
					targetDistance=singleTripDistanceFromPlayer;
					Speed=onSingleTripSpeed;
					enemiesParentObject.SetActiveRecursively(true);
					if(CutSceneCameraScript.instance.CurrentState == CutSceneCameraScript.CutSceneState.Disable)
                    {
						SoundsManager.Instance.PlaySoundEffect (SoundsManager.LevelSoundsEnum.Trip);
                    }
				}
				
			Debug.Log("Cut Scene State:: " + CutSceneCameraScript.instance.CurrentState);
			tripTriggered=false;
		}
	}

	internal void OnDeath()
    {
		if(enemiesParentObject.active){
			enemiesParentObject.SetActiveRecursively(false);
			tripCount=0;
		}
	}
	
	void OnSingleTripPosReached()
    {
		currentDistance=singleTripDistanceFromPlayer;
		targetDistance=EndTripDistanceFromPlayer;
		Speed=onDisableTripSpeed;
	}

	void OnEndTripPosReached()
    {
		enemiesParentObject.SetActiveRecursively(false);
		tripCount=0;
	}
	
	public void Reset(){
		OnEndTripPosReached();
	}
	
	void LateUpdate()
    {	
		if(waitForPlayer)
        {
			waitForPlayer=false;	
			PositionForStartingRun();
		}
        
		if(enemiesParentObject.active && !DataManager.Instance.isGamePaused)
		{
			// The group faces the player's way and sits currentDistance behind the
			// PlayerController found in Awake.
			enemiesParentObject.transform.forward=playerObject.transform.forward;
			
			enemiesParentObject.transform.position=(playerControllerRef.gameObject.transform.position) - playerObject.transform.forward*currentDistance;
			
			currentDistance+=Time.deltaTime*Speed;
			
			// The three target distances are compared by exact equality, so if two are equal the
			// earlier branch decides the phase.
			if(targetDistance==singleTripDistanceFromPlayer){
				if(currentDistance<targetDistance){
					OnSingleTripPosReached();
				}
			}
			else if(targetDistance==EndTripDistanceFromPlayer){
				if(currentDistance>targetDistance){
					OnEndTripPosReached();
				}
			}
			else if(targetDistance==deathTripDistanceFromPlayer){
				if(currentDistance<targetDistance){
					OnDeath();
				}
			}
			
		}
	}
	
	public void ResetTripCount()
    {
		tripCount=0;
	}
	
	string lastAnimation="run";

	public void StopEnemyAnimation()
	{
		if(enemiesParentObject.active)
		{
			enemiesParentObject.animation.Stop();
			// Stores the name of the component's clip property.
			lastAnimation=this.enemiesParentObject.animation.clip.name;
			Debug.Log("StopEnemyAnimation:LastAnimation:"+lastAnimation);
		}
	}
	 
	public void ResetToLastAnimation(string currentAnimationClipName)
    {
		Debug.Log("currentAnimationClipName:"+currentAnimationClipName);
        // This check governs the whole if/else below. Only the two wall-run loops are replayed;
        // any other name falls back to the looping run clip.
        if(enemiesParentObject!=null)
		if((currentAnimationClipName=="right_wall_run_loop")||(currentAnimationClipName=="left_wall_run_loop"))
		{
			enemiesParentObject.animation.Play(currentAnimationClipName);
		}
		else
			ResetAnimationToDefault();
	}

	public void UpdateEnemyAnimation(string animation){
		if(enemiesParentObject.active){
			enemiesParentObject.animation.Play(animation);
		}
		
	}

	public void ResetAnimationToDefault()
	{
		if(enemiesParentObject.active){
			enemiesParentObject.animation["run"].wrapMode=WrapMode.Loop;
			enemiesParentObject.animation.Play("run");
		}
	}
	
	/// <summary>
	/// Without a player controller, positioning waits for the next LateUpdate. Otherwise the group
	/// starts midway and drifts back: single 2 and end 10 give 6, and 10 is reached at 0.15 per
	/// second after about 27 seconds.
	/// </summary>
	public void PositionForStartingRun(){
		if(GameManager.Instance.PlayerController==null){
			waitForPlayer=true;	
			return;
		}
		
		waitForPlayer=false;
		
		playerObject=GameManager.Instance.PlayerController.gameObject;
		enemiesParentObject.SetActiveRecursively(true);
		
		currentDistance=	singleTripDistanceFromPlayer+(EndTripDistanceFromPlayer-singleTripDistanceFromPlayer)/2.0f;
		
		targetDistance=EndTripDistanceFromPlayer;
		Speed=onDisableTripSpeed;
		ResetAnimationToDefault();
	}
}
