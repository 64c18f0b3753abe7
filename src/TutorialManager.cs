/*
 * Runs the tutorial by swapping the segment generator's categories for the lesson categories and
 * putting the normal ones back when the tutorial ends. Init saves the generator's own categories
 * in tempCategories once, before the first swap. TutorialCompleted and TutorialCancelled restore
 * them. ResetCurrentLesson marks the current lesson for replay, so the next Init keeps the lesson
 * categories and index instead of starting over.
 */
using UnityEngine;

public class TutorialManager:MonoBehaviour {
	
	static TutorialManager instance;
	
	public static TutorialManager Instance
	{
		get
		{
			if (instance == null)
			{
	        	GameObject tempObj = GameObject.Find("TutorialManager");
				if(tempObj != null)
				{
                	instance = tempObj.GetComponent<TutorialManager>();	
				}
	        	
			}
    		return instance;
	    }
	}
	
	
	public SegmentCategory[] lessons;
    public SegmentCategory[] transitionCategory;
	public SegmentCategory[] tempCategories;
	
	int currentLessonIndex;
    public int CurrentLessonIndex
    {
        get { return currentLessonIndex; }
    }

    bool replayCurrentLesson = false;
	public bool tutorialCancelled = false;
	
	// Use this for initialization
	void Start () {
	}
	bool isInitializedOnce;
	internal void Init()
	{
		if(!replayCurrentLesson)
		{
			currentLessonIndex = 0;
        
		
	
			// Saved only on the first call, because later calls would find the lesson categories
			// already in the generator.
			if(!isInitializedOnce)
			{
				tempCategories = SegmentsGenerator.Instance.SegmentCategories;
				isInitializedOnce = true;	
			}

			SegmentsGenerator.Instance.SegmentCategories = lessons;
		}
		else
		{
			replayCurrentLesson = false;
		}
		 
		
		GameManager.Instance.PlayerController.enablePlayerInput = true;
	}

	internal void ResetCurrentLesson()
	{
        // Starts from the generator's index, then replaces it with the position of the category
        // whose name matches the player's current category; the first match wins, and with no
        // match the generator's index stays.
        currentLessonIndex = SegmentsGenerator.Instance.CurrentCategoryIndex;

        for (int i = 0; i < SegmentsGenerator.Instance.SegmentCategories.Length; i++)
        {
            Debug.Log("CurrentPlayerCategory" + SegmentsGenerator.Instance.CurrentPlayerCategory.Name + ":SegmentCategories:" + SegmentsGenerator.Instance.SegmentCategories[i].Name);
            if(SegmentsGenerator.Instance.CurrentPlayerCategory.Name == SegmentsGenerator.Instance.SegmentCategories[i].Name)
            {
                currentLessonIndex = i;
                break;
            }
        }

		replayCurrentLesson = true;
		SegmentsGenerator.Instance.Reset();
        // At index 0 the pagoda start segment is turned back on after the generator reset.
        if (SegmentsGenerator.Instance.CurrentCategoryIndex == 0)
        {
            SegmentsGenerator.Instance.pagodaStartSegment.gameObject.SetActiveRecursively(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnLessonCompleted()
	{
	}
	
	internal void TutorialCompleted()
	{
        GameManager.Instance.tutorialAlreadyRunning = false;
        MenuManager.Instance.hudRef.SkipTutorialBtn.SetActiveRecursively(false);
		// Categories are restored before InitCategories, so the generator rebuilds from the normal
		// set starting at index 0.
		SegmentsGenerator.Instance.SegmentCategories = tempCategories;
        SegmentsGenerator.Instance.CurrentCategoryIndex = 0;
		SegmentsGenerator.Instance.InitCategories();
		DataManager.Instance.FirstTimeTutorialCompleted();
        GameManager.Instance.SwitchToNormalGame();
        MenuManager.Instance.TutorialReactivated = false;
        CutSceneCameraScript.instance.PagodaSegmentExit("Player");
        
    }
	internal void TutorialCancelled()
	{
        MenuManager.Instance.hudRef.SkipTutorialBtn.SetActive(false);
        MenuManager.Instance.hudRef.DisableObjectsNotNeeded();
		// Restores only if categories were saved, and tutorialCancelled is set only in that case;
		// the running flag and the distance are cleared either way.
		if(tempCategories != null && (tempCategories.Length > 0))
		{
			SegmentsGenerator.Instance.SegmentCategories = tempCategories;
			tutorialCancelled = true;
		}
        GameManager.Instance.tutorialAlreadyRunning = false;
	    GameManager.Instance.PlayerController.DistanceTravelled = 0 ;
	}
	
	public void SkipTutorial()
	{
        // Skipping takes the same path as finishing, including marking the first-time tutorial as
        // completed.
        TutorialCompleted();
	}
}
