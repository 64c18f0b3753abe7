using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// this is spawning factory class where we spawn random levels
/// </summary>
public sealed class SegmentsGenerator : MonoBehaviour
{
	private System.Collections.ArrayList friendMarkersSpawnList;
	
	private class FriendMarkerSpawnInfo
	{
		public Vector3 localPosition;
		public string message;
		public Vector3 forwardVec;
			
		public FriendMarkerSpawnInfo(){
			localPosition = new Vector3(0f, 0f, 0f);
			message = string.Empty;
			forwardVec = Vector3.forward;
		}
	}
	
	//variables...
	public  float activeSegmentsDistance = 150;										//minimum level length that we have to maintain initially
	public int changeCategoryDistance = 1000;
	public int distanceToChangeCoinLevel = 1000;
	public int NumberOfActiveSegments = 5;											//minimum number of segments that we have to maintain initially. It need not be any selected value.	
	
	public float currentSegmentsDistance; 											//variable to store the variable segment at current loaded time
	public float lastCapacityCheckDistance;											// te last distance at which the capacity check was carried out
	private bool activateCapacityCheck;												// when 'true' the SpawnSegmentsToCapacity() method is called at regular intervals
	public bool showSegmentDebugInfo;

	public PagodaSegment pagodaStartSegment;
	public GameObject debugSegmentStartIndicator;
	public GameObject FriendMarkerPrefab;
	
	// The different modes of Segment Generation
	public enum GenerationModes
	{
		Random = 0,
		Sequential = 1
	}

	// the current mode of segment generation
	public GenerationModes generationMode;
	
	//the minimum number of obstacle free segments after a turn
	public int obstacleFreeSegmentsAfterTurn = 2;
	//a counter used for keeping track of the number of segments spawned after a turn.
	public int afterTurnSegmentCounter;
	
	public int LeftTurnsCount{
		get{return leftTurnsCount;}
		set{
			if(value < 0){
				leftTurnsCount = 0;
			}else{
				leftTurnsCount = value;
			}
		}
	}
	
	public int RightTurnsCount{
		get{return rightTurnsCount;}
		set{
			if(value < 0){
				rightTurnsCount = 0;
			}else{
				rightTurnsCount = value;
			}
		}
	}
	
	//a counter for keeping track of the left turn segments spawned
	public int leftTurnsCount;
	//a counter for keeping track of the right turn segments spawned
	public int rightTurnsCount;
	
	private float lastCategoryChangeDistance;
	private float lastCoinChangeDistance;
	
	//This transform point is the end of abstract starting segment and later on this is used for performing all further transformations for segments.
	public Transform StartingSegmentTransform;
	//this will hold the segment information
	public SegmentCategory[] SegmentCategories;
	
	//this is used for generating segments within the required distance ahead of the players location so that segments are checked up at regular intervals.
	private SegmentTreeNode treeRoot;
	internal List<SegmentTreeNode> TreeLeaves
	{
		get{return treeLeaves;}
	}
	private List<SegmentTreeNode> treeLeaves;
	private Queue<SegmentTreeNode> multiPathNodesGenerated = new Queue<SegmentTreeNode>();
	
	private int currentNumberOfSegmentsForCategory;

	//the index of the current category of segments
	private int currentCategoryIndex;
	//the indexof the current segment to be spawned. (Used only for sequential generation)
	private int currentSegmentIndex;
	//the distance marker of the current player segment
	private int playerSegment;
	private Segment _currentSegment;
	private Segment currentMultiNode;

	private PlayerController controller;
	private Playr player;
	
	//a variable to hold the count of segments to be generated before the obstacle segment is spawned
	public int minObstacleSegments = 5;
	public int maxObstacleSegments = 10;
	
	public CoinSpawner coinSpawner;
	public Spawner powerupSpawner;
	
	public float lastObstacleDistance;
	public int nextObstaceSegmentsCount;
	private int segmentsAfterLastObstacleCount;
	
	public int minBridgeSegments = 1;
	public int maxBridgeSegments = 1;

	private bool generateSegments;
	private bool spawnAlternateStartSegment = true;
	
	//Variables regarding segment recurrence
	private bool segmentIsRecurring;
	private int recurrenceCount;
	
	private RecurringSegment currentRecurringSegment;
	
	//The total number of consecutive turns in the generated segments
	private int consecutiveTurnsCount;
	
	private GameObject prevSelectedSegment;
	private GameObject currSelectedSegment;
	
	public ArrayList lastCategoryEndSegments;
	
	private bool isEndSegment;
	
	//-------
	//Variables regarding height variation
	public float minHeightChangeDistance = 100f;
	public float maxHeightChangeDistance = 400f;
	
	private float lastHeightChangeDistance;
	
	private float heightChangeDistance;
	
	//Used to store the height variation of the current segment
	private int deltaHeight;
	//Used to store the height variation of the next segment
	private int nextDeltaHeight;
	//Used to store the height variation of the previous segment
	private int prevDeltaHeight;
	
	private VariableHeightSegment currentEndContinousSegment;
	
	public bool spawnBeginContinousSegment;
	public bool spawnEndContinousSegment;
	
	public bool SpawnAlternateStartSegment{
		get{return spawnAlternateStartSegment;}
		set{spawnAlternateStartSegment = value;}
	}
	
	public int CurrentHeightVariation{
		get{return deltaHeight;}
	}
	
	public int PrevHeightVariation{
		get{return prevDeltaHeight;}
	}
	//---------
	public SegmentCategory CurrentPlayerCategory
	{
		get;
		set;
	}
	
	public int CurrentCategoryIndex{
		get{return currentCategoryIndex;}
		set{if(value >= 0 && value < SegmentCategories.Length){
			currentCategoryIndex = value;
			}
		}
	}
	
	public int CurrentSegmentIndex{
		get{return currentSegmentIndex;}
		set{if(value >=0 && value < CurrentSegmentCategory.OtherSegments.Length)
			currentSegmentIndex = value;
		}
	}
	
	//Singleton
	private static SegmentsGenerator instance = null;
	public static SegmentsGenerator Instance
	{
		get
		{
			if (instance == null) // check if the instance is null
			{
				//Look in scene for instance
				GameObject obj = GameObject.Find("SegmentsGenerator");
				if (obj != null)
				{
					instance = obj.GetComponent<SegmentsGenerator>();
				}
			}
			if (instance == null) // if even the finding in scene yield a null object we create a new one
			{
				GameObject obj = new GameObject ("SegmentsGenerator");//create a new gameobject
				instance = obj.AddComponent(typeof(SegmentsGenerator)) as SegmentsGenerator;
			}
			return instance;
		}
	}
	
