// Stand-in for the GameThrive push-notification plugin: registers nothing with a push service; records and logs
// each Init in Requests. No notification ever arrives, so the handler is never called.
using System.Collections.Generic;
using UnityEngine;

public class GameThrive
{
	public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

	public static readonly List<string> Requests = new List<string>();

	public static void Init (string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		Requests.Add("Init " + appId + " " + googleProjectNumber);
		Debug.Log("GameThrive stand-in: Init " + appId + " " + googleProjectNumber);
	}
}
