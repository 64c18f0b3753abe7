using UnityEngine;

public class StartSegment : Segment
{
    public Transform playerSpawnPoint;

    public StartSegment alternativeStartSegmentForRoot;
    
	protected override void Start()
	{
        base.Start();
	}
	
	// Update is called once per frame
	protected override void Update()
	{
        base.Update();
	}
}