	private SegmentsGenerator()
	{
	}
	public Segment CurrentSegment
	{
		get
		{
			return _currentSegment;
		}
	}
	public Segment NextSegment
	{
		get
		{
			return _currentSegment.SegmentNode.GetChild(0).GetData();
		}
	}
	
	void Start ()
	{
		this.Init();
	}
	
	/// <summary>
	/// initiliaze the game with default segment attribues 
	/// </summary>
	public Vector3 Init (GenerationModes mode = GenerationModes.Random, int categoryIndex = 0)
	{
		pagodaStartSegment = PagodaSegment.Instance;
		
		// The Category Index
		CurrentCategoryIndex = categoryIndex;
		
		//Number of Segments spawned for the current category
		currentNumberOfSegmentsForCategory = 0;
		
		Debug.Log("*******currentNumberOfSegmentsForCategory:Zero*********");
		
		// Used for keeping track of the total distance of segment spawning
		currentSegmentsDistance = Vector3.Distance(pagodaStartSegment.transform.localPosition, StartingSegmentTransform.transform.localPosition);
		
		//The current Segment index
		currentSegmentIndex = 0;
		
		//Used to stored the category index of the current player segment
		playerSegment = 0;
		
		//used to track number of segments generated after turn
		afterTurnSegmentCounter = 0;
		
		//Used for keeping track of turns
		leftTurnsCount = 0;
		rightTurnsCount = 0;
		
		//Used for keeping track of the obstacle position
		segmentsAfterLastObstacleCount = 0;
		
		//Used for tracking the Last Capacity Check Distance
		lastCapacityCheckDistance = currentSegmentsDistance;
		activateCapacityCheck = false;
		
		Debug.Log("Init:: Current Segments Distance: " + currentSegmentsDistance + " LastCapacityCheck: " + lastCapacityCheckDistance);
		
		//Used for tracking the Height Variation
		this.spawnEndContinousSegment = false;
		this.spawnBeginContinousSegment = false;
		
		// Get the first segment's category
		CurrentPlayerCategory = SegmentCategories[currentCategoryIndex];
		
		GameManager.Instance.Player.CurrentFootStepsSoundID = CurrentPlayerCategory.footStepsSoundID;
		GameManager.Instance.Player.CurrentSlideSoundID = CurrentPlayerCategory.slideSoundID;
		
		//Intialize the variable to keep track of the segments that end the current category
		lastCategoryEndSegments = new ArrayList();
		//Used for checking if the current segment is the end segment
		isEndSegment = false;
		
		//Use this to determine whether to spawn an obstacle
		this.nextObstaceSegmentsCount = UnityEngine.Random.Range(minObstacleSegments, maxObstacleSegments);
		this.lastObstacleDistance = 0;
		
		//Determine the height variation distance
		heightChangeDistance = UnityEngine.Random.Range(minHeightChangeDistance, maxHeightChangeDistance);
		lastHeightChangeDistance = 0;
		deltaHeight = this.prevDeltaHeight = this.nextDeltaHeight = 0;
		
		recurrenceCount = 0;
		segmentIsRecurring = false;
		
		// The generation mode
		this.generationMode = mode;
		
		// Instantiate the tree leaves variable
		treeLeaves = new List<SegmentTreeNode>();
		
		if(controller == null){
			controller = GameManager.Instance.PlayerController;
		}
		if(player == null){
			player = GameManager.Instance.Player;
		}
		
		this.InitCategories();
		
		
		GameObject spawnObject = this.GetNextSpawnSegment();
        Segment StartNode = null;
		
		StartSegment spawnSegment = spawnObject.GetComponent<StartSegment>();
		if(spawnSegment != null && spawnSegment.alternativeStartSegmentForRoot != null){
			StartNode = this.SpawnSegmentOfType(spawnSegment.alternativeStartSegmentForRoot.gameObject, StartingSegmentTransform,  0, spawnObject.GetComponent<Segment>().isStartSegment);
			spawnAlternateStartSegment = false;
		}else{
			StartNode = this.SpawnSegmentOfType(spawnObject, StartingSegmentTransform,  0, spawnObject.GetComponent<Segment>().isStartSegment);
		}
		
		
		StartNode.distanceCoveredTillSegmentStart = currentSegmentsDistance;
		StartNode.segmentDistance = Vector3.Distance(Vector3.zero, StartNode.NextSegmentPoints[0].localPosition);
		currentSegmentsDistance += StartNode.segmentDistance;
		if(StartNode.isStartSegment){
			GameManager.Instance.SendMessageToPlayer("UpdateSegmentInfo",StartNode.transform.position);
		}
		StartNode.isStartSegment = true;
		
		// Initialize the tree
        treeRoot = new SegmentTreeNode(StartNode);
        treeLeaves.Add(treeRoot);
		
		currentNumberOfSegmentsForCategory = 1;
		
		Vector3 playerStartPosition = Vector3.zero;
		
		if(pagodaStartSegment != null && pagodaStartSegment.gameObject.active){
			playerStartPosition = pagodaStartSegment.playerSpawningPoint.position;
		}else{
			playerStartPosition = (treeRoot.GetData() is StartSegment) ? (treeRoot.GetData() as StartSegment).playerSpawnPoint.position :  this.transform.position;
		}
		//since segments could not be lesser in the scene than active segments on the initial loading of scene..so lets incrementally spawn the segment
		while(Mathf.Abs(currentSegmentsDistance - Vector3.Distance(pagodaStartSegment.transform.localPosition, StartingSegmentTransform.transform.localPosition)) < activeSegmentsDistance)
		{
			SpawnSegmentsAtNextLevel();
		}

		coinSpawner.Init(controller.DistanceTravelled);
		
		powerupSpawner.Init(controller.DistanceTravelled);
		
		this.powerupSpawner.ListOfItems = this.CurrentSegmentCategory.PowerUps;

		return playerStartPosition;
	}
	
