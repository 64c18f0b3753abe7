/*
 * Sets Unity's global time scale to the inspector value at start. It sets it again every frame if
 * anything else has changed it.
 */
using UnityEngine;

public class TimeControl : MonoBehaviour
{
	public float time = 1.0f;

	// Use this for initialization
	void Start ()
	{
		Time.timeScale = time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeScale != time)
		{
			Time.timeScale = time;
		}
	}
}
