using UnityEngine;

public class AchievementLoader : MonoBehaviour
{
	public UISlicedSprite AchievementName;
	public UISlicedSprite CompletionIcon;
	
	void Awake()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{	
	}
	
	public void UpdateAchievementData(AchievementMgr achievement)
	{
	}
}
