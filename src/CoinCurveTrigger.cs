/*
 * When an object on layer 14 enters the trigger, moves it onto the next point of curvePoints and
 * widens its sphere collider to radius 2. The points are walked from last to first and wrap
 * around. Objects already parented to the previous segment are skipped.
 */
using UnityEngine;
using System;

public class CoinCurveTrigger : MonoBehaviour {

	public Transform[] curvePoints;
	private int currentPointIndex;
	public bool enableRandom;

	private Vector3 fwdVec;

	private Transform parent;

	void Start()
	{
		currentPointIndex = curvePoints.Length - 1;
		
		if(transform.parent.GetComponent<Segment>().SegmentNode.Parent != null)
		{
			// Remembered so that coins belonging to the preceding segment pass through untouched.
			parent = transform.parent.GetComponent<Segment>().SegmentNode.Parent.GetData().gameObject.transform;
		}

		// Lifts every curve point 0.6 up once at start. At least two points are needed, since the
		// first two give the curve's axis.
		foreach(Transform curvePoint in curvePoints)
		{
			curvePoint.position += Vector3.up * 0.6f;
		}

		fwdVec = curvePoints[1].position - curvePoints[0].position;
		fwdVec.Normalize();
	}

	 void Update () {
	
	}

	SphereCollider CoinCollider;

	void OnTriggerEnter( Collider other ){

		if( other.gameObject.layer == 14 ){
			if(parent != null && other.gameObject.transform.parent == parent)
			{
				return;
			}
			
			Vector3 newPosition = GetPosition();

			// On a curve running along x, only x and y are copied and the coin keeps its z;
			// otherwise y and z are copied and x is kept.
			if (Mathf.Abs(fwdVec.x) > Mathf.Abs(fwdVec.z))
				other.gameObject.transform.position = new Vector3(newPosition.x, newPosition.y, other.gameObject.transform.position.z);
			else
				other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, newPosition.y, newPosition.z);


			CoinCollider = other.gameObject.GetComponent<SphereCollider>();
			
			if(CoinCollider)
				CoinCollider.radius = 2;
		}
	}

	/// <summary>
	/// Returns the current point, then steps back: with three points the order is 2, 1, 0, 2, and
	/// so on.
	/// </summary>
	Vector3 GetPosition()
	{
		Vector3 ret = curvePoints[currentPointIndex].position;

		currentPointIndex--;

		if(currentPointIndex < 0)
			currentPointIndex = curvePoints.Length - 1;

		return ret;
	}
}
