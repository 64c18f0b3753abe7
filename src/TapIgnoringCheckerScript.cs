/*
 * Pairs NGUI button colliders with their sprites for tap checks, reached through a lazily found
 * singleton. The tap query returns false for every position.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonRectData
{
	public BoxCollider ButtonParent;
	public UISprite ButtonSprite;
}

public class TapIgnoringCheckerScript : MonoBehaviour {
	
	public ButtonRectData[] allButtonToIgnore;
	
	private static TapIgnoringCheckerScript _instance = null;
	public static TapIgnoringCheckerScript Instance
	{
	    get
	    {
	        if( _instance == null ) 
			{
	            _instance = FindObjectOfType(typeof(TapIgnoringCheckerScript)) as TapIgnoringCheckerScript;
			}

	        return _instance;
	    }
	}
	
	public bool _willIgnore(Vector2 pos){
		return false;
	}
}
