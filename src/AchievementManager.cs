/*
 * Keeps the objective list and its earned flags, which load from PlayerPrefs the first time
 * Achievements is read. Every change goes through SetAchievement, which saves the flag, adds it to
 * or drops it from this run's list, and moves the StatsManager multiplier by one.
 * GameManager.EndGame calls UpdateAchievements, which compares the run's counters with fixed
 * thresholds. The run list empties whenever GameManager swaps in a new counters object.
 */
using UnityEngine;
using System.Collections.Generic;

// The objectives, in the order ObjectivesTypes names them. Earned ones are kept in PlayerPrefs
// ("achievement{i}Earned") and each one adds 1 to the lifetime multiplier of StatsManager.
public class AchievementManager : MonoBehaviour
{
	private static AchievementManager instance = null;

	public static AchievementManager Instance
	{
		get
		{
			// Looks up a scene instance first; only if none exists is a new object made and kept
			// across scene loads.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(AchievementManager)) as AchievementManager;
			}
			if (instance == null)
			{
				GameObject achievementsMan = new GameObject("AchievementManager");
				instance = achievementsMan.AddComponent(typeof(AchievementManager)) as AchievementManager;
				DontDestroyOnLoad(achievementsMan);
			}
			// Runs on each access, but CreditMultiplier does work only when a StatsManager it has
			// not credited yet appears.
			instance.CreditMultiplier();
			return instance;
		}
	}

	public int CoinsPurchased = 0;

	/// <summary>
	/// Built lazily by the Achievements getter; read it through that property so the array and
	/// saved flags are loaded.
	/// </summary>
	AchievementMgr[] achievements = null;
	List<AchievementMgr> recentAchievements = new List<AchievementMgr>();
	DataForAchievementsProgress recentRun = null;
	StatsManager creditedStats = null;

	public AchievementMgr[] Achievements
	{
		get
		{
			if (achievements == null)
			{
				achievements = new AchievementMgr[] {
					new AchievementMgr("Jumper", "Jump 25 times in one run"),
					new AchievementMgr("Dasher", "Use a Ninja Dash Powerup"),
					new AchievementMgr("Sure Foot", "Run 1,000 meters without tripping"),
					new AchievementMgr("Turner", "Make 20 turns in one run"),
					new AchievementMgr("Starless", "Run 1,000 meters without collecting any stars"),
					new AchievementMgr("Slider", "Slide 100 meters in one run"),
					new AchievementMgr("Vase Hunter", "Break 5 vases with ninja stars in one run"),
					new AchievementMgr("Stumbler", "Trip 3 times without dying"),
					new AchievementMgr("One Way", "Turn the same way at 3 Tees in a row"),
					new AchievementMgr("Starless II", "Run 2,000 meters without collecting any stars"),
					new AchievementMgr("Winged", "Use Ninja Wings 2 times in one run"),
					new AchievementMgr("Vase Crasher", "Crash through 3 vases without dying"),
					new AchievementMgr("Vortex Master", "Fully Upgrade Vortex Powerup"),
					new AchievementMgr("Sure Foot II", "Run 4,000 meters without tripping"),
					new AchievementMgr("Shadow Master", "Fully Upgrade Shadow Form Powerup"),
					new AchievementMgr("Starless III", "Run 4,000 meters without collecting any stars"),
					new AchievementMgr("Helmet Master", "Fully Upgrade Golden Helmet Powerup"),
					new AchievementMgr("Runner Master", "Fully Upgrade Ninja Sprint Powerup"),
					new AchievementMgr("Starless IV", "Run 8,000 meters without collecting any stars"),
					new AchievementMgr("Collector Master", "Fully Upgrade Ninja Stars Powerup"),
					new AchievementMgr("Starless V", "Run 10,000 meters without collecting any stars"),
					new AchievementMgr("Sure Foot III", "Run 16,000 meters without tripping"),
					new AchievementMgr("SECRET MULTIPLIER", "Turn the same way at 7 Tees in a row")
				};
				for (int i = 0; i < achievements.Length; i++)
				{
					// Only a stored 1 counts as earned; a missing key reads as 0, so for example
					// index 3, Turner, uses "achievement3Earned" and starts unearned.
					achievements[i].Earned = PlayerPrefs.GetInt("achievement" + i + "Earned", 0) == 1;
				}
			}
			return achievements;
		}
	}

	// This run's objectives: GameManager makes new DataForAchievementsProgress counters for each run.
	List<AchievementMgr> RecentAchievements
	{
		get
		{
			// Compared by reference: after StartLevel assigns new counters, the next read clears
			// the list. With no GameManager the list is kept.
			if (GameManager.Instance != null && recentRun != GameManager.Instance.DataForAchievementsProgress)
			{
				recentRun = GameManager.Instance.DataForAchievementsProgress;
				recentAchievements.Clear();
			}
			return recentAchievements;
		}
	}

	public bool achievemntWasEarned
	{
		get { return RecentAchievements.Count > 0; }
	}

	public AchievementMgr[] GetRecentAchievments()
	{
		return RecentAchievements.ToArray();
	}

	public void SetAchievmentCompleted(string achievement)
	{
		for (int i = 0; i < Achievements.Length; i++)
		{
			// Matches on Description, not Name, so callers must pass the menu text; text that
			// matches nothing changes nothing.
			if (achievements[i].Description == achievement)
			{
				SetAchievement(i, true);
			}
		}
	}

	// Checks the objectives that count this run's progress.
	public void UpdateAchievements()
	{
		// Only the run counters are checked here; the distance and upgrade objectives are not.
		// Each index comes from ObjectivesTypes cast to int.
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfJumps >= 25)
		{
			SetAchievement((int)ObjectivesTypes.Jumps, true);
		}
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfTurns >= 20)
		{
			SetAchievement((int)ObjectivesTypes.Turns, true);
		}
		if (GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide >= 100)
		{
			SetAchievement((int)ObjectivesTypes.Slide, true);
		}
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfVaseBreak >= 5)
		{
			SetAchievement((int)ObjectivesTypes.VaseBreak, true);
		}
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying >= 3)
		{
			SetAchievement((int)ObjectivesTypes.TripsWithoutDying, true);
		}
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfResurrectionUsed >= 2)
		{
			SetAchievement((int)ObjectivesTypes.Resurrections, true);
		}
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying >= 3)
		{
			SetAchievement((int)ObjectivesTypes.VaseCrashWithoutDying, true);
		}
		CheckTeeTurnObjectives();
	}

	public void CheckTeeTurnObjectives()
	{
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns >= 3)
		{
			SetAchievement((int)ObjectivesTypes.TeeTurns, true);
		}
		// Both checks run, so seven T turns earns One Way and the secret objective in the same
		// call.
		if (GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns >= 7)
		{
			SetAchievement((int)ObjectivesTypes.SecretMultiplier, true);
		}
	}

	public void SetAchievement(int index, bool earned)
	{
		// Reading Achievements loads the array before the field is used below; an unchanged flag
		// returns early, so repeated checks add nothing.
		if (Achievements[index].Earned == earned)
		{
			return;
		}
		// Credits first, while the flag is still unchanged, so a newly found StatsManager doesn't
		// get this objective from the loop and again below.
		CreditMultiplier();
		achievements[index].Earned = earned;
		PlayerPrefs.SetInt("achievement" + index + "Earned", earned ? 1 : 0);
		PlayerPrefs.Save();

		if (earned)
		{
			RecentAchievements.Add(achievements[index]);
			// With no StatsManager yet, only the flag changes; CreditMultiplier counts it from the
			// flag later.
			if (creditedStats != null)
			{
				creditedStats.IncreaseMutiplyer(1);
			}
		}
		else
		{
			RecentAchievements.Remove(achievements[index]);
			if (creditedStats != null)
			{
				creditedStats.DecreaseMutiplyer(1);
			}
		}
	}

	public void ResetAllAchievementsToUnEarned()
	{
		for (int i = 0; i < Achievements.Length; i++)
		{
			// Objectives already unearned return early, so the multiplier drops by one for each
			// earned one.
			SetAchievement(i, false);
		}
	}

	// Gives the StatsManager in use one multiplier point for each objective earned before it was found.
	void CreditMultiplier()
	{
		// For example, with three objectives earned, the first StatsManager seen gets +3 once; a
		// different instance later gets its own +3.
		if (StatsManager.Instance != null && creditedStats != StatsManager.Instance)
		{
			creditedStats = StatsManager.Instance;
			for (int i = 0; i < Achievements.Length; i++)
			{
				if (achievements[i].Earned)
				{
					creditedStats.IncreaseMutiplyer(1);
				}
			}
		}
	}
}
