using UnityEngine;
using System.Collections;

// Holds the friends (name and best distance, as FriendsMarkerData) that SegmentsGenerator places markers for.
public class FriendsMarkerManager : MonoBehaviour
{
	public static FriendsMarkerManager instance;
	public ArrayList FriendsData = new ArrayList();

	void Awake()
	{
		instance = this;
	}
}