	internal void InitCategories()
	{
		foreach(SegmentCategory category in SegmentCategories){
		
			//Assign Random Numbers to Segments
			category.AssignRandomNumSegments();
			foreach(PowerUp powerup in category.PowerUps){
				if(DataManager.Instance.GetPowerUpData(powerup.PowerUpType).purchaseCount == 0){
					powerup.SpawningWeight = 0;
				}else{
					powerup.SpawningWeight = 1;
				}
			}
			
			if(category.StartSegment != null){
				category.StartSegment.category = category;
				if(category.StartSegment is StartSegment){
					if((category.StartSegment as StartSegment).alternativeStartSegmentForRoot != null){
						(category.StartSegment as StartSegment).alternativeStartSegmentForRoot.category = category;
					}	
				}
			}
			
			if(category.EndSegment != null){
				category.EndSegment.category = category;
			}
			
			if(category.beginContinousSegment != null){
				category.beginContinousSegment.category = category;
			}
			
			if(category.endContinousSegment != null){
				category.endContinousSegment.category = category;
			}
			
			if(category.OtherSegments != null && category.OtherSegments.Length > 0){
				foreach(Segment segment in category.OtherSegments){
					segment.category = category;
					if(segment is RecurringSegment){
						if((segment as RecurringSegment).recurringSegment != null){
							(segment as RecurringSegment).recurringSegment.category = category;
						}
						if((segment as RecurringSegment).endSegment != null){
							(segment as RecurringSegment).endSegment.category = category;
						}
					}
				}
			}
			
			foreach(Segment obs in category.Obstacles){
				obs.category = category;
			}
		}
	}
	
	public void Reset()
	{
        Segment[] segments = this.gameObject.GetComponentsInChildren<Segment>();
        if (segments != null)
        {
            foreach (Segment segment in segments)
            {
                segment.name += " Removed";
                segment.gameObject.SetActiveRecursively(false);
                //to be destroyed
                GameObject.Destroy(segment.gameObject);
            }
        }

		treeRoot = null;
		treeLeaves = null;
	}
	
	public void StartSegmentGeneration(){
		this.generateSegments = true;
	}
	
	public void StopSegmentGeneration(){
		this.generateSegments = false;
	}
	
	
	
	//spawns the next segment at every current leaf of the tree
	private void SpawnSegmentsAtNextLevel()
	{
		//Create a new queue for storing the generated leaves
		List<SegmentTreeNode> newLeaves = new List<SegmentTreeNode>();
		
        GameObject spawnObject = this.GetNextSpawnSegment();
		Segment spawnNodeSegment = spawnObject.GetComponent<Segment>();
		
		if(spawnNodeSegment.Pivot != null){
			//spawned a turn...so reset
			this.afterTurnSegmentCounter = this.obstacleFreeSegmentsAfterTurn;
			if(spawnNodeSegment.segmentType == Segment.SegmentTypes.LeftTurn || spawnNodeSegment.segmentType == Segment.SegmentTypes.Tee){
				this.leftTurnsCount++;
			}
			if(spawnNodeSegment.segmentType == Segment.SegmentTypes.RightTurn || spawnNodeSegment.segmentType == Segment.SegmentTypes.Tee){
				this.rightTurnsCount++;
			}
		}else{
			this.afterTurnSegmentCounter--;
		}
		
		float distance = 0;
		
		//Calculate the segment distance and also calculate the distance covered for the other segments
		if(spawnNodeSegment.Pivot != null){
			//This segment has a turn
			distance = Vector3.Distance(Vector3.zero, spawnNodeSegment.Pivot.localPosition);
			distance += Vector3.Distance(spawnNodeSegment.Pivot.localPosition, spawnNodeSegment.NextSegmentPoints[0].localPosition);
		}else{
			distance = Vector3.Distance(Vector3.zero, spawnNodeSegment.NextSegmentPoints[0].localPosition);
		}

		spawnNodeSegment.segmentDistance = distance;
		spawnNodeSegment.distanceCoveredTillSegmentStart = this.currentSegmentsDistance;
		
		
		this.currentSegmentsDistance += distance;
		
		if(DataManager.Instance.isFriendMarkerOn && GameManager.Instance.currentState != null
		  && GameManager.Instance.currentState.Name != "playingTutorial" 
		  && FriendsMarkerManager.instance != null
		  && FriendsMarkerManager.instance.FriendsData != null 
		  && FriendsMarkerManager.instance.FriendsData.Count > 0){
			
			friendMarkersSpawnList = new System.Collections.ArrayList();
			
			//iterate through all friend marker list
			FriendsMarkerData fmData;
			for(int i = FriendsMarkerManager.instance.FriendsData.Count - 1; i >= 0; i--){
				fmData = FriendsMarkerManager.instance.FriendsData[i] as FriendsMarkerData;
				
				float relativeDistance = 0f;
				
				if(this.currentSegmentsDistance >= fmData.distance && fmData.distance >= this.currentSegmentsDistance - distance){
					//set the spawn position
					relativeDistance = fmData.distance - (this.currentSegmentsDistance - distance);
					
					if(spawnNodeSegment.Pivot != null){
						//The segment has a turn
						
						//so compare with distance to Pivot first
						if(Vector3.Distance(Vector3.zero, spawnNodeSegment.Pivot.localPosition) >= (relativeDistance - 2f)){
							
							FriendMarkerSpawnInfo spawnInfo = new FriendMarkerSpawnInfo();
							
							spawnInfo.localPosition = (spawnNodeSegment.Pivot.localPosition - Vector3.zero).normalized*(relativeDistance - 2f);
							spawnInfo.message = fmData.friendName;
							spawnInfo.forwardVec = (Vector3.zero - spawnNodeSegment.Pivot.localPosition).normalized;
							
							friendMarkersSpawnList.Add(spawnInfo);
						}else if(spawnNodeSegment.NextSegmentPoints.Count == 2){
							//as this segment has a turn two comparisons are done.
							//compare the distance with first end segment
							FriendMarkerSpawnInfo spawnInfo = new FriendMarkerSpawnInfo();
							
							spawnInfo.localPosition = spawnNodeSegment.Pivot.localPosition + (spawnNodeSegment.NextSegmentPoints[0].localPosition - spawnNodeSegment.Pivot.localPosition).normalized*(
								relativeDistance - Vector3.Distance(Vector3.zero, spawnNodeSegment.Pivot.localPosition));
							
							spawnInfo.message = fmData.friendName;
							spawnInfo.forwardVec = (spawnNodeSegment.Pivot.localPosition - spawnNodeSegment.NextSegmentPoints[0].localPosition).normalized;
							friendMarkersSpawnList.Add(spawnInfo);
							
							//compare the distance with second end segmnt
							spawnInfo = new FriendMarkerSpawnInfo();
							
							spawnInfo.localPosition = spawnNodeSegment.Pivot.localPosition + (spawnNodeSegment.NextSegmentPoints[1].localPosition - spawnNodeSegment.Pivot.localPosition).normalized*(
								relativeDistance - Vector3.Distance(Vector3.zero, spawnNodeSegment.Pivot.localPosition));
							
							spawnInfo.message = fmData.friendName;
							spawnInfo.forwardVec = (spawnNodeSegment.Pivot.localPosition - spawnNodeSegment.NextSegmentPoints[1].localPosition).normalized;
							friendMarkersSpawnList.Add(spawnInfo);
						}else if(spawnNodeSegment.NextSegmentPoints.Count == 1){
							//compare the distance with first end segment
							
							FriendMarkerSpawnInfo spawnInfo = new FriendMarkerSpawnInfo();
							
							spawnInfo.localPosition = spawnNodeSegment.Pivot.localPosition + (spawnNodeSegment.NextSegmentPoints[0].localPosition - spawnNodeSegment.Pivot.localPosition).normalized*(
								relativeDistance - Vector3.Distance(Vector3.zero, spawnNodeSegment.Pivot.localPosition));
							
							spawnInfo.message = fmData.friendName;
							spawnInfo.forwardVec = (spawnNodeSegment.Pivot.localPosition - spawnNodeSegment.NextSegmentPoints[0].localPosition).normalized;
							friendMarkersSpawnList.Add(spawnInfo);
						}
					}else{
						//if its straight segment
						
						FriendMarkerSpawnInfo spawnInfo = new FriendMarkerSpawnInfo();
							
						spawnInfo.localPosition = (spawnNodeSegment.NextSegmentPoints[0].localPosition - Vector3.zero).normalized*(relativeDistance);
						spawnInfo.message = fmData.friendName;
						spawnInfo.forwardVec = (Vector3.zero - spawnNodeSegment.NextSegmentPoints[0].localPosition).normalized;
						
						friendMarkersSpawnList.Add(spawnInfo);
					}
				}
			}
		}//end of friend marker spawn list function
		
		// Already, we have the category index to move on for. This is possible as we would have already
		// generated all the segments that we need to.
		
		lastCategoryEndSegments = new ArrayList();
		
		// Now, create all the children of a leaf. These are also the current leaves of the tree.
		foreach(SegmentTreeNode leaf in this.treeLeaves)
		{
			foreach(Transform nextPoint in leaf.GetData().NextSegmentPoints)
        	{
				
				Segment segment = SpawnSegmentOfType(spawnObject, nextPoint, (leaf.GetData().SegmentDistanceMarker + 1), spawnObject.GetComponent<Segment>().isStartSegment);
   	 	    	SegmentTreeNode childNode = leaf.AddChild(segment);
				if(this.isEndSegment == true){
					lastCategoryEndSegments.Add(segment);
				}
				//Store the multi-node path for path selections
				if(segment.NextSegmentPoints.Count > 1){
					multiPathNodesGenerated.Enqueue(childNode);
				}
				
			}
			// Add those children to the queue for the new tree leaves
			newLeaves.AddRange(leaf.Children);
		}
		
		friendMarkersSpawnList = null;
		
		if(this.generationMode == GenerationModes.Random){
			if(this.currentNumberOfSegmentsForCategory >= this.CurrentSegmentCategory.NumSegments && this.segmentsAfterLastObstacleCount > this.nextObstaceSegmentsCount){
				this.currentCategoryIndex = GetNextCategoryIndex();
				//Reset variable values
				this.currentNumberOfSegmentsForCategory = 0;
				Debug.Log("*******currentNumberOfSegmentsForCategory:Zero*********");
				this.CurrentSegmentCategory.AssignRandomNumSegments();
				this.segmentsAfterLastObstacleCount = 0;
				this.nextObstaceSegmentsCount = UnityEngine.Random.Range(this.minObstacleSegments, this.maxObstacleSegments);
				
			}else if(!this.segmentIsRecurring){
				this.currentNumberOfSegmentsForCategory++;
			}
			
		}else if(generationMode == GenerationModes.Sequential){
			this.currentNumberOfSegmentsForCategory++;
		}
		this.isEndSegment = false;
		
		treeLeaves.Clear();
		treeLeaves.AddRange(newLeaves.ToArray());
		
		
		
	}
	
	
		
