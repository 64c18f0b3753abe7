/*
 * Shifts a segment's listed objects by the generator's current height variation when it wakes, and
 * keeps spawned items and the gap filler in step with that offset. Awake stores the variation in
 * deltaHeight, the two fill-gap methods pass height pairs to AdjustableFillGap, and
 * GetPositionAhead adds the live variation to the base position.
 */
using UnityEngine;

/// <summary>
/// Segment with adjustable height. 
/// <remarks>
/// Used in segments with obstacles
/// </remarks>
/// </summary>
public class VariableHeightSegment : Segment {
	
	//Transform to be moved by height variation
	public Transform[] objectsToBeMoved;
	
	//Ref to first segment in a series of continous segments of same type
	public VariableHeightSegment beginContinousSegment;
	
	//Whether this is the last segment in a series of continous segments of same type
	public bool isEndContinousSegment;
	
	//ref to fill gap 
	public AdjustableFillGap adjustableFillGap;
	
	//delta height value
	int deltaHeight;
	
	/// <summary>
	/// Awake runs before Start, so the objects are already moved when base setup runs. Each
	/// non-null entry shifts by the variation: 3 lifts it 3 units, -2 lowers it 2. If no entry is
	/// non-null, deltaHeight stays 0.
	/// </summary>
	void Awake ()
	{
		if(objectsToBeMoved!=null && objectsToBeMoved.Length>0)
		{
			foreach (var obj in objectsToBeMoved)
			{
				if(obj!=null)
				{
					//adjust their position
					deltaHeight = SegmentsGenerator.Instance.CurrentHeightVariation;
					obj.position += Vector3.up*deltaHeight;
				}
			}
		}
	}
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start ();
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Raised when the players passes the pivot trigger
	/// </summary>
	protected override void InPivotTrigger ()
	{
		base.InPivotTrigger ();
	}
	
	/// <summary>
	/// Adjusts the fill gap .
	/// </summary>
	/// <param name='previousDeltaHeight'>
	/// Previous delta height.
	/// </param>
	/// <param name='currentDeltaHeight'>
	/// Current delta height.
	/// </param>
	public void AdjustFillGap (int previousDeltaHeight, int currentDeltaHeight)
	{
		if(adjustableFillGap!=null)
		{
			adjustableFillGap.MakeAdjustment(previousDeltaHeight,currentDeltaHeight);
		}
	}
	/// <summary>
	/// Adjusts the Ending  fill gap .
	/// </summary>
	/// <param name='currentDeltaHeight'>
	/// Current delta height.
	/// </param>
	public void AdjustEndFillGap(int currentDeltaHeight)
	{
		if(adjustableFillGap!=null)
		{
			adjustableFillGap.MakeAdjustment(deltaHeight,currentDeltaHeight);
		}
	}
	/// <summary>
	/// Gets the position ahead.  this overriden sets the position with the new delta height.
	/// </summary>
	/// <returns>
	/// The position ahead.
	/// </returns>
	/// <param name='item'>
	/// Item.
	/// </param>
	public override Vector3 GetPositionAhead (InteractiveItem item)
	{
		// Reads the generator's variation at call time, not the stored deltaHeight, so the two
		// differ if the variation changed after this segment woke.
		Vector3 itemPos = base.GetPositionAhead (item);
		itemPos += new Vector3(0, SegmentsGenerator.Instance.CurrentHeightVariation,0);
		
		return itemPos;
	}
}
