/*
 * Turns the main camera 90 degrees around the point where the player entered this trigger,
 * spreading the turn over frames. Left turns rotate negatively about the world up axis; Right and
 * LeftOrRight rotate positively.
 */
using UnityEngine;

public class Turn : MonoBehaviour
{
		public enum TurningDirection
		{
				Left,
				Right,
				LeftOrRight}
		;

		public TurningDirection turningDirection;
		private bool doRotation = false;
		private Vector3 pivot;
		private float turnedAngle;
	
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (doRotation) {
						// At 20 degrees per second the turn takes 4.5 s; the clamp makes the final
						// step land exactly on 90.
						float step = Mathf.Clamp (20 * Time.deltaTime, 0, 90 - turnedAngle);
						turnedAngle += step;
						doRotation = turnedAngle < 90;
						Camera.main.transform.RotateAround (pivot, Vector3.up, turningDirection == TurningDirection.Left ? -step : step);
				}
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						doRotation = true;
						// Re-entering restarts a full 90-degree turn from the new position.
						turnedAngle = 0;
						pivot = other.transform.position;
				}
		}
}
