/*
 * Scene singleton whose Start forces AllAtOnce loading and keeps its GameObject alive across scene
 * loads.
 */
using UnityEngine;

public enum LoadingType {
	Core,Menu,AllAtOnce
}
public class LoadingOrder : MonoBehaviour {

	static LoadingOrder _instance = null;
	public LoadingType TypeToLoad;

	public static LoadingOrder Instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LoadingOrder)) as LoadingOrder;
			}
			
			return _instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Overrides any value set in the inspector.
		TypeToLoad = LoadingType.AllAtOnce;
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
