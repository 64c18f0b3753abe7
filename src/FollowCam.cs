/*
 * Gameplay camera that copies its target's position every LateUpdate and aims at the player's
 * centre, raised by a height-based tilt plus a random shake offset. Start registers it as
 * GameManager's main camera, which the cut-scene script reads to blend into this view. Nothing
 * happens without a target or while the game is paused.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour 
{
	public Transform target;
	
	public float rotationDamping = 3f;
	public float positionDamping = 3f;
	public float camTiltAngle = 50f;

	private float yDelta;

	private Vector3 lookPos;

	private Vector3 wantedPos;

	private float playerHeight;
	
	private Vector3 shakeVector;
	private Vector3 shakeMagnitude;
	private bool shake;
	
	void Start()
	{
		// Removes the cut-scene camera's listener so only this camera hears audio.
		Destroy(CutSceneCameraScript.instance.cutSceneCamera.GetComponent<AudioListener>());
		
		shakeVector = Vector3.zero;
			
		GameManager.Instance.mainCamera = this;
		
		playerHeight = GameManager.Instance.PlayerController.PlayerCenterPos.y;
		
	}//-- End Function

	void LateUpdate()
	{
		if(!target || GameManager.Instance.IsPaused())
		{
			return;		
		}//-- End if
		
		if(shake)
		{
			UpdateShake();
		}//-- End If
		
		transform.position = target.position;
		
		if(GameManager.Instance.PlayerController != null)
		{
			// The height above the player's centre is scaled by camTiltAngle/90. For example, 4
			// units above with tilt 50 adds about 2.22 to the look point.
			yDelta = (transform.position.y - GameManager.Instance.PlayerController.PlayerCenterPos.y) * camTiltAngle / 90f;
			lookPos = GetLookPos();
			transform.LookAt(lookPos);
		}//-- End if
		
	}//-- End Function
	
	internal void UpdateCamera()
	{
		transform.position = target.position;
		
		if(GameManager.Instance.PlayerController != null)
		{
			yDelta = (transform.position.y - GameManager.Instance.PlayerController.PlayerCenterPos.y) * camTiltAngle / 90f;
			// Unlike LateUpdate, this aims at the player object's position with no tilt or shake.
			lookPos = GameManager.Instance.PlayerGO.transform.position;
			transform.LookAt(lookPos);
		}//-- End if
	}//-- End Function
	
	public Vector3 GetLookPos()
	{
		return GameManager.Instance.PlayerController.PlayerCenterPos + new Vector3(0f, yDelta, 0f) + shakeVector;
	}//-- End Function

	void UpdateShake()
	{
		// Each axis is drawn from 0 up to its magnitude, so the offset is never negative.
		shakeVector = new Vector3(	Random.Range(0f, shakeMagnitude.x),
									Random.Range(0f, shakeMagnitude.y),
									Random.Range(0f, shakeMagnitude.z));
	}//-- End Function
	
	internal void Shake(Vector3 shakeMagnitude)
	{
		// This overload has no end time and keeps shaking until StopShaking is called.
		this.shakeMagnitude = shakeMagnitude;
		shake = true;
	}//-- End Function
	
	void Shake(float duration)
	{
		shakeMagnitude = new Vector3(0.1f, 0.1f, 0.1f);
		shake = true;
		// Uses a fixed magnitude of 0.1 on every axis and schedules the stop after the given
		// number of seconds.
		Invoke("StopShaking", duration);
	}//-- End Function

	internal void StopShaking()
	{
		CancelInvoke("StopShaking");
		shakeVector = Vector3.zero;
		shake = false;
	}//-- End Function
		
	void Reset()
	{
		CancelInvoke("StopShaking");
		StopShaking();
	}//-- End Function
	
}//-- End Class