	private void UpdateIndexesForSequentialGeneration(){
		if(this.currentCategoryIndex < this.SegmentCategories.Length-1){
			this.currentCategoryIndex = GetNextCategoryIndex();
			//Reset all variable values
			this.currentSegmentIndex = 0;
		}
		this.currentNumberOfSegmentsForCategory = -1;
		
		this.coinSpawner.MaxGenerationDistance = Mathf.Clamp(this.coinSpawner.MaxGenerationDistance - 40.0f, this.coinSpawner.MinGenerationDistance, this.coinSpawner.MaxGenerationDistance);
        this.powerupSpawner.MaxGenerationDistance = Mathf.Clamp(this.powerupSpawner.MaxGenerationDistance - 40.0f, this.powerupSpawner.MinGenerationDistance, this.powerupSpawner.MaxGenerationDistance);
		
		if(this.controller.DistanceTravelled > this.lastCategoryChangeDistance + this.changeCategoryDistance){
			this.lastCategoryChangeDistance = this.controller.DistanceTravelled;
		}
		
	}
	
	public void PerformSegmentsCapacityCheck()
	{
		if(_currentSegment != null){
			SpawnSegmentsToCapacity(_currentSegment, 20.0f);
			Debug.Log(">>>SegmentsGenerator: PerformSegmentsCapacityCheck!");
		}else{
			Debug.Log("###Error: SegmentsGenerator: PerformSegmentsCapacityCheck: currentSegment is Null");
		}
	}
	void Update()
	{
		if(GameManager.Instance != null && !GameManager.Instance.IsPaused() && generateSegments && activateCapacityCheck && _currentSegment != null && 
			GameManager.Instance.PlayerController.DistanceTravelled - lastCapacityCheckDistance > 20.0f){
			//Don't generate extra segments...only the required capacity
			this.SpawnSegmentsToCapacity(_currentSegment, 10);
		}

		if(generationMode == GenerationModes.Random){
			RandomSegmentsUpdate();
			if(generateSegments && CurrentSegmentCategory.requiresHeightVariation){
				UpdateHeight();
			}
		}else if(generationMode == GenerationModes.Sequential){
			SequentialSegmentsUpdate();
		}
	}
	
