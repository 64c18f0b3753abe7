/*
 * Defines an obstacle on the track, placed as a child of its segment. A player who touches it dies,
 * unless auto mode, the turbo boost or invisibility protects the player at that moment.
 * mainActionForDeathAnimation tells PlayerController which death to play. ApplyObstacleSettings
 * acts only on the difficulty setting that names this obstacle's kind (obstacleName, such as
 * "WallGapObstacle"): it sets the owning segment's spawning weight, and the recurrence range of a
 * RecurringSegment.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Obstacle : InteractiveItem
{
	public enum ObstacleAvoidanceActions
	{
		None,
		Jump,
		JumpOrSlide,
		Slide
	}

	public ObstacleAvoidanceActions mainActionForDeathAnimation;

	// The setting name DifficultyLevel gives this kind of obstacle.
	public string obstacleName;

	protected bool IsPlayerProtected
	{
		get { return GameManager.Instance.RunInAutoMode || PowerUpsManager.Instance.IsBoostActivated || PowerUpsManager.Instance.IsInvisibilityActivated; }
	}

	protected override void OnPickup(GameObject player)
	{
		if (!IsPlayerProtected)
			GameManager.Instance.PlayerController.Die(gameObject, true);
	}

	internal void ApplyObstacleSettings(DifficultySetting settings, Segment owner)
	{
		if (settings.Name == obstacleName)
		{
			owner.SpawningWeight = settings.Weight;

			if (owner is RecurringSegment)
			{
				(owner as RecurringSegment).min = settings.MinRecurringSegments;
				(owner as RecurringSegment).max = settings.MaxRecurringSegments;
			}
		}
	}

	[System.Serializable]
	public class DifficultySetting
	{
		string name;
		int weight;
		int minReccuringSegments;
		int maxRecurringSegments;

		public DifficultySetting(string name, int weight, int minReccuringSegments, int maxRecurringSegments)
		{
			this.name = name;
			this.weight = weight;
			this.minReccuringSegments = minReccuringSegments;
			this.maxRecurringSegments = maxRecurringSegments;
		}

		[XmlIgnore]
		public string Name
		{
			get { return name; }
		}

		[XmlElement(ElementName = "Weight")]
		public int Weight
		{
			get { return weight; }
		}

		[XmlElement(ElementName = "MinRecurrence")]
		public int MinRecurringSegments
		{
			get { return minReccuringSegments; }
		}

		[XmlElement(ElementName = "MaxRecurrence")]
		public int MaxRecurringSegments
		{
			get { return maxRecurringSegments; }
		}
	}
}
