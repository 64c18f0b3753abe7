/*
 * Redirects coins that reach the end of a right-side bridge. A coin whose default path is Right
 * keeps the right lane. Any other coin is attached to the next point of the right-to-center or
 * right-to-left curve and stops updating its own position. Points are handed out one per coin,
 * from the end of the array backwards, and wrap around.
 */
using UnityEngine;

public class RightBridgeEndCoinCurve : MonoBehaviour {

    public Transform[] rightToCenter;
    public Transform[] rightToLeft;

    private Transform[] curvePoints;
    private int currentPointIndex;

	// Use this for initialization
	void Start () 
    {
        // With 4 points the index starts at 3. GetPosition decrements before it reads, so coins
        // get points 2, 1, 0, then 3 again. The wrap uses the length of whichever curve is
        // currently selected.
        if (rightToCenter != null && rightToCenter.Length > 1)
        {
            currentPointIndex = rightToCenter.Length - 1; 
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnTriggerEnter(Collider other)
    {
        //Coin
        if (other.gameObject.layer == 14)
        {
            Coin coin = other.GetComponent<Coin>();
            AvailablePath.AvailablePathEnum _path = coin.defaultPath;
            // The switch picks the curve from the coin's default path, and the curve stays
            // selected for the coins that follow.
            switch (_path)
            {
                case AvailablePath.AvailablePathEnum.Right:
                    other.GetComponent<Coin>().KeepRightLane();
                    break;
                case AvailablePath.AvailablePathEnum.Left:
                    curvePoints = rightToLeft;
                    break;
                default:
                    curvePoints = rightToCenter;
                    break;
            }

            if (_path != AvailablePath.AvailablePathEnum.Right)
            {
                // Parenting the coin to the point and setting its local position puts it on the
                // curve at its own item height. Disabling position updates keeps the coin from
                // moving itself off the point.
                Transform posToMove = GetPosition();
                other.gameObject.transform.parent = posToMove;
                coin.disablePositionUpdates = true;
                other.gameObject.transform.localPosition = new Vector3(0, coin.itemHeight, 0);
            }
        }
    }

    Transform GetPosition()
    {
        if (curvePoints == null)
        {
            Debug.LogError("Curve Points not selected before we use them");
        }

        currentPointIndex--;

        if (currentPointIndex < 0 || currentPointIndex >= curvePoints.Length)
        {
            currentPointIndex = curvePoints.Length - 1;
        }

        return curvePoints[currentPointIndex];
    }
}