	private void UpdateHeight(bool forceUpdate = false){
	}
	
	internal void RandomSegmentsUpdate()
	{
		if(this.generateSegments){
			coinSpawner.Update(controller.DistanceTravelled);
			
			if(!PowerUpsManager.Instance.IsBoostActivated){
				powerupSpawner.Update(controller.DistanceTravelled, this.treeLeaves[0].GetData().Category.PowerUps);
			}
		}
		
	}
	
	internal void SequentialSegmentsUpdate()
	{
		if(this.generateSegments){
			this.powerupSpawner.LastGenerationDistance = controller.DistanceTravelled;
		}
	}
	
	public bool GenerateItemsAtLeaves(InteractiveItem item){
		
		bool generated = true;
		bool segmentsAllowed = false;
		
		foreach (SegmentTreeNode leaf in this.TreeLeaves)
		{
			Segment segment = leaf.GetData();
			if(segment.AllowObjects == false){
				continue;
			}
			segmentsAllowed = true;
			if(!segment.GenerateItem(item, leaf.Parent.GetData())){
				generated = false;
			}
		}
		
		if(item is PowerUp){
			if(generated && !segmentsAllowed){
				generated = false;
			}
			return generated;
		}
		
		return true;
	}
	
	public void GenerateCoinsAtLeaves(InteractiveItem[] coins){
		foreach (SegmentTreeNode leaf in this.TreeLeaves)
		{
			Segment segment = leaf.GetData();
			if(segment.AllowObjects == false){
				continue;
			}
			if(leaf.Parent != null){
				segment.GenerateCoins(coins, leaf.Parent.GetData());
			}else{
				break;
			}
		}
	}
	
	public void SpawnSegmentsToCapacity(Segment currentPlayerSegment, float distanceAhead = 0)
	{
		activateCapacityCheck = true;
		_currentSegment = currentPlayerSegment;
		
		playerSegment = currentPlayerSegment.SegmentDistanceMarker;	
		
		CurrentPlayerCategory = currentPlayerSegment.category;
		
		lastCapacityCheckDistance = GameManager.Instance.PlayerController.DistanceTravelled;

		if(CurrentPlayerCategory != null){
			GameManager.Instance.Player.CurrentFootStepsSoundID = CurrentPlayerCategory.footStepsSoundID;
			GameManager.Instance.Player.CurrentSlideSoundID = CurrentPlayerCategory.slideSoundID;
		}
		
		int DistanceMarker = treeRoot.GetData().SegmentDistanceMarker;
		
		if(this.currentSegmentsDistance - (currentPlayerSegment.distanceCoveredTillSegmentStart+currentPlayerSegment.segmentDistance+distanceAhead) < 	
			this.activeSegmentsDistance ){
			
			while(	Mathf.Abs(currentSegmentsDistance - (currentPlayerSegment.distanceCoveredTillSegmentStart+currentPlayerSegment.segmentDistance + distanceAhead)) < activeSegmentsDistance)
			{
				SpawnSegmentsAtNextLevel();
			}
		}
		
		//Remove all the unwanted segments
		if(currentPlayerSegment != treeRoot.GetData() && 
			(currentPlayerSegment.distanceCoveredTillSegmentStart - (treeRoot.GetData().distanceCoveredTillSegmentStart+treeRoot.GetData().segmentDistance))> 15f){
			SegmentTreeNode nextRoot = treeRoot.GetChild(0);
			RemoveSegment(treeRoot.GetData());
			
			treeRoot = nextRoot;
			while(currentPlayerSegment != treeRoot.GetData()&&
				nextRoot != currentPlayerSegment.SegmentNode.Parent &&
				(currentPlayerSegment.distanceCoveredTillSegmentStart - (treeRoot.GetData().distanceCoveredTillSegmentStart+treeRoot.GetData().segmentDistance))> 15f  )
			{			
				nextRoot = treeRoot.GetChild(0);
				RemoveSegment(treeRoot.GetData());
				treeRoot = nextRoot;
			}
		}
	}
	
	private void RemoveSegment(Segment segment){
		GameObject.Destroy(segment.gameObject);
	}
	
	public void ChoosePath(int index)
	{
		SegmentTreeNode multiPathNode = null;
		do{
			if(multiPathNodesGenerated.Count > 0)
            {
				multiPathNode = multiPathNodesGenerated.Dequeue();
			}
			else
				break;
			
		}while(multiPathNode == null || multiPathNode.GetData() == null);
		
		if(multiPathNodesGenerated.Count == 0){
			if(multiPathNode == null || multiPathNode.GetData() == null){
				return;
			}
		}

		currentMultiNode = multiPathNode.GetData();
		
		int numChildren = multiPathNode.GetChildCount();
        
		//Remove the unwanted subtree
        for (int i = 0; i < numChildren; i++)
        {
            if (i != index)
            {
                SegmentTreeNode child = multiPathNode.GetChild(i);

                //Destroy the unwant segments recursively
                child.Traverse(child, RemoveSegment);
            }
        }
        multiPathNode.RemoveChildrenExcept(index);
		
		
		//Update the leaves in the Tree
        List<SegmentTreeNode> leaves = new List<SegmentTreeNode>();
        multiPathNode.GetLeaves(multiPathNode.GetChild(0), ref leaves);
        treeLeaves.Clear();
        treeLeaves.AddRange(leaves.ToArray());
	}
	
