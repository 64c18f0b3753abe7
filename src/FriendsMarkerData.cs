/*
 * Plain pair of a friend's name and a distance starting at zero.
 */
using UnityEngine;

public class FriendsMarkerData{
	public string friendName;
	public int distance=0;
}
