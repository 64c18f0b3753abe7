/*
 * Repositions, rotates and rescales this gap filler from the height change between the previous
 * and current segments, so it lines up with both neighbours. Start reads the two height variations
 * from SegmentsGenerator once, unless adjustAtStart is off, and then runs the base FillGap setup.
 * MakeAdjustment copies one entry of settings onto the local transform.
 */
using UnityEngine;

/// <summary>
/// A fillgap that can be adjusted based on pervious segment
/// and next segment to avoid misalignment
/// </summary>
public class AdjustableFillGap : FillGap
{
	/// <summary>
	/// Indexed by case: 0 for no height change, 1 and 2 for a rise of one or two, 3 and 4 for a
	/// drop of one or two; it needs at least five entries to cover every case.
	/// </summary>
	public AdjustmentSettings[] settings;
    public bool adjustAtStart = true;
    
	#region Unity

	protected override void Start ()
	{
        if (adjustAtStart)
        {
            // Adjustment runs before base.Start, which only touches renderer state.
            MakeAdjustment(SegmentsGenerator.Instance.PrevHeightVariation,
                                   SegmentsGenerator.Instance.CurrentHeightVariation);
        }
	    
        base.Start();
	}

    #endregion
	
	#region custom
	
	/// <summary>
	/// Example: prev 2 and current 0 give a difference of 2 with current lower, so settings[4] is
	/// applied. A difference above 2 matches no branch and leaves the transform as it was.
	/// </summary>
	internal void  MakeAdjustment(int prevDeltaHeight, int currentDeltaHeight)
	{
	    if (currentDeltaHeight != prevDeltaHeight)
	    {
	        int heightDifference = Mathf.Abs(currentDeltaHeight - prevDeltaHeight);

	        if (currentDeltaHeight < prevDeltaHeight)
	        {
	            if (heightDifference <= 1)
	            {
	                transform.localEulerAngles = settings[3].rotation;
	                transform.localPosition = settings[3].position;
	                transform.localScale = settings[3].scale;
	            }
	            else if (heightDifference > 1 && heightDifference <= 2)
	            {
	                transform.localEulerAngles = settings[4].rotation;
	                transform.localPosition = settings[4].position;
	                transform.localScale = settings[4].scale;
	            }
	        }
	        else
	        {
	            if (heightDifference <= 1)
	            {
	                transform.localEulerAngles = settings[1].rotation;
	                transform.localPosition = settings[1].position;
	                transform.localScale = settings[1].scale;
	            }
	            else if (heightDifference > 1 && heightDifference <= 2)
	            {
	                transform.localEulerAngles = settings[2].rotation;
	                transform.localPosition = settings[2].position;
	                transform.localScale = settings[2].scale;
	            }
	        }
	    }
	    else
	    {
	        transform.localEulerAngles = settings[0].rotation;
	        transform.localPosition = settings[0].position;
	        transform.localScale = settings[0].scale;
	    }
	}
	
	#endregion
	
	/// <summary>
	/// Serializable so entries can be edited in the Inspector; name is not read by MakeAdjustment.
	/// </summary>
	[System.Serializable]
	public class AdjustmentSettings
	{
	    public string name;
	    public Vector3 position;
	    public Vector3 rotation;
	    public Vector3 scale;
	}
}
