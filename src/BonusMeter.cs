/*
 * Tracks a bonus meter that fills in steps. Each time it fills, it pays the current level's bonus
 * score to the game and shows it on the HUD, then moves up one level. ResetMeterLevel returns to
 * the first level, clears the fill streak and empties the meter.
 */
using UnityEngine;

public class BonusMeter : MonoBehaviour {

	private static BonusMeter instance;
	
	public MeterLevel[] meterLevels; // all the possible level of meters
	
	
	private MeterLevel currentLevel;
	private int meterLevelIndex;
	private int meterFillStreak; // number of time the meter was filled over and over
	
	public int meterValue;
    private int meterMaxValue = 100;

    /// <summary>
    /// The singleton is found by the GameObject name "BonusMeter". It is null if no such object
    /// exists.
    /// </summary>
    public static BonusMeter Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = GameObject.Find("BonusMeter");
				
				if (go != null)
					instance = go.GetComponent<BonusMeter>();
			}
			
			return instance;
		}
	}
	
	public int MeterFillStreak
	{
		get { return this.meterFillStreak; }
	}
	
	public string CurrentLevelName
	{
		get { return this.currentLevel.name; }
	}
	
	public int MeterFilledValue
	{
		get { return this.meterValue; }
	}
	
	public int MeterMaxValue
	{
		get { return this.meterMaxValue; }
		// Zero or negative values are ignored, so the meter's maximum stays positive.
		set { if (value > 0) meterMaxValue = value; }
	}
	// Use this for initialization
	void Start () {
		// meterLevels must hold at least one entry before Start runs. CurrentLevelName reads
		// currentLevel.
		currentLevel = meterLevels[0];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region public methods
	
	public void FillMeter(int amount = 1)
	{
		meterValue += amount;
		
		// With a maximum of 100, a value of 95 and an amount of 10, the value reaches 105, drops
		// to 5 and triggers a fill. OnMeterFilled then sets it to 0. At most one fill happens per
		// call.
		if (meterValue >= meterMaxValue)
		{
			meterValue -= meterMaxValue;
			OnMeterFilled();
		}
	}
	
	private void EmptyMeter()
	{
		meterValue = 0;
	}
	
	public void ResetMeterLevel()
	{
		if (meterLevels != null && meterLevels.Length > 0)
		{
			currentLevel = meterLevels[0];
			meterLevelIndex = 0;
		}
		
		meterFillStreak = 0;
		EmptyMeter();
        MenuManager.Instance.hudRef.ResetMeter();
	}
	
	private void UpgradeMeterLevel()
	{
		// At the last level the level stays put, but later fills still pay its bonus.
		if (meterLevels == null || meterLevels.Length == 0 || meterLevelIndex == meterLevels.Length - 1)
			return;
		
		currentLevel = meterLevels[++meterLevelIndex];
	}
	
	#endregion
	
	#region event handlers
	
	private void OnMeterFilled()
	{
		// empty the meter currently
		EmptyMeter();
		
		meterFillStreak++;
		
		// The bonus is paid before the upgrade, so the first fill pays meterLevels[0].bonusValue.
		GameManager.Instance.AddBonusScore(currentLevel.bonusValue);
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.hudRef.ShowBonusScore(currentLevel.bonusValue);
        }
		UpgradeMeterLevel();
	}
	
	#endregion

	[System.Serializable]
	public class MeterLevel
	{
		public string name;
		public int bonusValue;
	}
}
