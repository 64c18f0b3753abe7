/*
 * Spawns track items at random distances. Each time the distance run passes the last generation
 * distance plus a distance rolled in [MinGenerationDistance, MaxGenerationDistance], it picks an
 * item by SpawningWeight (an item of weight 0 is never picked) and asks SegmentsGenerator to place
 * it at the leaves. Once placed, it remembers the distance and rolls the next one. CoinSpawner
 * builds on it; SegmentsGenerator uses it as is for power-ups.
 */
using UnityEngine;

[System.Serializable]
public class Spawner
{
	public float MinGenerationDistance = 70;
	public float MaxGenerationDistance = 200;

	public float LastGenerationDistance { get; set; }
	protected float GenerationDistance { get; private set; }
	public InteractiveItem[] ListOfItems { get; set; }

	public virtual void Init(float distance)
	{
		UpdateGenerationDistance(distance);
	}

	protected void UpdateGenerationDistance(float distance)
	{
		LastGenerationDistance = distance;
		GenerationDistance = Random.Range(MinGenerationDistance, MaxGenerationDistance);
	}

	public virtual void Update(float currentDistance)
	{
		Update(currentDistance, ListOfItems);
	}

	public virtual void Update(float currentDistance, InteractiveItem[] listToChooseFrom)
	{
		if (currentDistance > LastGenerationDistance + GenerationDistance)
			Update(currentDistance, GetRandomItem(listToChooseFrom));
	}

	public virtual void Update(float currentDistance, InteractiveItem itemToSpawn)
	{
		if (itemToSpawn == null)
			return;

		if (currentDistance > LastGenerationDistance + GenerationDistance && SegmentsGenerator.Instance.GenerateItemsAtLeaves(itemToSpawn))
			UpdateGenerationDistance(currentDistance);
	}

	InteractiveItem GetRandomItem(InteractiveItem[] items)
	{
		int totalSpawningWeight = 0;
		foreach (InteractiveItem item in items)
			totalSpawningWeight += item.SpawningWeight;

		if (totalSpawningWeight <= 0)
			return null;

		int randomIndex = Random.Range(0, totalSpawningWeight);
		foreach (InteractiveItem item in items)
		{
			if (randomIndex < item.SpawningWeight)
				return item;
			randomIndex -= item.SpawningWeight;
		}
		return null;
	}
}
