/*
 * Steers coins around an obstacle. A coin entering the trigger on the coin layer is told to keep
 * the left or the right lane, depending on avoidanceType. Other objects, and objects without a
 * Coin component, are ignored.
 */
using UnityEngine;

public class CoinObstacleTrigger : MonoBehaviour {
    public ObstacleAvoidanceType avoidanceType;
    public enum ObstacleAvoidanceType
    {
        MoveLeft,
        MoveRight
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        //Coin
        if (other.gameObject.layer == 14)
        {
            Coin coin = other.GetComponent<Coin>();
            if (coin != null)
            {
                if (avoidanceType == ObstacleAvoidanceType.MoveLeft)
                {
                    coin.KeepLeftLane();
                }
                else if (avoidanceType == ObstacleAvoidanceType.MoveRight)
                {
                    coin.KeepRightLane();
                }
            }
        }
    }

}
