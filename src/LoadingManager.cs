/*
 * Loads game settings and starts the menus. StartLoading sets the ad flag from a saved preference,
 * initializes the menus and marks the first run. GetXml fetches settings from a saved URL through
 * a WWW request run by the WaitWhileDownload coroutine, and schedules CheckXML after
 * xmlCheckInterval seconds. If the request fails, returns empty text or is still unfinished at
 * that point, CheckXML falls back to the bundled defaults. The flags isXmlDownloaded,
 * loadingTimedOut and defaultsLoaded are shared by these paths, so only one outcome is applied.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour {
	
	// ********** loading script ************
	public string xmlURL;
	
	/// <summary>
	/// Total window, in seconds after xmlStartTime, during which GetXmlTimeComplete keeps retrying.
	/// With 20 and a start at 3.0, it gives up once realtimeSinceStartup reaches 23.0.
	/// </summary>
	public float timeForDownloadXml;
	/// <summary>
	/// Seconds before CheckXML runs, and the delay between GetXmlTimeComplete retries.
	/// </summary>
	float xmlCheckInterval = 7.5f;
	float xmlStartTime;
	
	WWW www;
	bool isLoadingComplete;
	
	bool defaultsLoaded;
	/// <summary>
	/// Set by CheckXML on timeout or by a successful download. The coroutine checks it so that a
	/// response arriving after defaults were applied is ignored.
	/// </summary>
	bool loadingTimedOut;
	bool isXmlDownloaded;
	bool showLoadingScreen;
	
	static LoadingManager _instance = null;

	public bool IsLoadingDone{
		get{
			return isLoadingComplete;
		}
	}
	
	/// <summary>
	/// Lazily found with FindObjectOfType and then cached. It stays null while no LoadingManager is
	/// in the scene.
	/// </summary>
	public static LoadingManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LoadingManager)) as LoadingManager;
			}
			
			return _instance;
		}
	}
	
	void Awake() {
		Debug.Log("LoadingManager::Awake: " + Time.time);
	}
	
	public void StartLoading()
	{
		showLoadingScreen = true;

		// The ad flag is true only when the saved value is exactly 1. Any other value, or a
		// missing key, turns ads back on.
		if(PlayerPrefs.HasKey("ENABLE_PRO_MOD")) {
			if(PlayerPrefs.GetInt("ENABLE_PRO_MOD") == 1) {
				if(!DataManager.Instance.isAdDisabled) {
					DataManager.Instance.isAdDisabled=true;
				}
			} else {
				DataManager.Instance.isAdDisabled=false;
			}
		} else {
			DataManager.Instance.isAdDisabled=false;
		}
		Debug.Log("PlayerPrefs.HasKey(ENABLE_PRO_MOD) "+PlayerPrefs.GetInt("ENABLE_PRO_MOD"));
		Debug.Log("DataManager.Instance.isAdDisabled:"+DataManager.Instance.isAdDisabled);
		InitializeMenu();
		// The key is written only on the first call and is never changed afterwards.
		if(!PlayerPrefs.HasKey("FirstRun")) {
			PlayerPrefs.SetInt("FirstRun",1);
		}
	}

	public void GetXml()
	{
		// Once a download has succeeded, further calls do nothing.
		if(isXmlDownloaded) {
			return;
		}
		if(PlayerPrefs.HasKey("SettingsUrl")) {
			xmlURL = PlayerPrefs.GetString("SettingsUrl");
			www = new WWW(xmlURL); 
			// Real time is used so the timeout does not depend on Time.timeScale.
			xmlStartTime = Time.realtimeSinceStartup;
			StartCoroutine("WaitWhileDownload", www);
		} else {
			// With no saved URL, defaults are applied at once. The CheckXML call scheduled below
			// then finds defaultsLoaded already set and loads nothing again.
			LoadDefaultValues();
		}
		Debug.Log("XmlStartTime:"+xmlStartTime+":TimeOutAt:"+(Time.realtimeSinceStartup+xmlCheckInterval));
		// Scheduled in both branches, so a stalled request always ends in defaults after
		// xmlCheckInterval seconds.
		Invoke("CheckXML",xmlCheckInterval);
	}

	void CheckXML() {
		if(!isXmlDownloaded) {
			Debug.Log("Going To apply default setting on time out");
			loadingTimedOut = true;
			LoadDefaultValues();
		}
	}

	/// <summary>
	/// Polls the request. Empty text, or text not containing "xml" in any letter case, counts as
	/// not ready yet. It then retries every xmlCheckInterval seconds until timeForDownloadXml has
	/// passed, and after that it loads defaults. Any exception also falls back to defaults.
	/// </summary>
	void GetXmlTimeComplete() {
		
		try{
			if(www.error != null) {
				LoadDefaultValues();
				Debug.Log("Error Downloading settings from server: " + www.error);
			} else if(www.text == string.Empty || !www.text.ToLower().Contains("xml")) {
				if(timeForDownloadXml+xmlStartTime <= Time.realtimeSinceStartup) {
					LoadDefaultValues();
					Debug.Log("Error Downloading settings from server: " + www.error + " String: " + www.text);
				} else {
					Debug.Log("Re Invoking GetXmlTimeComplete ");
					Invoke("GetXmlTimeComplete",xmlCheckInterval);
				}
			} else {
				LoadXmlValues();
				Debug.Log("Settings Loaded from server without error!");
			}
		} catch (System.Exception e) {
			Debug.Log("Exception Handled: " + e.Message);
			LoadDefaultValues();
		}
	}
	
	void LoadDefaultValues() {
		// Guard so that the default settings and LoadingCompleted run at most once, even though
		// the timeout, error and exception paths can each call this.
		if(!defaultsLoaded) {
			defaultsLoaded = true;
			Debug.Log("LOADING DEFAULTS!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! :: "+defaultsLoaded);
			// Uses the text of the settingsXML asset held by DifficultyManager as the fallback
			// source.
			DifficultyManager.Instance.LoadSettings(DifficultyManager.Instance.settingsXML.text, DifficultyManager.SettingsSourceType.Default);
			LoadingCompleted();
		}
	}
	
	void LoadXmlValues() {
		// Only passes the downloaded text to DifficultyManager. It neither sets isXmlDownloaded
		// nor calls LoadingCompleted.
		DifficultyManager.Instance.LoadSettings(www.text, DifficultyManager.SettingsSourceType.WebServer);
	}
	
	public void InitializeMenu() {
		// The menus are initialized before GameManager is told loading is complete.
		MenuManager.Instance.Initialize();
		GameManager.Instance.LoadingCompleted();
	}
	
	void Update() {
		
	}

	
	void LoadingCompleted() {
		showLoadingScreen = false;
		// Backs IsLoadingDone.
		isLoadingComplete = true;
		if( LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
			Debug.Log("Scene done");
		}

	//Method to load the XML file from online
	IEnumerator WaitWhileDownload(WWW www) {
		
		Debug.Log ("Downloading...");
		// Checked right after the request starts, before waiting on it.
		if (www.error != null) { 
			Debug.Log("Error Downloading: " + www.error);
			LoadDefaultValues();
			StopCoroutine("WaitWhileDownload");
		} 
		// Suspends the coroutine until the WWW request finishes.
		yield return www;
		Debug.Log("Download Complete!Time:"+Time.realtimeSinceStartup);
		if(www.error == null)
		{     
			if(www.text != string.Empty)
			{
				try{
					// On success it stores the URL again and sets isXmlDownloaded, so a pending
					// CheckXML does nothing. It also sets loadingTimedOut, so a later completion
					// of the same request is ignored.
					if(!loadingTimedOut) {
						DifficultyManager.Instance.LoadSettings(www.text, DifficultyManager.SettingsSourceType.WebServer);
						PlayerPrefs.SetString("SettingsUrl",xmlURL);
						isXmlDownloaded = true;
						loadingTimedOut = true;
						LoadingCompleted();
					}
				} catch(System.Exception ex) {
					// A parse failure in LoadSettings falls back to defaults, unless defaults were
					// already loaded.
					Debug.Log("Error: " + ex.Message);
					LoadDefaultValues();
				}
			}
			else
			{     
				Debug.Log ("Downloading failed!");  
				LoadDefaultValues();
			}
		} else {
			Debug.Log ("Downloading failed! " + www.error);  
			LoadDefaultValues();
		}
	} 

}