	private GameObject GetNextSpawnSegment()
	{
		prevSelectedSegment = currSelectedSegment;
		bool startSegment = false;
		//check if the start segment should be spawned
		if(this.currentNumberOfSegmentsForCategory == 0 && !this.segmentIsRecurring)
		{
			//just spawn the start segment and proceed...
			currSelectedSegment = this.CurrentSegmentCategory.StartSegment.gameObject;
			startSegment = true;
			
			//Determine if the start segment needs to be replaced
			if(spawnAlternateStartSegment == true && this.CurrentSegmentCategory.StartSegment is StartSegment && (this.CurrentSegmentCategory.StartSegment as StartSegment).alternativeStartSegmentForRoot != null){
				currSelectedSegment = (this.CurrentSegmentCategory.StartSegment as StartSegment).alternativeStartSegmentForRoot.gameObject;
				Debug.Log("*******currentNumberOfSegmentsForCategory Alternate will spawn*********");
			}
			spawnAlternateStartSegment = false;
			//We are back to 0
			segmentsAfterLastObstacleCount = 0;
			
			//Only change height for those categories that can accomodate this change
			if(this.CurrentSegmentCategory.requiresHeightVariation && !spawnEndContinousSegment && !spawnBeginContinousSegment){
				UpdateHeight(true);
			}
			
			//Adjust the previous category
			//Check if there are any lastCategoryEndSegments
			if(this.lastCategoryEndSegments != null && this.lastCategoryEndSegments.Count > 0){
				foreach(Segment lastCategorySegment in this.lastCategoryEndSegments){
					if(lastCategorySegment == null){
						continue;
					}
					if(lastCategorySegment is VariableHeightSegment){
						
						(lastCategorySegment as VariableHeightSegment).AdjustEndFillGap( (
							CurrentSegmentCategory.StartSegment is VariableHeightSegment)
							?this.PrevHeightVariation:0);
					}else{
						prevDeltaHeight = 0;
					}
					
				}
			}
			
			
		}
		else if(this.generationMode == GenerationModes.Random && this.currentNumberOfSegmentsForCategory >= this.CurrentSegmentCategory.NumSegments && 
			!this.segmentIsRecurring && this.segmentsAfterLastObstacleCount >= this.nextObstaceSegmentsCount)
		{
			//just spawn the end segment and proceed...
			currSelectedSegment = this.CurrentSegmentCategory.EndSegment.gameObject;
			isEndSegment = true;
		}
		else if(generationMode == GenerationModes.Sequential && 
			this.currentSegmentIndex >= this.CurrentSegmentCategory.OtherSegments.Length)
		{
			//just spawn the end segment and proceed...
			currSelectedSegment = this.CurrentSegmentCategory.EndSegment.gameObject;
			UpdateIndexesForSequentialGeneration();
			segmentsAfterLastObstacleCount = 0;
		}
		else if(this.generationMode == GenerationModes.Random)
		{
			//must be spawnning something random (segment/obstacle)
			if(this.segmentIsRecurring)
			{
				if(this.recurrenceCount == 1)
				{
					//Its the last one
					this.currSelectedSegment = this.currentRecurringSegment.endSegment.gameObject;
					this.segmentIsRecurring = false;
					this.segmentsAfterLastObstacleCount = 0;
					this.nextObstaceSegmentsCount = UnityEngine.Random.Range(minObstacleSegments, maxObstacleSegments);
				}
				else if(this.recurrenceCount > 1)
				{
					this.currSelectedSegment = this.currentRecurringSegment.recurringSegment.gameObject;
				}
				this.recurrenceCount--;
			}
			else if(!this.spawnBeginContinousSegment && this.segmentsAfterLastObstacleCount > this.nextObstaceSegmentsCount 
				&& this.CurrentSegmentCategory.Obstacles.Length > 0 && this.afterTurnSegmentCounter <= 0 &&
				this.currentNumberOfSegmentsForCategory < this.CurrentSegmentCategory.NumSegments)
			{
				Segment obstacle = GetRandomObstacle();
				
				int obstacleRetries = 0;
				while(obstacle != null && !ValidateSelectedObstacle(obstacle))
				{
					if(obstacleRetries <= 4){
						obstacle = GetRandomObstacle();
						obstacleRetries++;
					}else{
						obstacle = this.CurrentSegmentCategory.OtherSegments[GetRandomSegment()];
					}
				}
				
				if(obstacle == null){
					obstacle = this.CurrentSegmentCategory.OtherSegments[GetRandomSegment()];
				}else{
					if(obstacle.segmentType == Segment.SegmentTypes.LeftTurn || 
						obstacle.segmentType == Segment.SegmentTypes.Tee){
						if(this.LeftTurnsCount >= 2){
							obstacle = this.CurrentSegmentCategory.OtherSegments[this.GetRandomSegment()];
						}
					}
					if(obstacle.segmentType == Segment.SegmentTypes.LeftTurn || 
						obstacle.segmentType == Segment.SegmentTypes.Tee){
						if(this.RightTurnsCount >= 2){
							obstacle = this.CurrentSegmentCategory.OtherSegments[this.GetRandomSegment()];
						}
					}
				}
				
				if(obstacle != null){	
					currSelectedSegment = obstacle.gameObject;	
				}else{
					currSelectedSegment = null;
				}
				
				if(currSelectedSegment != null){
					RecurringSegment r = currSelectedSegment.GetComponent<RecurringSegment>();
					if(r != null){
						this.segmentIsRecurring = true;
						this.currentRecurringSegment = r;
						r.SetRandomCount();
						this.recurrenceCount = r.Count + 1;
					}
					VariableHeightSegment vhs = currSelectedSegment.GetComponent<VariableHeightSegment>();
					if(vhs != null && vhs.isEndContinousSegment){
						this.nextDeltaHeight = UnityEngine.Random.Range(-1,2);
						this.spawnBeginContinousSegment = true;
						this.currentEndContinousSegment = vhs;
					}
					
					//Update consecutive turn counter
					if(obstacle.segmentType == Segment.SegmentTypes.Tee || 
						obstacle.segmentType == Segment.SegmentTypes.LeftTurn || obstacle.segmentType == Segment.SegmentTypes.RightTurn){
						this.consecutiveTurnsCount++;
					}else{
						this.consecutiveTurnsCount = 0;
					}
				}
				
				this.nextObstaceSegmentsCount = UnityEngine.Random.Range(minObstacleSegments, maxObstacleSegments);
				this.segmentsAfterLastObstacleCount = 0;				
				if(currSelectedSegment == null){
					return this.GetNextSpawnSegment();
				}
			}
			else
			{
				bool continousSegmentHandled = false;
				if(spawnEndContinousSegment||spawnBeginContinousSegment){
					if(this.CurrentSegmentCategory.requiresHeightVariation && 
					   CurrentSegmentCategory.beginContinousSegment != null && CurrentSegmentCategory.endContinousSegment != null){
						if(spawnBeginContinousSegment){
							prevDeltaHeight = deltaHeight;
							deltaHeight = nextDeltaHeight;
							Debug.Log("currentEndContinousSegment: " + currentEndContinousSegment.gameObject.name);
							if(currentEndContinousSegment.beginContinousSegment != null){
								if(currentEndContinousSegment.beginContinousSegment.gameObject != null){
									Debug.Log("currentEndContinousSegment.beginContinousSegment: " + currentEndContinousSegment.beginContinousSegment.gameObject.name);
								}else{
									Debug.Log("currentEndContinousSegment.beginContinousSegment.gameObject NULL ");
								}
							}else{
								Debug.Log("currentEndContinousSegment.beginContinousSegment NULL");
							}
							currSelectedSegment = currentEndContinousSegment.beginContinousSegment.gameObject;
							
							spawnBeginContinousSegment = false;
							//We are back to 0
							segmentsAfterLastObstacleCount = 0;
							this.nextObstaceSegmentsCount = UnityEngine.Random.Range(minObstacleSegments, maxObstacleSegments);
						}
						
						continousSegmentHandled = true;
						
					}
				}//end of if spanwEndContinousSegment
				
				if(!continousSegmentHandled){
					int segment = GetRandomSegment();
				
					while(!ValidateSelectedSegment(segment))
					{
						segment = this.GetRandomSegment();
					}
					
					if(this.CurrentSegmentCategory.OtherSegments[segment] is RecurringSegment){
						this.segmentIsRecurring = true;
						this.currentRecurringSegment = this.CurrentSegmentCategory.OtherSegments[segment] as RecurringSegment;
						(this.CurrentSegmentCategory.OtherSegments[segment] as RecurringSegment).SetRandomCount();
						this.recurrenceCount = (this.CurrentSegmentCategory.OtherSegments[segment] as RecurringSegment).Count + 1;
					}
					
					//Update consecutive turn counter
					if(this.CurrentSegmentCategory.OtherSegments[segment].segmentType == Segment.SegmentTypes.Tee || 
						this.CurrentSegmentCategory.OtherSegments[segment].segmentType == Segment.SegmentTypes.LeftTurn ||
						this.CurrentSegmentCategory.OtherSegments[segment].segmentType == Segment.SegmentTypes.RightTurn){
						this.consecutiveTurnsCount++;
					}else{
						this.consecutiveTurnsCount = 0;
					}
					
					currSelectedSegment = this.CurrentSegmentCategory.OtherSegments[segment].gameObject;
				}
			}//end of else
		}
		else if(generationMode == GenerationModes.Sequential)
		{
			//must be spawnning a sequential database of segments.
			if(currentSegmentIndex >= this.CurrentSegmentCategory.OtherSegments.Length)
			{
				currentSegmentIndex = 0;
			}
			
			currSelectedSegment = this.CurrentSegmentCategory.OtherSegments[currentSegmentIndex].gameObject;
	
			currentSegmentIndex++;
		}
		
		//Process the segment to set start segment info
		currSelectedSegment.GetComponent<Segment>().isStartSegment = startSegment;
		
		//Always increment
		segmentsAfterLastObstacleCount++;
		
		return currSelectedSegment;
	}
	
