using UnityEngine;

/// <summary>
/// The counters of one run that the objectives are checked against; GameManager makes a new one at each run.
/// </summary>
public class DataForAchievementsProgress {
	public float TripStartDistance;
	public int NumberOfTripsWithoutDying;
	public int NumberOfCrashInBreakableObstacleWithoutDying;
	public int NumberOfVaseBreak;
	public int NumberOfTurns;
	public int NumberOfTTurns;
	public Segment.TurnDirections previouseTeeTurnDirection = Segment.TurnDirections.None;
	public int NumberOfResurrectionUsed;
	public float DistanceOfSlide;
	public int NumberOfJumps;
}
