using UnityEngine;

public class RecurringObstacleSegment : RecurringSegment 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