	private bool ValidateSelectedSegment(int segmentIndex)
	{
		if(prevSelectedSegment != null){
			//No Tee after tee
			Segment prevSegment = prevSelectedSegment.GetComponent<Segment>();
			Segment selectedSegment = this.CurrentSegmentCategory.OtherSegments[segmentIndex];
			
			if(prevSegment.segmentType == Segment.SegmentTypes.Tee && selectedSegment.segmentType == Segment.SegmentTypes.Tee){
				return false;
			}
			
		}
		
		if(this.consecutiveTurnsCount >= 2){
			if(this.CurrentSegmentCategory.OtherSegments[segmentIndex].segmentType == Segment.SegmentTypes.LeftTurn || 
				this.CurrentSegmentCategory.OtherSegments[segmentIndex].segmentType == Segment.SegmentTypes.RightTurn ||
				this.CurrentSegmentCategory.OtherSegments[segmentIndex].segmentType == Segment.SegmentTypes.Tee){
				
				return false;
			}
		}
		
		return true;
	}

	private bool ValidateSelectedObstacle(Segment obstacle)
	{
		//Check for obstacles
		if(prevSelectedSegment != null){
			Segment prevSegment = prevSelectedSegment.GetComponent<Segment>();
			
			if(prevSegment.segmentType == Segment.SegmentTypes.Tee && obstacle.segmentType == Segment.SegmentTypes.Tee){
				return false;
			}
			
		}
		
		if(this.consecutiveTurnsCount >= 2){
			if(obstacle.segmentType == Segment.SegmentTypes.LeftTurn || 
				obstacle.segmentType == Segment.SegmentTypes.RightTurn ||
				obstacle.segmentType == Segment.SegmentTypes.Tee){
				
				return false;
			}
		}
		
		
		if(obstacle.segmentType == Segment.SegmentTypes.Tee)
		{
			return (this.LeftTurnsCount < 2 && this.RightTurnsCount < 2);
		}
		else if(obstacle.segmentType == Segment.SegmentTypes.RightTurn)
		{
			return this.RightTurnsCount < 2;
		}
		else if(obstacle.segmentType == Segment.SegmentTypes.LeftTurn)
		{
			
			return this.LeftTurnsCount < 2;
		}
		
		return true;
	}
	
	//returns a random segment index
	private int GetRandomSegment() 
	{
		int totalSpawningWeight = 0;
		
		Segment[] categorySegments = this.CurrentSegmentCategory.OtherSegments;
		
		int len = categorySegments.Length;
		
		//total spawn weight
		for (int i = 0; i < len; i++)
		{
			totalSpawningWeight+= (int)categorySegments[i].GetComponent<Segment>().SpawnWeightModified;
		}
		
		//getting random number below the total spawn weight
		int randomIndex = UnityEngine.Random.Range(0, totalSpawningWeight);
	
		//return the index using the total spawn weight
		for (int i = 0; i<len; i++)
		{
			if (randomIndex < categorySegments[i].GetComponent<Segment>().SpawnWeightModified)
			{
				return i;
			}
			
			randomIndex -= (int)categorySegments[i].GetComponent<Segment>().SpawnWeightModified;
		}
		
		//if nothing is returned, return 0
		return 0;
	}
	
