/*
 * At a bridge end, steers layer 14 coins onto a curve chosen by their defaultPath. Left coins only
 * get KeepLeftLane, Right coins follow leftToRight, and all others follow leftToCenter. A steered
 * coin is parented to a curve point and placed itemHeight above it.
 */
using UnityEngine;

public class LeftBridgeEndCoinCurve : MonoBehaviour{

	public Transform[] leftToCenter;
	public Transform[] leftToRight;
	private Transform[] curvePoints;

	private int currentPointIndex;

	void Start()
	{
		if(leftToCenter != null && leftToCenter.Length > 1)
			currentPointIndex = leftToCenter.Length - 1;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter( Collider other ){
		if( other.gameObject.layer == 14 ){

			Coin coinComp = other.GetComponent<Coin>();

			var availablePath = coinComp.defaultPath;
			if(availablePath == AvailablePath.AvailablePathEnum.Left)
			{
				other.GetComponent<Coin>().KeepLeftLane();
				return;
			}else if(availablePath == AvailablePath.AvailablePathEnum.Right)
				curvePoints = leftToRight;
			else
				curvePoints = leftToCenter;

			Transform newPosition = GetPosition();

			// Parenting makes the coin move with the point, and disablePositionUpdates is set
			// before the coin is placed.
			other.gameObject.transform.parent = newPosition;

			coinComp.disablePositionUpdates = true;

			other.gameObject.transform.localPosition = new Vector3(0,coinComp.itemHeight,0);

		}
		
	}

	/// <summary>
	/// Steps back before reading, so starting from the last index the first coin gets the
	/// second-to-last point: with four points the order is 2, 1, 0, 3. One index is shared by both
	/// curves.
	/// </summary>
	Transform GetPosition()
	{
		if(curvePoints == null)
			Debug.LogError("Curve Points not selected before we use them");

		currentPointIndex--;
		
		if(currentPointIndex < 0)
			currentPointIndex = curvePoints.Length - 1;

		return curvePoints[currentPointIndex];
	}
}
