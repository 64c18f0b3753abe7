/*
 * Debug screen support that downloads a difficulty settings file and applies it through
 * DifficultyManager. Start takes the URL from LoadingManager and rebuilds the button rectangles
 * from the current screen size. WaitWhileDownload, run as a coroutine, waits for the WWW request
 * and records the outcome in status, saving the URL in PlayerPrefs under SettingsUrl on success.
 */
using UnityEngine;
using System.Collections;

public class LDT : MonoBehaviour {
	public TextAsset obstacleWithPowerUps;
	public TextAsset TeeSettings;
	public TextAsset turnsSettings;
	public TextAsset StrightOnlySettings;
	public TextAsset BreakableObstacleOnlySettings;
	public TextAsset RooftopOnly;
	
	string adsString;
	string url = "Add settings url here!";
    /// <summary>
    /// Start rebuilds most of these; only the URL field, load button, status label and player speed
    /// rectangles keep these initial values, and woodenBridgeRect moves from 55% to 15% of the
    /// height.
    /// </summary>
    Rect urlTextAreaRect = new Rect(5, 5, Screen.width * 0.8f, 30);
    Rect loadSettingsBtnRect = new Rect(5, 45, 150, 30);
    Rect loadStatusLabelRect = new Rect(165, 45, 200, 30);
    Rect playerSpeedRect = new Rect(5, 90, 250, 30);
    Rect wallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.25f, 150, 30);
	Rect allObstaclesRect = new Rect(Screen.width - 150, Screen.height * 0.35f, 150, 30);
    Rect turnSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.45f, 150, 30);
    Rect woodenBridgeRect = new Rect(Screen.width - 150, Screen.height*0.55f, 150, 30);
    Rect straightOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f, 150, 30);
    Rect defaultsRect = new Rect(Screen.width - 150, Screen.height * 0.75f, 150, 30);
    Rect ninjacelerateRect = new Rect(0, Screen.height - 30, 150, 30);
	Rect WoodenWallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.55f, 150, 30);
    Rect RooftopOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f, 150, 30);
    string status = string.Empty;
    WWW wwww;
	
	// Use this for initialization
	void Start () {
		url =  LoadingManager.instance.xmlURL;
		// Right-hand column: x is the screen width minus the 150-pixel width and y is a fraction
		// of the height, so on a 960x640 screen wallRunSettingsRect starts at (810, 160).
		wallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.25f, 150, 30);
		allObstaclesRect  = new Rect(Screen.width - 150, Screen.height * 0.35f, 150, 30);
    	turnSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.45f, 150, 30);
    	woodenBridgeRect = new Rect(Screen.width - 150, Screen.height * 0.15f, 150, 30);
    	straightOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f, 150, 30);
    	defaultsRect = new Rect(Screen.width - 150, Screen.height * 0.75f, 150, 30);
    	ninjacelerateRect = new Rect(0, Screen.height - 30, 150, 30);
		WoodenWallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.55f, 150, 30);
    	RooftopOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f, 150, 30);
	}
	System.Collections.IEnumerator WaitWhileDownload(WWW www)
    {
        Debug.Log("Downloading...");
        if (www.error != null)
        {
            Debug.Log("Error Downloading: " + www.error);
            status = "Error Downloading: " + www.error;
            StopCoroutine("WaitWhileDownload");
        }
            
        // Yielding a WWW suspends the coroutine until the download finishes, so the checks below
        // see the final result.
        yield return www;

        Debug.Log("Download Complete!");
        if (www.error == null)
        {
            
            // An empty body counts as a failure even when there is no network error.
            if (www.text != string.Empty)
            {
                // Exceptions from LoadSettings go into status instead of propagating, and the URL
                // is saved only when LoadSettings returns without throwing.
                try
                {
                    DifficultyManager.Instance.LoadSettings(wwww.text, DifficultyManager.SettingsSourceType.WebServer);
                    status = "Settings Applied!";
                    PlayerPrefs.SetString("SettingsUrl", url);
                }
                catch (System.Exception e)
                {
                    status = "Error: "+e.Message;
                }
            }
            else
            {
                status = "Downloading failed!";
            }
                    
        }
        else
        {
            status = "Downloading failed! " + www.error;
            
        }

            
    }
}
