/*
 * Keeps the player's lifetime stats in memory and persists them in PlayerPrefs under fixed keys.
 * GetStatsFromPlayerPrefs loads every value and SaveStatsToPlayerPrefs writes them all back. The
 * Update and Increase methods change memory only, so their changes are lost unless a save follows,
 * while DecreaseGoldCoins saves gold at once. The score multiplier starts at 10 and is never
 * stored.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour
{

    private static StatsManager instance;
    
    private int totalGamesPlayed;
    private int totalDistanceCovered;
    private int totalGoldCoins;
    private int highestScore;
    private int longestRun;
    private int mostCoinsPicked;
    private long totalScores;
    int multiplier = 10;

    /// <summary>
    /// Found by the scene object name StatsManager and cached; null while no such object exists.
    /// </summary>
    public static StatsManager Instance
    {
        get
        {
            if (instance == null && GameObject.Find("StatsManager") != null)
            {
                instance = GameObject.Find("StatsManager").GetComponent<StatsManager>();
            }
            return instance;
        }
    }

    public int TotalDistanceCovered
    {
        get { return totalDistanceCovered; }
    }
    
    public int TotalGoldCoins
    {
        get { return totalGoldCoins; }
    }
    public int TotalGamesPlayed
    {
        get { return totalGamesPlayed; }
    }

    public int LongestRun
    {
        get { return longestRun; }
    }
    public int HighestScore
    {
        get { return highestScore; }
    }
    public int MostCoinsPicked
    {
        get { return mostCoinsPicked; }
    }

    public long TotalScores
    {
        get { return totalScores; }
    }

    internal void GetStatsFromPlayerPrefs()
    {
        GetGoldFromPlayerPrefs();
        GetTotalDistanceCoveredFromPlayerPrefs();
        GetTotalGamesPlayed();
        GetMostCoinsPickedFromPlayerPrefs();
        GetHighScoreFromPlayerPrefs();
        GetLongestRunFromPlayerPrefs();
        GetTotalScoresFromPlayerPrefs();
        
    }
    internal void SaveStatsToPlayerPrefs()
    {
        SaveGoldToPlayerPrefs();
        SaveTotalDistanceCoveredToPlayerPrefs();
        SaveTotalGamesPlayed();
        SaveMostCoinsPickedToPlayerPrefs();
        SaveHighScoreToPlayerPrefs();
        SaveLongestRunToPlayerPrefs();
        SaveTotalScoresToPlayerPrefs();
        
    }
	
	public void DecreaseGoldCoins(int val)
	{
		// The amount is not checked against the current total, so the result can go below zero.
		totalGoldCoins -= val;
        SaveGoldToPlayerPrefs();
	}
	
	/// <summary>
	/// Not saved here; a later SaveGoldToPlayerPrefs or SaveStatsToPlayerPrefs persists it.
	/// </summary>
	internal void UpdateTotalGold(int coinsCollected)
	{
		totalGoldCoins += coinsCollected;
	}

    internal void UpdateMostCoinsPicked(int coinsCollected)
    {
        // Keeps the best single-run coin count; equal or lower values leave it unchanged.
        if (mostCoinsPicked < coinsCollected)
        {
            mostCoinsPicked = coinsCollected;
        }
    }

    internal void GetGoldFromPlayerPrefs()
    {
        // A missing key reads as 0, the same result as the HasKey fallbacks in the other loaders.
        totalGoldCoins = PlayerPrefs.GetInt("totalCoins", 0);

    }

    internal void SaveGoldToPlayerPrefs()
    {
        PlayerPrefs.SetInt("totalCoins", totalGoldCoins);
        PlayerPrefs.Save();
    }

   

    internal void GetMostCoinsPickedFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("mostCoins"))
        {
            mostCoinsPicked = PlayerPrefs.GetInt("mostCoins");
        }
        else
        {
            mostCoinsPicked = 0;
        }

    }

    internal void SaveMostCoinsPickedToPlayerPrefs()
    {
        PlayerPrefs.SetInt("mostCoins", mostCoinsPicked);
        PlayerPrefs.Save();
    }

    public void IncreaseTotalScore(int scoreToAdd)
    {
        totalScores += scoreToAdd;   
    }
    internal void GetTotalScoresFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("totalScores"))
        {
            // The total is stored as a string because it is a long and PlayerPrefs integers are
            // 32-bit; long.Parse throws on a stored value that is not a valid number.
            totalScores = long.Parse( PlayerPrefs.GetString("totalScores"));
        }
        else
        {
            totalScores = 0;
        }

    }

    internal void SaveTotalScoresToPlayerPrefs()
    {
        PlayerPrefs.SetString("totalScores", totalScores.ToString());
        PlayerPrefs.Save();
    }


    internal void UpdateHighScore(int score)
    {
        // Only beating a nonzero record sets HighScoreWasAchived, and the first score ever
        // recorded is taken without it. E.g. with record 0, a score of 500 becomes the record and
        // leaves the flag as it is; 600 then sets it true, and a later 600 or 400 sets it false.
        if(score > highestScore){
            if (highestScore != 0)
                GameManager.Instance.HighScoreWasAchived = true;
            
            highestScore = score;
        }
        else{
            GameManager.Instance.HighScoreWasAchived = false;
        }
    }

    internal void GetHighScoreFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("highScore"))
        {
            highestScore = PlayerPrefs.GetInt("highScore");
        }else{
            highestScore = 0;
        }

    }

    internal void SaveHighScoreToPlayerPrefs()
    {
        PlayerPrefs.SetInt("highScore", highestScore);
        PlayerPrefs.Save();
    }

    internal void UpdateTotalDistanceCovered(int distanceCovered)
    {
        totalDistanceCovered += distanceCovered;
    }

    internal void UpdateLongestRun(int distanceCovered)
    {
        // Keeps the longest single-run distance; equal or shorter runs leave it unchanged.
        if(distanceCovered > longestRun){
            longestRun = distanceCovered;
        }
    }

    internal void GetLongestRunFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("longestRun"))
        {
            longestRun = PlayerPrefs.GetInt("longestRun");
        }
        else
        {
            longestRun = 0;
        }

    }

    internal void SaveLongestRunToPlayerPrefs()
    {
        PlayerPrefs.SetInt("longestRun", longestRun);
        PlayerPrefs.Save();
    }

 

    internal void GetTotalDistanceCoveredFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("totalDistance"))
        {
            totalDistanceCovered = PlayerPrefs.GetInt("totalDistance");
        }else{
            totalDistanceCovered = 0;
        }
    }
    internal void SaveTotalDistanceCoveredToPlayerPrefs()
    {
        PlayerPrefs.SetInt("totalDistance", totalDistanceCovered);
        PlayerPrefs.Save();
    }
    internal void UpdateTotalGamesPlayed(int gamesPlayed)
    {
        // Adds the given count rather than incrementing by one.
        totalGamesPlayed += gamesPlayed;
    }

    internal void GetTotalGamesPlayed()
    {
        if (PlayerPrefs.HasKey("gamesPlayed"))
        {
            totalGamesPlayed = PlayerPrefs.GetInt("gamesPlayed");
        }
        else
        {
            totalGamesPlayed = 0;
        }
    }
    internal void SaveTotalGamesPlayed()
    {
        PlayerPrefs.SetInt("gamesPlayed", totalGamesPlayed);
        PlayerPrefs.Save();
    }
    public int Multiplier
    {
        get { return multiplier; }
    }
    /// <summary>
    /// The multiplier has no bounds in either direction.
    /// </summary>
    public void IncreaseMutiplyer(int Val)
    {
        multiplier += Val;
    }
    public void DecreaseMutiplyer(int Val)
    {
        multiplier -= Val;
    }
}
