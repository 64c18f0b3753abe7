/*
 * Drives a separate cut-scene camera through the numbered CutSceneState sequence, from the menu
 * view to the run start and then onto the gameplay follow camera. InitializeCutScene must run
 * first: it caches the player and follow camera and creates the per-state handler array that later
 * state changes use. The Play methods and UpdateToMenu set start and target poses, and FixedUpdate
 * moves the camera each physics step. UpdateState advances to the next state, fires its handlers,
 * and on CutSceneFinished hands control back to the main camera.
 */
using UnityEngine;
using System.Collections;

public class CutSceneCameraScript : MonoBehaviour 
{
	/// <summary>
	/// UpdateState advances by adding one to the current value, so this order is the sequence the
	/// cut scene follows.
	/// </summary>
	public enum CutSceneState {Disable = 0,ShowingMenu = 1, MovingForMenu = 2,RunStartAnimation = 3,RunStartMaxPosition = 4, MovingForPlayer = 5, CutSceneFinished = 6};
	public delegate void CutSceneDelegate();
	/// <summary>
	/// Handlers for state S sit at index S-1 and run when UpdateState enters S, which leaves
	/// Disable with no slot.
	/// </summary>
	public CutSceneDelegate[] CutSceneOnBeginEvents;
	
	public GameObject cutSceneCamera;
	public GameObject mainCamera;
	
	public OnTriggerSendEventToObjectScript startSegment;
	public GameObject ExtendedSegment;
	public GameObject mainMenu;
	public MySkybox mySkyboxRef;
	
	private FollowCam cameraTarget;
	/// <summary>
	/// These positions are offsets added to the start segment's position, while the rotations are
	/// applied directly as local Euler angles.
	/// </summary>
	public Vector3 OnStartGamePos;
	public Vector3 OnMenuPos;
	public Vector3 OnMenuWayMiddlePos;
	public Vector3 OnRunAnimationMaxPos;
	public Vector3 OnStartGameRotation;
	public Vector3 OnMenuRotation;
	public Vector3 OnRunAnimationMaxRotation;
	/// <summary>
	/// The intervals are in real seconds, because lerp progress is measured with
	/// Time.realtimeSinceStartup.
	/// </summary>
	public float StartGameToMenuInterval;
	public float MenuToRunMaxPosInterval;
	public float RunMaxPosToPlayerInterval;
	float lerpInterval;
	float lerpStartTime;
	
	Vector3 startPos;
	Vector3 targetPos;
	
	Vector3 startRotation;
	Vector3 targetRotation;
	
	float lerpCalValue;
	float movingForMenuMaxSpeed = 2f;
	float movingForMenuMinSpeed = 0.4f;
	float movingForMenuRotateMinSpeed = 5f;
	float gradualDecrease = 10f;
	
	int enumLength;
	
	float currentZDistanceFromMenu;
	float currentYDistanceFromMenu;
	
	private CutSceneState currentState = CutSceneState.Disable;
	public CutSceneState CurrentState
	{
		get
		{
			return currentState;
		}
	}//-- End
	
	float delta;
	private bool cutSceneInitialized = false;
	
	private static CutSceneCameraScript _instance;
	/// <summary>
	/// Finds the scene instance on first use and caches it. It stays null if the scene has none.
	/// </summary>
	public static CutSceneCameraScript instance
	{
		get
		{
			if(_instance == null)
			{
				_instance =  FindObjectOfType(typeof(CutSceneCameraScript)) as CutSceneCameraScript;
			}
			
			return _instance;
		}//-- End get
	}
	
	
	float playerWantedSpeedSave;
	private PlayerController playerControllerRef;

	public void InitializeCutScene()
	{
		if(!cutSceneInitialized)
		{
			cutSceneInitialized = true;
			playerControllerRef = GameManager.Instance.PlayerController;
			
			cameraTarget = GameManager.Instance.mainCamera;
			
			if(startSegment != null)
			{
				startSegment.gameObject.SetActiveRecursively(true);
			}//-- End If
			
			cutSceneCamera.transform.position = OnMenuPos + startSegment.transform.position;
			cutSceneCamera.transform.localEulerAngles = OnMenuRotation;
			
			enumLength = System.Enum.GetNames(typeof(CutSceneState)).Length;
			
			CutSceneOnBeginEvents = new CutSceneDelegate[enumLength];
			
		}//-- End if
	}//-- End Function
	
	public void PlayStartGameAnimation()
	{
			if(currentState == CutSceneState.Disable)
			{	
				UpdateToMenu();
				
				// Fires the handlers registered for MovingForMenu right after UpdateToMenu has set
				// ShowingMenu.
				if(CutSceneOnBeginEvents[(int)CutSceneState.MovingForMenu - 1] != null)
				{
					CutSceneOnBeginEvents[(int)CutSceneState.MovingForMenu - 1]();
				}//-- End if
			}//-- End if
	}//-- End Function
	