	public Segment GetRandomObstacle() 
	{
		int totalSpawningWeight = 0;
		
		Segment[] categorySegments = CurrentSegmentCategory.Obstacles;
		
		int len = categorySegments.Length;
		
		//total spawn weight
		for (int i = 0; i < len; i++)
		{
			totalSpawningWeight+= categorySegments[i].GetComponent<Segment>().SpawningWeight;
		}
		
		if(totalSpawningWeight <= 0)
		{
			return null;
		}
		
		//getting random number below the total spawn weight
		int randomIndex = UnityEngine.Random.Range(0, totalSpawningWeight);
	
		//return the index using the total spawn weight
		for (int i = 0; i<len; i++)
		{
			if (randomIndex < categorySegments[i].GetComponent<Segment>().SpawningWeight)
			{
				return CurrentSegmentCategory.Obstacles[i];
			}
			
			randomIndex -= categorySegments[i].GetComponent<Segment>().SpawningWeight;
		}

		//if nothing is returned, return the first obstacle
		return CurrentSegmentCategory.Obstacles[0];
	}
	
	
	/// <summary>
	/// Spawns the selected segment at the end point.
	/// </summary>
	/// <param name="endPoint">The end point when to spawn the segment</param>
	/// <param name="distanceMarker">Distance marker, which will be the part segments hierarchy</param>
 	private Segment SpawnSegmentOfType(GameObject newSegmentPrefab , Transform endPoint, int distanceMarker, bool isStart)
	{
		//creating new level segment
		GameObject newBlock = GameObject.Instantiate(newSegmentPrefab, endPoint.position, endPoint.rotation) as GameObject;
	
		//setting slice parent
		newBlock.transform.parent = this.transform;
		
		if(showSegmentDebugInfo){
			GameObject text = GameObject.Instantiate(this.debugSegmentStartIndicator, endPoint.position, endPoint.rotation) as GameObject;
			text.transform.parent = newBlock.transform;
			text.GetComponentInChildren<TextMesh>().text = newSegmentPrefab.name;
		}
		
		//FRIEND MARKER
		if(DataManager.Instance.isFriendMarkerOn && GameManager.Instance.currentState != null
		  && GameManager.Instance.currentState.Name != "playingTutorial" && 
			this.friendMarkersSpawnList != null 
		  && this.friendMarkersSpawnList.Count > 0){
			for(int i = 0; i < this.friendMarkersSpawnList.Count; i++){
				FriendMarkerSpawnInfo spawnInfo = this.friendMarkersSpawnList[i] as FriendMarkerSpawnInfo;
				
				//Spawn Friend Marker
				GameObject text = GameObject.Instantiate(this.FriendMarkerPrefab, endPoint.position, endPoint.rotation) as GameObject;
				text.transform.parent = newBlock.transform;
				if(spawnInfo.forwardVec.x >= 0.5f){
					text.transform.Rotate(new Vector3(0,-90,0));
				}else if(spawnInfo.forwardVec.x <= -0.5f){
					text.transform.Rotate(new Vector3(0,90,0));
				}
				text.transform.localPosition = spawnInfo.localPosition;
				text.GetComponentInChildren<TextMesh>().text = spawnInfo.message;
			}
		}
		
		Segment segment = newBlock.GetComponent<Segment>();
		
		segment.SegmentDistanceMarker = distanceMarker;
		segment.Category = this.CurrentSegmentCategory;
		segment.isStartSegment = isStart;
		return segment;
	}
	
	public bool CategoryHasObstacles(){
		return this.CurrentSegmentCategory.Obstacles.Length > 0;
	}
	
	public SegmentCategory CurrentSegmentCategory
	{
		get{
			return this.SegmentCategories[currentCategoryIndex];
		}
	}
	
	public void OnNewCategoryStartSegmentEntered()
	{
		this.powerupSpawner.ListOfItems = this.CurrentSegmentCategory.PowerUps;
	}
	
	private int GetNextCategoryIndex(){
		int newIndex = currentCategoryIndex;
		
		// Handling for sequential segment generation
		if(this.generationMode == GenerationModes.Sequential && this.currentCategoryIndex+1 >= this.SegmentCategories.Length){
			//Change the segment categories list with the tutorial segment category list
			this.SegmentCategories = TutorialManager.Instance.transitionCategory;
			return 0;
		}
		
		for(int i=0;i<this.SegmentCategories.Length;i++){
			newIndex = ((newIndex + 1) >= this.SegmentCategories.Length)?0:newIndex+1;
			
			if(this.SegmentCategories[newIndex].isEnabled == true){
				break;
			}
		}
		
		if(this.SegmentCategories[newIndex].isEnabled == false){
			return this.currentCategoryIndex;
		}
		
		return newIndex;
	}
	
	internal void DeactivateTurboSpeedAfterDuration(float duration){
	}
	
	private void BroadcastDeactivateTurboSpeed(){
		this.BroadcastMessage("TurboRunDeactivate", SendMessageOptions.DontRequireReceiver);
	}
	
	internal void ApplyObstacleSettings(Obstacle.DifficultySetting settings){
		if(settings == null){
			UnityEngine.Debug.LogError("Applying Null Settings!!");
			return;
		}
		
		foreach(SegmentCategory category in this.SegmentCategories){
			if(category.Obstacles != null && category.Obstacles.Length > 0){
				foreach(Segment obstacle in category.Obstacles){
					obstacle.ApplyObstacleSettings(settings);
				}
			}
		}
	}
	
	//Apply Segment Settings
	internal void ApplySegmentSettings(Segment.DifficultySetting settings){
		if(this.SegmentCategories != null){
			foreach(SegmentCategory category in this.SegmentCategories){
				if(category.OtherSegments != null){
					foreach(Segment segment in category.OtherSegments){
						segment.ApplySegmentSettings(settings);
					}
				}
			}
		}
	}
	
	//Apply Segment Categories' settings
	internal void ApplySegmentCategoriesSettings(SegmentCategory.DifficultySetting settings){
		foreach(SegmentCategory category in this.SegmentCategories){
			category.ApplySegmentCategorySettings(settings);
		}
	}
	
	//Apply Powerups Settings
	internal void ApplyPowerUpsSettings(DifficultyLevel.PowerUpSettings settings){
		this.powerupSpawner.MinGenerationDistance = settings.MinDistance;
		this.powerupSpawner.MaxGenerationDistance = settings.MaxDistance;
	}
	
	//Apply Coin settings
	internal void ApplyCoinsSettings(DifficultyLevel.CoinSettings settings){
		this.coinSpawner.MinGenerationDistance = settings.MinDistance;
		this.coinSpawner.MaxGenerationDistance = settings.MaxDistance;
	}
}
