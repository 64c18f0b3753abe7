/*
 * Builds one piece of an endless track and fills it with coins, obstacles and power-ups. When the
 * player first really enters it, the segment reports its position if it has no Pivot, asks
 * SegmentsGenerator for more segments and may start a new category. Obstacles and power-ups take
 * spawn points from the front of their lists. Coin strips run backward from the exit point 1.5
 * units per coin, bending at a Pivot and moving on to parent segments through SegmentNode. Walls
 * follow the boost state, and nested DifficultySetting classes carry XML-loaded weights and counts
 * that the Apply methods copy in.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
public class Segment : MonoBehaviour {

    public SegmentCategory category;

    //Distance between start of segment and end of segment
    public float segmentDistance;

    //Distance from start of the 'LevelGenerator' to this segment.
    public float distanceCoveredTillSegmentStart = 0;

    //XML Imports
    [HideInInspector] public SegmentCategory Category;
    /// <summary>
    /// When true, the first accepted player entry also calls OnNewCategoryStartSegmentEntered.
    /// </summary>
    [HideInInspector] public bool isStartSegment = false;
    /// <summary>
    /// Makes the array overload of GenerateCoins skip this segment. In SpawnItems it also stops a
    /// strip that reaches this segment, but only in the branch for segments without a Pivot.
    /// </summary>
    public bool disableCoins = false;
    /// <summary>
    /// Each point is removed when used, so every obstacle spawn point serves at most one obstacle,
    /// in list order.
    /// </summary>
    public List<Transform> ObstacleSpawnPts;
    public List<Transform> PowerUpSpawnPts;
    /// <summary>
    /// ActiveTurnTrigger treats index 0 as the left trigger and index 1 as the right one, so at
    /// least two entries are required.
    /// </summary>
    public TurnActivationTrigger[] turnTriggers;
    /// <summary>
    /// Receives obstacle difficulty settings through ApplyObstacleSettings; when null, those
    /// settings are only logged and dropped.
    /// </summary>
    public Obstacle primaryObstacle;
    public bool AllowObjects;


    public SegmentTypes segmentType;

    private AvailablePath availablePathComponent;

    /// <summary>
    /// When false, the array overload of GenerateCoins returns true without placing anything.
    /// </summary>
    public bool canStartCoinStrip = true;

    /// <summary>
    /// Copied into deltaX of each coin, taken from whichever segment the strip is walking through
    /// at that coin.
    /// </summary>
    public float coinStripDelta = 0.8f;

    public Obstacle[] obstacles;

    /// <summary>
    /// SpawnItems follows Parent.GetData() from here to carry a coin strip back into the previous
    /// segment, so this must be set before a strip reaches this segment's start.
    /// </summary>
    private SegmentTreeNode segmentNode;
    public SegmentTreeNode SegmentNode { get { return segmentNode; } set { segmentNode = value; } }

    public int SegmentDistanceMarker;

    /// <summary>
    /// Looked up once on first use and cached.
    /// </summary>
    public AvailablePath AvailablePathComponent { get { if (availablePathComponent == null) availablePathComponent = GetComponent<AvailablePath>(); return availablePathComponent; } }

    /// <summary>
    /// Element 0 serves as the exit point in Start and in coin placement, so the list must hold at
    /// least one transform.
    /// </summary>
    public List<Transform> NextSegmentPoints;

    //Segment Space tools
    public float weightFactor = 1f;
    /// <summary>
    /// A non-null Pivot marks a turning segment. It changes how the length is measured, how
    /// triggers are handled and how coins and items bend.
    /// </summary>
    public Transform Pivot;

    public int SpawningWeight;

    private Quaternion finalRotation;

    float totalLengthInSegmentSpace;

    float maxWidthOfSegment;

    /// <summary>
    /// SpawningWeight scaled by weightFactor; for example, 4 * 0.5 gives 2.
    /// </summary>
    public float SpawnWeightModified
    {
        get
        {
            return SpawningWeight * weightFactor;
        }
    }

    public enum SegmentTypes
    {
        Straight,
        LeftTurn,
        RightTurn,
        Tee,
        LeftPartial,
        RightPartial
    }

    //TurnSegment
    public enum TurnDirections
    {
        Left,
        Right,
        LeftOrRight,
        None
    }
    /// <summary>
    /// Sent as the argument of the AutoTurn message.
    /// </summary>
    public TurnDirections turnDirection = TurnDirections.None;
    protected TurnDirections chosenDirection;

    internal bool isInPivotTrigger;

    /// <summary>
    /// Hides the walls, makes sure placement colliders exist, and measures length and width before
    /// any boost state is applied.
    /// </summary>
    protected virtual void Start()
    {
        finalRotation = Quaternion.identity;

        if (Walls != null)
        {
            // After hiding, wallsActive reads false, which is the state DisableWalls needs before
            // it will hide the walls again.
            Walls.SetActiveRecursively(false);
            wallsActive = Walls.active;
        }

        if (Colliders == null)
        {
            // Falls back to the box colliders under a child named ItemPlacementColliders and still
            // logs an error.
            Colliders = transform.FindChild("ItemPlacementColliders").gameObject.GetComponentsInChildren<BoxCollider>();
            Debug.LogError("Segment Error: Colliders are Null! : " + gameObject.name);
        }

        //Segment with turning
        if (Pivot != null)
        {
            // For a turning segment, length runs from origin to pivot and then from pivot to exit.
            // For example, legs of 6 and 4 give 10.
            float spaceFromStart = Vector3.Distance(transform.position, Pivot.position);
            float spaceFromPivot = Vector3.Distance(Pivot.position, NextSegmentPoints[0].position);

            totalLengthInSegmentSpace = spaceFromStart + spaceFromPivot;

            // Width is taken from the x extent of the pivot's collider bounds.
            maxWidthOfSegment = Pivot.collider.bounds.extents.x;
        }
        else
        {
            // Width is the segment collider's bounds extents projected onto the segment's right
            // axis.
            maxWidthOfSegment = Vector3.Dot(collider.bounds.extents, transform.right);

            totalLengthInSegmentSpace = Vector3.Distance(transform.position, NextSegmentPoints[0].position);
        }

        // A segment created while boost is active shows its walls at once.
        if (PowerUpsManager.Instance.IsBoostActivated)
            EnableWalls();
    }

    public GameObject Walls;
    /// <summary>
    /// Placement areas from which GetPositionAhead picks one at random.
    /// </summary>
    public BoxCollider[] Colliders;
    bool wallsActive;
    /// <summary>
    /// Makes entry handling run once per segment.
    /// </summary>
    bool segmentEntered;

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !segmentEntered)
        {
            // Ignores entries more than 5 units from the segment origin. segmentEntered stays
            // false, so a later entry closer in still counts.
            if (Vector3.Distance(other.transform.position, transform.position) > 5f)
            {
                Debug.Log("TriggerEnter cancelled: Illegal TriggerEntered: " + gameObject.name);
                return;
            }

            segmentEntered = true;

            // Only segments without a Pivot send their position through UpdateSegmentInfo.
            if (Pivot == null)
            {
                other.SendMessage("UpdateSegmentInfo", transform.position);
            }

            //If entering the segment triggers the spawn of a series of other segments:
            SegmentsGenerator.Instance.SpawnSegmentsToCapacity(this, 0);

            //If flagged as StartSegment of a new category, trigger the start of that category:
            if (isStartSegment)
                SegmentsGenerator.Instance.OnNewCategoryStartSegmentEntered();
        }
    }

    /// <summary>
    /// Leaving a turning segment lowers the generator's turn counters (a Tee lowers both) and turns
    /// off turn input. This runs on every player exit, because no entered flag guards it.
    /// </summary>
    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && Pivot != null)
        {
            if (segmentType == SegmentTypes.LeftTurn || segmentType == SegmentTypes.Tee)
                SegmentsGenerator.Instance.leftTurnsCount--;

            if (segmentType == SegmentTypes.RightTurn || segmentType == SegmentTypes.Tee)
                SegmentsGenerator.Instance.RightTurnsCount--;

            other.SendMessage("DisableTurnInput");
        }
    }

    /// <summary>
    /// Hides the walls once boost has ended; DisableWalls applies its own wallsActive check.
    /// </summary>
    protected virtual void Update()
    {
        if (Walls != null)
        {
            if (Walls.active)
            {
                if (!PowerUpsManager.Instance.IsBoostActivated)
                    DisableWalls();
            }
        }
    }

    /// <summary>
    /// Turning Left enables trigger 0 and disables trigger 1, and turning Right does the reverse.
    /// Any other direction leaves both as they were.
    /// </summary>
    internal void ActiveTurnTrigger()
    {
        if (GameManager.Instance.PlayerController.TurningDirection == Segment.TurnDirections.Left)
        {
            turnTriggers[0].gameObject.SetActiveRecursively(true);
            turnTriggers[1].gameObject.SetActiveRecursively(false);
        }
        else
            if (GameManager.Instance.PlayerController.TurningDirection == TurnDirections.Right)
            {
                turnTriggers[0].gameObject.SetActiveRecursively(false);
                turnTriggers[1].gameObject.SetActiveRecursively(true);
            }
    }

    void AutoTurn()
    {
        GameManager.Instance.SendMessageToPlayer("AutoTurn", turnDirection);
    }

    protected virtual void InPivotTrigger()
    {
        isInPivotTrigger = true;
    }

    /// <summary>
    /// Returns false when no obstacle spawn points remain. Otherwise the first point is used up and
    /// the obstacle faces that point's forward axis.
    /// </summary>
    public bool GenerateObstacle(Obstacle item)
    {
        var spawnPoint = GetObstacleSpawnPoint(item);
        if (spawnPoint != null)
        {
            Vector3 itemPos = spawnPoint.position;
            Vector3 itemDir = spawnPoint.forward;

            SpawnItem(itemPos, itemDir, item);

            return true;
        }
        else
            return false;
    }

    public bool GeneratePowerup(PowerUp item)
    {
        var spawnPoint = GetPowerUpSpawnPoint(item);

        if (spawnPoint != null)
        {
            Vector3 itemPos = spawnPoint.position;
            Vector3 itemDir = spawnPoint.forward;

            // Sets the passed item's BatchValue to 1 so that SpawnItem creates a single copy.
            item.BatchValue = 1;

            SpawnItem(itemPos, itemDir, item);

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Dispatches on runtime type, checking Coin first; any other type returns false. For coins the
    /// single-coin overload is used, which ignores prevSegment.
    /// </summary>
    public bool GenerateItem(InteractiveItem item, Segment prevSegment)
    {
        if (item is Coin)
            return GenerateCoins((item as Coin), prevSegment);
        else if (item is Obstacle)
            return GenerateObstacle((item as Obstacle));
        else if (item is PowerUp)
            return GeneratePowerup((item as PowerUp));

        return false;
    }

    /// <summary>
    /// Returns true in every case, creating BatchValue copies at a position from GetPositionAhead
    /// along the segment's forward axis.
    /// </summary>
    public bool GenerateCoins(Coin item, Segment prevSegment)
    {
        Vector3 itemPos = GetPositionAhead(item);

        Vector3 itemDir = transform.forward;

        SpawnItem(itemPos, itemDir, item);

        return true;
    }


    Segment currentSpawnSegment;

    /// <summary>
    /// Returns false only when prevSegment is null, and true when coins are skipped. The strip
    /// starts at the exit point's x and z, with the height from GetPositionAhead.
    /// </summary>
    public bool GenerateCoins(InteractiveItem[] coins, Segment prevSegment)
    {
        if (prevSegment == null)
            return false;

        currentSpawnSegment = this;

        //Skip spawn
        if (currentSpawnSegment.disableCoins || !canStartCoinStrip)
            return true;

        var item = coins[0];

        // The first coin's BatchValue becomes the strip length, which makes GetPositionAhead treat
        // it as a batch.
        item.BatchValue = coins.Length;

        Vector3 candidatePos = GetPositionAhead(item);

        candidatePos = new Vector3(currentSpawnSegment.NextSegmentPoints[0].position.x, candidatePos.y, currentSpawnSegment.NextSegmentPoints[0].position.z);

        Vector3 candidateDir;
        if (currentSpawnSegment.Pivot != null)
        {
            // Direction is the flattened pivot-to-exit leg. For example, pivot (0,0,5) and exit
            // (0,0,10) give (0,0,1), so coins fall at z 10, 8.5, 7 and so on.
            candidateDir = currentSpawnSegment.NextSegmentPoints[0].position - currentSpawnSegment.Pivot.position;
            candidateDir = new Vector3(candidateDir.x, 0f, candidateDir.z);
        }
        else
            candidateDir = currentSpawnSegment.gameObject.transform.forward;

        candidateDir.Normalize();

        SpawnItems(candidatePos, candidateDir, coins);

        return true;
    }

    /// <summary>
    /// Walks backward from itemPos. The lane is picked once, so the whole strip shares it, and
    /// coins are placed even after the walk moves to a parent segment.
    /// </summary>
    void SpawnItems(Vector3 itemPos, Vector3 itemDir, InteractiveItem[] itemList)
    {
        var path = GetAbsolutePath();

        for (int i = 0; i < itemList.Length; i++)
        {
            //New Turn updates:
            if (currentSpawnSegment.Pivot != null)
            {
                // Coming within 1.5 of the pivot before turning snaps the coin onto the pivot and
                // switches to the flattened start-to-pivot direction. It then steps 1.5 back, so
                // this coin sits on the entry leg.
                if (!turnTaken && Vector3.Distance(currentSpawnSegment.Pivot.transform.position, itemPos) < 1.5f)
                {
                    if (currentSpawnSegment.segmentType == SegmentTypes.Tee)
                    {
                        //Tee segment has a segment in every direction: Exception
                        return;
                    }

                    itemPos = new Vector3(currentSpawnSegment.Pivot.transform.position.x, itemPos.y, currentSpawnSegment.Pivot.transform.position.z);
                    itemDir = (currentSpawnSegment.Pivot.position - currentSpawnSegment.transform.position).normalized;
                    itemDir = new Vector3(itemDir.x, 0f, itemDir.z);

                    itemPos -= (1.5f * itemDir);

                    turnTaken = true;
                }
                else if (turnTaken && Vector3.Distance(itemPos, currentSpawnSegment.transform.position) < 1.5f)
                {
                    currentSpawnSegment = currentSpawnSegment.SegmentNode.Parent.GetData();
                    turnTaken = false;
                }
            }
            else if (currentSpawnSegment != null && (Vector3.Distance(itemPos, currentSpawnSegment.transform.position) <= 1.5f))
            {
                currentSpawnSegment = currentSpawnSegment.SegmentNode.Parent.GetData();
                turnTaken = false;
            }
            else if (currentSpawnSegment == null || currentSpawnSegment.disableCoins)
                return;

            GameObject obj = Instantiate(itemList[i].gameObject, itemPos, Quaternion.identity) as GameObject;

            // Parented to this segment even when the coin lies in a parent segment.
            obj.transform.parent = gameObject.transform;

            GameManager.Instance.CoinsSpawnedInLevel++;

            Coin itemComponent = obj.gameObject.GetComponent<Coin>();
            itemComponent.defaultPath = path;

            itemComponent.deltaX = currentSpawnSegment.coinStripDelta;
            itemComponent.fwdVec = itemDir;
            // Height is added to localPosition, so it is measured in the parent segment's local
            // space.
            obj.transform.localPosition += Vector3.up * itemList[i].itemHeight;

            obj.transform.forward = itemDir;

            itemComponent.ApplyPositionUpdate();

            // Each coin lies 1.5 units behind the one before it along the current direction.
            itemPos -= (1.5f * itemDir);
        }
    }

    /// <summary>
    /// Reduces the allowed path to one lane. Center, Left and Right are returned as they are, and
    /// All picks one of three with equal odds. LeftOrRight, RightCenter and LeftCenter each pick
    /// one of two, and any other value gives Center.
    /// </summary>
    private AvailablePath.AvailablePathEnum GetAbsolutePath()
    {
        var curAvailPath = AvailablePathComponent.AllowedPath;

        if (curAvailPath == AvailablePath.AvailablePathEnum.Center ||
            curAvailPath == AvailablePath.AvailablePathEnum.Left ||
            curAvailPath == AvailablePath.AvailablePathEnum.Right)
            return curAvailPath;
        else
            if (curAvailPath == AvailablePath.AvailablePathEnum.All)
            {
                // The integer Random.Range excludes its maximum, so rand is 0, 1 or 2.
                var rand = Random.Range(0, 3);

                switch (rand)
                {
                    case 0: curAvailPath = AvailablePath.AvailablePathEnum.Left; break;
                    case 1: curAvailPath = AvailablePath.AvailablePathEnum.Center; break;
                    case 2: curAvailPath = AvailablePath.AvailablePathEnum.Right; break;
                }
            }
            else
                if (curAvailPath == AvailablePath.AvailablePathEnum.LeftOrRight)
                {
                    var rand = Random.Range(0, 2);

                    switch (rand)
                    {
                        case 0: curAvailPath = AvailablePath.AvailablePathEnum.Left; break;
                        case 1: curAvailPath = AvailablePath.AvailablePathEnum.Right; break;
                    }
                }
                else
                    if (curAvailPath == AvailablePath.AvailablePathEnum.RightCenter)
                    {
                        var rand = Random.Range(0, 2);

                        switch (rand)
                        {
                            case 0: curAvailPath = AvailablePath.AvailablePathEnum.Right; break;
                            case 1: curAvailPath = AvailablePath.AvailablePathEnum.Center; break;
                        }
                    }
                    else
                        if (curAvailPath == AvailablePath.AvailablePathEnum.LeftCenter)
                        {
                            var rand = Random.Range(0, 2);

                            switch (rand)
                            {
                                case 0: curAvailPath = AvailablePath.AvailablePathEnum.Left; break;
                                case 1: curAvailPath = AvailablePath.AvailablePathEnum.Center; break;
                            }
                        }
                        else
                            curAvailPath = AvailablePath.AvailablePathEnum.Center;

        return curAvailPath;
    }

    /// <summary>
    /// Removes and returns the first power-up point, or returns null when none remain.
    /// </summary>
    Transform GetPowerUpSpawnPoint(PowerUp item)
    {
        Transform ret = null;
        if (PowerUpSpawnPts.Count > 0)
        {
            ret = PowerUpSpawnPts[0];
            PowerUpSpawnPts.RemoveAt(0);
        }
        return ret;
    }

    /// <summary>
    /// Removes and returns the first obstacle point, or returns null when none remain.
    /// </summary>
    Transform GetObstacleSpawnPoint(Obstacle item)
    {
        Transform ret = null;
        if (ObstacleSpawnPts.Count > 0)
        {
            ret = ObstacleSpawnPts[0];
            ObstacleSpawnPts.RemoveAt(0);
        }
        return ret;
    }

    /// <summary>
    /// Picks a random placement collider and moves forward by a fraction of its local z size. Only
    /// batches move forward at all. Unless the item is OnlyCenter, it also shifts sideways by a
    /// random path offset times the collider's extent on the right axis. For example, fraction 0.5
    /// and size.z 8 give 4 units ahead, and offset 1 with extent 1.2 gives 1.2 units right.
    /// </summary>
    public virtual Vector3 GetPositionAhead(InteractiveItem item)
    {
        bool isInLine = item.OnlyCenter;

        bool isBatch = item.BatchValue > 1;

        var randomDist = GetRandomDistanceAhead(isBatch);

        float randDeltaX = 0f;

        if (Colliders == null)
            Debug.LogError("Segment Colliders were null! :: " + gameObject.name);

        int colliderCount = Colliders.Length;

        Debug.Log("Total Colliders:" + colliderCount + ",GameObjectName:" + gameObject.name);

        // The integer range excludes colliderCount, so the index stays valid whenever at least one
        // collider exists.
        int colliderItemIndex = UnityEngine.Random.Range(0, colliderCount);

        var overlapArea = Colliders[colliderItemIndex];

        if (!isInLine)
        {
            float avPathOffset = AvailablePathComponent.GetRandomAvailablePathOffset();

            if (overlapArea != null)
                randDeltaX = avPathOffset * Vector3.Dot(overlapArea.bounds.extents, transform.right);
            else
                randDeltaX = 1f;
        }

        var distance = randomDist * overlapArea.size.z;

        return transform.position + transform.forward * distance + transform.right * randDeltaX;
    }

    /// <summary>
    /// Creates BatchValue copies facing itemDir, spaced 1.5 units scaled by speed over max speed.
    /// For example, speed 5 of max 10 gives 0.75. On a turning segment, a copy near the pivot snaps
    /// onto it and faces the exit, while a Tee stops the batch.
    /// </summary>
    void SpawnItem(Vector3 itemPos, Vector3 itemDir, InteractiveItem item)
    {
        for (int i = 0; i < item.BatchValue; i++)
        {

            if (Pivot != null)
            {
                if (Vector3.Distance(Pivot.transform.position, itemPos) < 1.5f)
                {
                    if (segmentType == SegmentTypes.Tee)
                    {
                        //Tee segment has a segment in every direction: Exception
                        return;
                    }

                    itemPos = Pivot.transform.position;
                    itemDir = (NextSegmentPoints[0].position - Pivot.position).normalized;
                }
            }

            GameObject obj = Instantiate(item.gameObject, itemPos, Quaternion.identity) as GameObject;
            obj.transform.parent = transform;
            Debug.Log("Segment: " + gameObject.name + " Creating object: " + item.gameObject.name);

            obj.transform.localPosition += Vector3.up * item.itemHeight;
            obj.transform.rotation = Quaternion.LookRotation(itemDir);
            itemPos += (1.5f * itemDir) * GameManager.Instance.PlayerController.Speed / GameManager.Instance.PlayerController.MaxSpeed;
        }
    }

    /// <summary>
    /// Single items get 0, so they sit at the start of the chosen collider. Batches get a value in
    /// [0, 0.7].
    /// </summary>
    float GetRandomDistanceAhead(bool isBatch)
    {
        float ret = 0;

        if (isBatch)
            ret = UnityEngine.Random.value * 0.7f;

        return ret;
    }

    /// <summary>
    /// Power-up handlers broadcast to every child. Receivers are optional, so children without the
    /// matching method are ignored.
    /// </summary>
    void InvisibilityActivate()
    {
        BroadcastMessage("FillTheGap", SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("StopBlinking", SendMessageOptions.DontRequireReceiver);
    }

    void InvisibilityDeactivate()
    {
        BroadcastMessage("OpenGap", SendMessageOptions.DontRequireReceiver);
    }

    void TurboRunActivate()
    {
        BroadcastMessage("FillTheGap", SendMessageOptions.DontRequireReceiver);
        EnableWalls();
    }

    /// <summary>
    /// Leaves the gap filled while invisibility is still active.
    /// </summary>
    void TurboRunDeactivate()
    {
        if (!PowerUpsManager.Instance.IsInvisibilityActivated)
            BroadcastMessage("OpenGap", SendMessageOptions.DontRequireReceiver);
        DisableWalls();
    }

    void TurboRunWarning()
    {
        BroadcastMessage("Blink", SendMessageOptions.DontRequireReceiver);
    }

    void SafetyGateActivate()
    {
        BroadcastMessage("FillTheGap", SendMessageOptions.DontRequireReceiver);
    }

    void SafetyGateDeactivate()
    {
        BroadcastMessage("OpenGap", SendMessageOptions.DontRequireReceiver);
    }

    void SafetyGateWarning()
    {
        BroadcastMessage("Blink", SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void EnableWalls()
    {
        if (Walls != null)
        {
            Walls.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Hides the walls only while wallsActive is false, and only Start sets that flag.
    /// </summary>
    protected virtual void DisableWalls()
    {
        if (Walls != null)
        {
            if (!wallsActive)
            {
                Walls.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Reading renderer.material gives each renderer its own material instance before the colour is
    /// changed.
    /// </summary>
    public virtual void Highlight()
    {
        var meshesInChildren = gameObject.GetComponentsInChildren<MeshRenderer>();

        foreach (var mesh in meshesInChildren)
        {
            mesh.renderer.material.color = Color.red;
        }
    }

    public virtual void DisableHightLight()
    {
        var meshesInChildren = gameObject.GetComponentsInChildren<MeshRenderer>();

        foreach (var mesh in meshesInChildren)
        {
            mesh.renderer.material.color = Color.white;
        }
    }

    /// <summary>
    /// Per-segment-type difficulty loaded through XmlSerializer. The parameterless constructor
    /// gives Straight, weight 2 and 3 to 4 recurrences.
    /// </summary>
    [System.Serializable]
    public class DifficultySetting
    {

        public SegmentTypes segmentType;
        int weight;
        int minReccuringSegments;
        int maxRecurringSegments;

        public DifficultySetting()
            : this(SegmentTypes.Straight, 2, 3, 4)
        {
        }

        public DifficultySetting(SegmentTypes type, int weight)
            : this(type, weight, 3, 4)
        {
        }

        public DifficultySetting(SegmentTypes type, int weight, int minReccuringSegments, int maxRecurringSegments)
        {
            this.segmentType = type;
            this.weight = weight;

            // Zero recurrence counts become 1 only in the constructor; the property setters used
            // by deserialization store values unchanged.
            if (minReccuringSegments == 0)
                minReccuringSegments = 1;

            if (maxRecurringSegments == 0)
                maxRecurringSegments = 1;

            this.minReccuringSegments = minReccuringSegments;
            this.maxRecurringSegments = maxRecurringSegments;
        }

        [XmlElement(ElementName = "Weight")]
        public int Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }

        [XmlElement(ElementName = "MinRecurrence")]
        public int MinRecurringSegments
        {
            get
            {
                return minReccuringSegments;
            }
            set
            {
                minReccuringSegments = value;
            }
        }

        [XmlElement(ElementName = "MaxRecurrence")]
        public int MaxRecurringSegments
        {
            get
            {
                return maxRecurringSegments;
            }
            set
            {
                maxRecurringSegments = value;
            }
        }
    }

    /// <summary>
    /// Applies only when the setting's type matches this segment. A Straight with weight 0 gets 1,
    /// so straights can still be picked. RecurringSegment instances also take the min and max
    /// recurrence.
    /// </summary>
    internal virtual void ApplySegmentSettings(DifficultySetting settings)
    {
        if (settings.segmentType == segmentType)
        {
            if (segmentType == Segment.SegmentTypes.Straight && settings.Weight == 0)
                SpawningWeight = 1;
            else
                SpawningWeight = settings.Weight;

            if (this is RecurringSegment)
            {
                (this as RecurringSegment).min = settings.MinRecurringSegments;
                (this as RecurringSegment).max = settings.MaxRecurringSegments;
            }
        }
    }

    internal virtual void ApplyObstacleSettings(Obstacle.DifficultySetting settings)
    {
        if (primaryObstacle != null)
            primaryObstacle.ApplyObstacleSettings(settings, this);
        else
            Debug.Log("Obstacle not found! :: " + gameObject.name);
    }
    
    /// <summary>
    /// Tracks whether the current coin strip has already bent at the pivot. SpawnItems does not
    /// reset it when it starts, so its value carries over between strips.
    /// </summary>
    bool turnTaken;

}

/// <summary>
/// Describes a category of segments, with its start, end and other segments, sounds, lighting and a
/// random length in segments.
/// </summary>
[System.Serializable]
public class SegmentCategory
{
    public bool requiresHeightVariation = false;

    public string Name;

    public Segment StartSegment;
    public Segment EndSegment;

    public Segment beginContinousSegment;
    public Segment endContinousSegment;

    public SoundsManager.LevelSoundsEnum slideSoundID;

    public SoundsManager.LevelSoundsEnum footStepsSoundID;

    public bool isEnabled = true;

    public bool trippingEnabled = true;

    public Segment[] OtherSegments;
    public Segment[] Obstacles;
    public InteractiveItem[] PowerUps;

    public float MaxJumpHeight = 1.6f;

    public float MinSegments;
    public float MaxSegments;

    private float numSegments = 0;

    public float NumSegments
    {
        get { return numSegments; }
        set { numSegments = value; }
    }

    public float ambientBrightness = 0.7660862f;
    public float directionalLightIntensity = 0.4147727f;
    public Vector2 RotationXY = new Vector2(-59.21053f, -10.22727f);

    /// <summary>
    /// The float Random.Range includes both ends; for example, 15 and 25 can give 19.37.
    /// </summary>
    internal void AssignRandomNumSegments()
    {
        numSegments = Random.Range(MinSegments, MaxSegments);
    }

    /// <summary>
    /// The parameterless constructor, used for XML loading, defaults to 25 to 50 segments, and the
    /// named one to 15 to 25. CategoryName is only set by the string constructor and is left out of
    /// XML.
    /// </summary>
    [System.Serializable]
    public class DifficultySetting
    {
        int minSegments;
        int maxSegments;
        string categoryName;

        public DifficultySetting()
        {
            minSegments = 25;
            maxSegments = 50;
        }

        public DifficultySetting(string categoryName)
        {
            this.categoryName = categoryName;
            minSegments = 15;
            maxSegments = 25;
        }

        [XmlIgnore]
        public string CategoryName
        {
            get
            {
                return categoryName;
            }
        }

        [XmlElement(ElementName = "MinSegments")]
        public int MinSegments
        {
            get
            {
                return minSegments;
            }
            set
            {
                minSegments = value;
            }
        }

        [XmlElement(ElementName = "MaxSegments")]
        public int MaxSegments
        {
            get
            {
                return maxSegments;
            }
            set
            {
                maxSegments = value;
            }
        }
    }

    /// <summary>
    /// Applies only when the names match. Both counts at 0 disable the category, and any other pair
    /// enables it.
    /// </summary>
    internal void ApplySegmentCategorySettings(SegmentCategory.DifficultySetting settings)
    {
        if (settings.CategoryName == Name)
        {
            MinSegments = settings.MinSegments;
            MaxSegments = settings.MaxSegments;

            if (MinSegments == MaxSegments && MaxSegments == 0)
                isEnabled = false;
            else
                isEnabled = true;
        }
    }
}
