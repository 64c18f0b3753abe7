// Stand-in for the Chartboost ads SDK (ChartboostSDK.Chartboost): shows nothing; records and logs what the game
// asked for in Requests. Its interstitial events are never raised, as no ad is shown.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static readonly List<string> Requests = new List<string>();

		public static event System.Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event System.Action<CBLocation> didDismissInterstitial;
		public static event System.Action<CBLocation> didCloseInterstitial;

		public static void showMoreApps (CBLocation location)
		{
			Requests.Add("showMoreApps " + location);
			Debug.Log("Chartboost stand-in: showMoreApps " + location);
		}
	}
}