	public void PlayRunStartAnimation()
	{
			if(currentState == CutSceneState.ShowingMenu || currentState == CutSceneState.Disable)
			{
				startSegment.gameObject.SetActiveRecursively(true);
				cutSceneCamera.active = true;
				
				// Tutorial runs use a fixed base speed of 15. During the animation the player runs
				// at 65 percent of the base, so 15 becomes 9.75, and UpdateState restores the full
				// value at the end.
				playerWantedSpeedSave = (DataManager.Instance.isTutorialOn == false)? GameManager.Instance.PlayerController.startSpeed : 15.0f;
				GameManager.Instance.PlayerController.wantedSpeed = playerWantedSpeedSave * 0.65f;
				
				Vector3 startSegmentPos = startSegment.transform.position;
				startPos = OnMenuPos + startSegmentPos;
				targetPos = OnRunAnimationMaxPos + startSegmentPos;
				startRotation = OnMenuRotation;
				targetRotation = OnRunAnimationMaxRotation;
				lerpStartTime = Time.realtimeSinceStartup;
				lerpInterval = MenuToRunMaxPosInterval;
				
				TripHandlerScript.Instance.Reset();
				
				currentState = CutSceneState.RunStartAnimation;
			}//-- End if
	}//-- End function
	
	public void PlayRunMaxToCameraPos()
	{
			// Acts only once FixedUpdate has finished the run-start lerp and moved to
			// RunStartMaxPosition.
			if(currentState == CutSceneState.RunStartMaxPosition)
			{
				Vector3 startSegmentPos = startSegment.transform.position;
				startPos = OnRunAnimationMaxPos + startSegmentPos;
				targetPos = GameManager.Instance.mainCamera.gameObject.transform.position;
				startRotation = OnRunAnimationMaxRotation;
				targetRotation = GameManager.Instance.mainCamera.transform.eulerAngles;
				lerpStartTime = Time.realtimeSinceStartup;
				lerpInterval = RunMaxPosToPlayerInterval;
				currentState = CutSceneState.MovingForPlayer;
				
			}//-- End if
	}//-- End function
	
	void FixedUpdate()
	{
		if(currentState == CutSceneState.MovingForMenu)
		{
			// The speed shrinks by a step equal to one tenth of the remaining distance per second,
			// so the glide slows near its target. It stops shrinking below the minimum speed.
			if(movingForMenuMaxSpeed >= movingForMenuMinSpeed)
			{
				delta = (Vector3.Distance(cutSceneCamera.transform.localPosition,targetPos)/gradualDecrease) * Time.deltaTime;
				if(delta < movingForMenuMaxSpeed) movingForMenuMaxSpeed -= delta;
			}//-- End if
			
			// On the final leg both Y and Z advance and the pitch rises at 5 degrees per second.
			// On the first leg only Z moves.
			if(targetPos == OnMenuPos + startSegment.transform.position)
			{
				currentYDistanceFromMenu += Time.deltaTime * (movingForMenuMaxSpeed);
				currentZDistanceFromMenu += Time.deltaTime * (movingForMenuMaxSpeed);
				
				cutSceneCamera.transform.localEulerAngles = new Vector3(cutSceneCamera.transform.localEulerAngles.x + (Time.deltaTime * movingForMenuRotateMinSpeed), cutSceneCamera.transform.localEulerAngles.y, cutSceneCamera.transform.localEulerAngles.z);
			}
			else
			{
				currentZDistanceFromMenu += Time.deltaTime * (movingForMenuMaxSpeed);
			}//-- End else
			
			// X stays at the start value, while Y and Z each move by their own covered fraction of
			// the start-to-target span.
			cutSceneCamera.transform.localPosition = new Vector3(startPos.x, startPos.y + ((targetPos.y - startPos.y) * currentYDistanceFromMenu),startPos.z + ((targetPos.z - startPos.z) * currentZDistanceFromMenu));
			
			if(Vector3.Distance(cutSceneCamera.transform.localPosition, targetPos) < 0.25f)
			{
				// Reaching the menu target ends the glide. The pose reached is stored as the new
				// menu offset and rotation for later returns.
				if(targetPos == OnMenuPos + startSegment.transform.position)
				{
					Destroy(ExtendedSegment);
					
					OnMenuPos = cutSceneCamera.transform.localPosition - startSegment.transform.position;
					OnMenuRotation = cutSceneCamera.transform.localEulerAngles;
					
					UpdateState();
				}//-- End if
				else
				{
					// Otherwise the first leg is done, so the glide restarts from here with the Z
					// fraction reset and aims at the menu position.
					startPos = cutSceneCamera.transform.localPosition;
					currentZDistanceFromMenu = 0;
					targetPos = OnMenuPos + startSegment.transform.position;
				}//-- End else
				
			}//-- End if
		}//-- End if
		
		if(currentState == CutSceneState.RunStartAnimation || currentState == CutSceneState.MovingForPlayer)
		{
			// Progress uses real time, so time scale does not slow it. For example, 0.5 s into a 2
			// s interval gives 0.25, a quarter of the way, and Lerp clamps anything past 1.
			lerpCalValue = (Time.realtimeSinceStartup - lerpStartTime) / lerpInterval;
			cutSceneCamera.transform.localPosition = Vector3.Lerp(startPos, targetPos, lerpCalValue);
			
			if(lerpCalValue >= 1)
			{
				// UpdateState changes currentState here, so the checks below already see the next
				// state.
				UpdateState();
			}//-- End if
			
			if(currentState == CutSceneState.MovingForPlayer)
			{
				targetPos = GameManager.Instance.mainCamera.transform.position;
			}//-- End if
			
			if(currentState == CutSceneState.MovingForMenu || currentState == CutSceneState.ShowingMenu)
			{
				cutSceneCamera.transform.localEulerAngles = Vector3.Lerp(startRotation,targetRotation,lerpCalValue);
			}//-- End if
			else
			{
				cutSceneCamera.transform.LookAt(GameManager.Instance.mainCamera.GetLookPos());
			}//-- End if
			
			if(currentState == CutSceneState.MovingForMenu)
			{
				if(Input.touchCount > 0 || Input.GetMouseButtonDown(0))
				{
					Debug.Log("Moving");
					// Moving the start back by one whole interval adds 1 to the progress, so the
					// move completes on the next step.
					lerpStartTime -= lerpInterval;
				}//-- End if
			}//-- End if
			
		}//-- End if
		
	}//-- End function
	
