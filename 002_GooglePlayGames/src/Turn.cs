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
	
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (doRotation) {
						Camera.main.transform.RotateAround (pivot, Vector3.up, 20 * Time.deltaTime);
				}
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						doRotation = true;
						pivot = other.transform.position;
				}
		}
}
