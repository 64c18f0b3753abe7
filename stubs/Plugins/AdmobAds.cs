// Stand-in for the AdMob ads wrapper (AdmobAds): shows nothing; records and logs what the game asked for in Requests.
using System.Collections.Generic;
using UnityEngine;

public class AdmobAds
{
	public static readonly List<string> Requests = new List<string>();

	static AdmobAds instance;

	public static AdmobAds Instance
	{
		get
		{
			if (instance == null) instance = new AdmobAds();
			return instance;
		}
	}

	public void InitializeAds ()
	{
		Requests.Add("InitializeAds");
		Debug.Log("AdmobAds stand-in: InitializeAds");
	}

	public void ShowInterAd ()
	{
		Requests.Add("ShowInterAd");
		Debug.Log("AdmobAds stand-in: ShowInterAd");
	}
}