	void UpdateState()
	{
		currentState = (CutSceneState)((int)currentState + 1);
		
		if(CutSceneOnBeginEvents[((int)currentState - 1)] != null)
		{
			CutSceneOnBeginEvents[((int)currentState - 1)]();
		}//-- End if
		
		// Finishing wraps back to Disable, switches to the main camera and gives the player the
		// full saved speed.
		if(currentState == CutSceneState.CutSceneFinished)
		{
			currentState = CutSceneState.Disable;
			GameManager.Instance.mainCamera.active = true;
			cutSceneCamera.active = false;
			
			GameManager.Instance.PlayerController.Speed = playerWantedSpeedSave;
			GameManager.Instance.PlayerController.wantedSpeed = playerWantedSpeedSave;
		}//-- End if
	}//--- End function
	
	public void AddDelegateOnBeginState(CutSceneState delegateState,CutSceneDelegate function)
	{
		// Using += appends, so several handlers can share one state. The array must already exist
		// from InitializeCutScene.
		CutSceneOnBeginEvents[((int)delegateState - 1)] += function;
	}//-- End function
	
	public void  PagodaSegmentExit(string exitObjtag)
	{
		// Acts only during the HUD. The two-second wait lets a player who re-enters the pagoda
		// keep the segment active.
		if(MenuManager.Instance.currentMenuState == MenuStates.HUD)
		{
			StartCoroutine("disableStartSegmentAfterTime");
		}//-- End if
	}//-- End function
	
	IEnumerator disableStartSegmentAfterTime()
	{
		yield return new WaitForSeconds(2f);
		if(startSegment.havePlayerInPagoda == false && GameManager.Instance.currentState.Name !="ShowingMenu")
		{
			startSegment.gameObject.SetActiveRecursively(false);
		}//-- End
	}//-- End
	
	public void UpdateToMenu()
	{
		Vector3 startSegmentPos = startSegment.transform.position;
		
		startSegment.gameObject.SetActiveRecursively(true);
		cutSceneCamera.active = true;
		
		// Snaps straight to the menu pose without firing any state handlers, and also moves the
		// skybox camera and the player to the origin.
		cutSceneCamera.transform.localPosition = OnMenuPos + startSegmentPos;
		cutSceneCamera.transform.localEulerAngles = OnMenuRotation;
		currentState = CutSceneState.ShowingMenu;
		
		if(MySkybox.Instance != null && MySkybox.Instance.mainCam != null)
		{
			MySkybox.Instance.mainCam.transform.position = Vector3.zero;
		}//-- End if
		
		if(GameManager.Instance.Player != null)
		{
			GameManager.Instance.Player.transform.position = Vector3.zero;
		}//-- End if
	}//-- End Function
}
