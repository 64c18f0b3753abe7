/*
 * Places one tree at each entry of treePoints when the object starts, and places none on low-end
 * devices.
 */
using UnityEngine;

public class TreesSpawner : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
        if (GameManager.Instance.isLowEndDevices)
            return;
        else
        {
            if (treePoints != null && treePoints.Length > 0)
            {
                GameObject obj;
                for (int i = 0; i < treePoints.Length; ++i)
                {
                    obj = EnvironmentManager.Instance.GetTreeObject();
                    // The object from GetTreeObject is cloned and parented to the point's parent,
                    // so the tree becomes a sibling of its point.
                    obj = Instantiate(obj, treePoints[i].position, Quaternion.identity) as GameObject;
                    obj.transform.parent = treePoints[i].parent;
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

    public Transform[] treePoints;
}
