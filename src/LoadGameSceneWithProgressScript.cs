/*
 * Persistent singleton that starts GameThrive push notifications and loads GameScene additively in
 * the background. LoadGameScene must be called to start the load. Update polls the load, and once
 * it is done it marks the scene loaded and reads isGameSceneLoaded. That getter closes the
 * SimpleLoadingScreen when LoadingManager also reports done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadGameSceneWithProgressScript : MonoBehaviour {

	private static LoadGameSceneWithProgressScript _instance = null;

	public static LoadGameSceneWithProgressScript Instance {
		get {
			if( _instance == null ){
				_instance = GameObject.FindObjectOfType( typeof( LoadGameSceneWithProgressScript ) ) as LoadGameSceneWithProgressScript;
			}
			
			return _instance;
		}
	}

	private AsyncOperation async;
	private bool GameSceneIsLoaded = false;
	
	/// <summary>
	/// The getter has a side effect: every true result also closes the loading screen.
	/// </summary>
	public bool isGameSceneLoaded
	{
		get {
			if(GameSceneIsLoaded && LoadingManager.instance.IsLoadingDone){
			Debug.Log("Close :Game: "+ GameSceneIsLoaded+ "Loading:" +LoadingManager.instance.IsLoadingDone );
				SimpleLoadingScreen.Instance.Close();
				return true;
			}else{
				return false;
			}
		}

	}

	void Start(){
		DontDestroyOnLoad (gameObject);
		
		Debug.Log ("Init GameThrive");
		// HandleNotification is registered as the callback for opened notifications and only logs.
		GameThrive.Init ("YOUR_GAMETHRIVE_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);

	}

	void Update(){

		if( async != null ){		
			if( async.isDone ){
				// The flag makes this run once, so if LoadingManager is not yet done here, the
				// screen closes only when another caller reads isGameSceneLoaded.
				if( GameSceneIsLoaded == false ){
					GameSceneIsLoaded = true;
					if(isGameSceneLoaded){
					}
				}
			}
		}

	}
	
	/* Make sure to attach these Coroutine methods as a 
	 * c# coroutine, or else the yield commands will not work and the 
	 * game will lag horribly. */
	
	//Call this if you want to load a level using a loading screen.
	public void LoadGameScene()
	{
		StartCoroutine(Load());
		

	}
	
	//This coroutine loads the Game scene additively in the background.
	IEnumerator Load()
	{
		async = Application.LoadLevelAdditiveAsync("GameScene");
			yield return async;


	}

    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
 		Debug.Log ("User opened notif");
    }

}
