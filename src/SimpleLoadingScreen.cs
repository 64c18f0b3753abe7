/*
 * Shows a loading overlay that survives scene loads, with animated dots on a label and the app
 * version. Show turns the object on with the progress label and bar hidden; Close invokes
 * LoadingCompleted, fills the bar and turns the object off.
 */
using UnityEngine;

public class SimpleLoadingScreen : MonoBehaviour {
	public delegate void LoadingDelegate();

	
	public Camera MainCamera;
	public UILabel loadingProgressText;
	public UILabel versionText;
	public UISlider progressBar;

	private string _versionNumber = null;
	public string versionNumber{
		get{
			if(_versionNumber == null){
				_versionNumber = PluginsManager.AppVersion();
			}
			return _versionNumber;
       }
		
	}
	
	public LoadingDelegate LoadingCompleted;
	string loadingText = "Loading";
	
    static SimpleLoadingScreen instance = null;
	SimpleLoadingScreen() { }
	
	/// <summary>
	/// Cached after the first successful lookup of the scene object named AdditiveLoadingObject;
	/// until that object exists, every call searches again and returns null.
	/// </summary>
	public static SimpleLoadingScreen Instance
	{
		get
		{
			if (instance == null)
			{
	        	if(GameObject.Find("AdditiveLoadingObject"))
				{
                	instance = GameObject.Find("AdditiveLoadingObject").GetComponent<SimpleLoadingScreen>();
				}
			}
			return instance;
	    }
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		loadingProgressText.text = "Loading";
		versionText.text = versionNumber;
		updateLoadingTextTime = 0;
		
	}
	
	float updateLoadingTextTime =0;
	int go;
	
	void Update()
	{
		
		if(Time.time > updateLoadingTextTime)
		{
			Debug.Log(" " + loadingProgressText.text + ", " + Time.time);
			updateLoadingTextTime = Time.time + 0.5f;
			// Every half second one " ." is appended, and after "Loading . . . ." the text resets,
			// so the label cycles from one to four dots.
			if(loadingProgressText.text == "Loading . . . .")
				loadingProgressText.text = "Loading"; 
			loadingProgressText.text += " .";
		}
	}
	
	public void Show()
	{
		this.gameObject.SetActiveRecursively(true);
		loadingProgressText.gameObject.SetActiveRecursively(false);
		progressBar.gameObject.SetActiveRecursively(false);
		
	}
	
	public void Close()
	{
		// Only an active screen fires LoadingCompleted, so a second Close does nothing.
		if(this.gameObject.active)
		{
			
			
			if(LoadingCompleted != null)
			{
				LoadingCompleted();
			}
			
			progressBar.sliderValue = 1.0f;
			this.gameObject.SetActiveRecursively(false);
		}
	}
	
	
	
}
