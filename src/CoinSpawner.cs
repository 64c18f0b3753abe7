/*
 * Spawns coins in batches along the track. It picks coin prefabs from a repeating combo that
 * belongs to the current coin level. When the distance passes the generation threshold it builds
 * batchCount full combo cycles and hands them to SegmentsGenerator to place at leaves. As distance
 * grows, UpdateCoinLevel moves the spawner from Level1 to Level2 sooner the more CoinsValue
 * power-up purchases the player has. The property setter swaps combos and restarts them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CoinSpawner : Spawner
{
    public InteractiveItem yellowCoin;
    public InteractiveItem redCoin;
    public InteractiveItem blueCoin;
    public CoinsCombo Level1Combo; 
    public CoinsCombo Level2Combo;
    public CoinsCombo Level3Combo;

    float distanceToChangeCoinLevel = 4000.0f;
    float lastCoinChangeDistance;

    CoinsCombo currentCombo;
    CoinSpawnerLevels coinSpawnerLevel;

    [Serializable]
    public class CoinsCombo
    {
        /// <summary>
        /// The combo must not be empty, because GetNextCoinType indexes it directly.
        /// </summary>
        public CoinTypes[] combo;
        public enum CoinTypes
        {
            YellowCoin,
            RedCoin,
            BlueBlue
        }

        int currentIndex;
        public int batchCount = 5;

        public CoinTypes GetNextCoinType()
        {
            // The index cycles through the combo. For [Yellow, Red, Yellow] the calls return
            // Yellow, Red, Yellow, then start again at Yellow.
            CoinTypes toReturn = combo[currentIndex++];
            if (currentIndex > combo.Length - 1)
            {
                currentIndex = 0;
            }
            return toReturn;
        }

        public void Reset()
        {
            currentIndex = 0;
        }
    }
    public enum CoinSpawnerLevels
    {
        Level1, Level2, Level3
    }

    public CoinSpawnerLevels CoinSpawnerLevel
    {
        get
        {
            return coinSpawnerLevel;
        }
        // Setting the level also selects that level's combo and restarts it from its first entry.
        set
        {
            coinSpawnerLevel = value;
            switch (value)
            {
                case CoinSpawnerLevels.Level1:
                    currentCombo = Level1Combo;
                    currentCombo.Reset();
                    break;

                case CoinSpawnerLevels.Level2:
                    currentCombo = Level2Combo;
                    currentCombo.Reset();
                    break;

                case CoinSpawnerLevels.Level3:
                    currentCombo = Level3Combo;
                    currentCombo.Reset();
                    break;
            }
        }
    }

	public override void Init(float distance)
	{
        // This assigns the backing field, not the property, so Level1Combo is not reset here.
        coinSpawnerLevel = CoinSpawnerLevels.Level1;
        lastCoinChangeDistance = 0;
        currentCombo = Level1Combo;
		base.Init(distance);
        
	}
	
	
	public override void Update(float currentDistance)
	{
        // Every Update overload routes to the three-argument version with a freshly drawn coin.
        // Each call therefore moves the combo forward one entry, even when no batch is built.
        Update(currentDistance,GetNextCoin());
	}

	public override void Update (float currentDistance, InteractiveItem[] listToChooseFrom)
	{
		Update(currentDistance, GetNextCoin());
	}
	
	public override void Update (float currentDistance, InteractiveItem itemToSpawn)
	{
		if (itemToSpawn == null)
			return;
		
		if(currentDistance > LastGenerationDistance + GenerationDistance)
		{
            // With batchCount 5 and a combo of 3 entries the batch holds 15 coins, in combo order.
            InteractiveItem[] list = new InteractiveItem[currentCombo.batchCount * currentCombo.combo.Length];
            for (int i = 0; i < currentCombo.batchCount * currentCombo.combo.Length; i++)
            {
                list[i] = GetNextCoin();
            }
            SegmentsGenerator.Instance.GenerateCoinsAtLeaves(list);
			UpdateGenerationDistance(currentDistance);
            // LastGenerationDistance is pushed forward by 1.5 per batch entry count. With
            // batchCount 5 that is 7.5, which spaces out the next batch.
            LastGenerationDistance += currentCombo.batchCount * 1.5f;
		}

        UpdateCoinLevel(currentDistance);
	}

    private void UpdateCoinLevel(float currentDistance)
    {
        // UpdateCoinLevel returns straight away once the spawner is at Level3.
        if (CoinSpawnerLevel == CoinSpawnerLevels.Level3)
        {
            return;
        }
        // Each purchase shortens the distance to the first level change. One purchase needs 3000,
        // two need 2500, three 2000, four 1500 and five 1000. With zero purchases or more than
        // five, the level never changes here.
        switch (DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount)
        {
            
            case 0: // base
                {
                    break;
                }
            case 1: // First Upgrade
                {
                    if (CoinSpawnerLevel == CoinSpawnerLevels.Level1)
                    {
                        if (currentDistance > lastCoinChangeDistance + distanceToChangeCoinLevel * 0.75)
                        {
                            // The next reference distance is set just past the current batch,
                            // using the Level1 combo's batchCount. With a change at 2500 and
                            // batchCount 5 it becomes 2507.5.
                            lastCoinChangeDistance = currentDistance + (currentCombo.batchCount * 1.5f);
                            // Only Level1 is checked in every case, so this path only ever moves
                            // the spawner from Level1 to Level2.
                            CoinSpawnerLevel = CoinSpawnerLevel + 1;
                        }
                    }
                    break;
                }
            case 2: // Second Upgrade
                {
                    if (CoinSpawnerLevel == CoinSpawnerLevels.Level1)
                    {
                        if (currentDistance > lastCoinChangeDistance + distanceToChangeCoinLevel * 0.625)
                        {
                            lastCoinChangeDistance = currentDistance + (currentCombo.batchCount * 1.5f);
                            CoinSpawnerLevel = CoinSpawnerLevel + 1;
                        }
                    }
                    break;
                }
            case 3: // Third Upgrade
                {
                    if (CoinSpawnerLevel == CoinSpawnerLevels.Level1)
                    {
                        if (currentDistance > lastCoinChangeDistance + distanceToChangeCoinLevel * 0.50)
                        {
                            lastCoinChangeDistance = currentDistance + (currentCombo.batchCount * 1.5f);
                            CoinSpawnerLevel = CoinSpawnerLevel + 1;
                        }
                    }
                    break;
                }
            case 4: // fourth Upgrade
                {
                    if (CoinSpawnerLevel == CoinSpawnerLevels.Level1)
                    {
                        if (currentDistance > lastCoinChangeDistance + distanceToChangeCoinLevel * 0.375)
                        {
                            lastCoinChangeDistance = currentDistance + (currentCombo.batchCount * 1.5f);
                            CoinSpawnerLevel = CoinSpawnerLevel + 1;
                        }
                    }
                    break;
                }
            case 5: // 5 Upgrade
                {
                    if (CoinSpawnerLevel == CoinSpawnerLevels.Level1)
                    {
                        if (currentDistance > lastCoinChangeDistance + distanceToChangeCoinLevel * 0.25)
                        {
                            lastCoinChangeDistance = currentDistance + (currentCombo.batchCount * 1.5f);
                            CoinSpawnerLevel = CoinSpawnerLevel + 1;
                        }
                    }
                    break;
                }
        }
    }

    private InteractiveItem GetNextCoin()
    {
        InteractiveItem toReturn = null;
        // Maps the next combo entry to its prefab. BlueBlue selects blueCoin.
        switch (currentCombo.GetNextCoinType())
        {
            case CoinsCombo.CoinTypes.YellowCoin:
                toReturn = yellowCoin;
                break;

            case CoinsCombo.CoinTypes.RedCoin:
                toReturn = redCoin;
                break;

            case CoinsCombo.CoinTypes.BlueBlue:
                toReturn = blueCoin;
                break;
        }
        return toReturn;
    }
}
