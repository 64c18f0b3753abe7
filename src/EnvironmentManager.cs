/*
 * Holds three arrays of scenery prefabs and returns a random entry from each; the instance is
 * found through a scene object named "EnvironmentManager".
 */
using UnityEngine;
public class EnvironmentManager : MonoBehaviour {
	
	private static EnvironmentManager instance;
    public GameObject[] smallObjects;
    public GameObject[] doubleObjects;
    public GameObject[] treeObjects;
	
	public static EnvironmentManager Instance
	{
		get
		{
			if(instance == null && GameObject.Find("EnvironmentManager") != null)
			{
				instance = GameObject.Find("EnvironmentManager").GetComponent<EnvironmentManager>();
			}
			return instance;
		}
	}
	
	void Start () 
	{}
	
	// Update is called once per frame
	void Update ()
	{}


	
	/// <summary>
	/// Integer Random.Range excludes the upper bound, so every index is possible; an empty array
	/// throws.
	/// </summary>
	public GameObject GetSmallObject(){
	return	smallObjects[Random.Range(0,smallObjects.Length)];
	}
	
	public GameObject GetDoubleObject(){
	return	doubleObjects[Random.Range(0,doubleObjects.Length)];
	}
	
	public GameObject GetTreeObject(){
	return	treeObjects[Random.Range(0,treeObjects.Length)];
	}
    
}
