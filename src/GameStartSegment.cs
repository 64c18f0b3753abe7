using UnityEngine;

public class GameStartSegment : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
