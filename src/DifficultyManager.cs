/*
 * Builds a list of difficulty levels from an XML string and moves the player through them as
 * distance grows. LoadSettings reads the root's player and bonus-meter attributes. It then turns
 * each DifficultyLevel element into a DifficultyLevel object, passing each child section to a
 * Load* helper that fills defaults for anything absent. Init must run after the list is filled: it
 * applies the first level and draws a random distance to the next change. Update(float) is then
 * fed the distance covered; whenever that distance passes the last change point plus the drawn
 * gap, the next level is applied and a new gap drawn.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Globalization;

public class DifficultyManager : MonoBehaviour 
{
    /// <summary>
    /// Cached result of the Instance lookup, filled on first successful access.
    /// </summary>
    private static DifficultyManager instance;
    /// <summary>
    /// Levels in document order; Init applies index 0 and IncreaseDifficultyLevel applies each
    /// later index in turn.
    /// </summary>
    public DifficultySettings difficultySettings;
    public DifficultyLevel currentLevel;
    /// <summary>
    /// Records which source the last completed LoadSettings call came from.
    /// </summary>
    public SettingsSourceType currSource = SettingsSourceType.Default;
    /// <summary>
    /// Position of currentLevel in difficultySettings.DifficultyLevels; it moves by one per level
    /// change.
    /// </summary>
    private int currentDifficultyIndex;
    /// <summary>
    /// Gap in distance between the last level change and the next one; 1500 holds only until Init
    /// draws one from the level's range.
    /// </summary>
    private int distanceToChangeLevel = 1500;
    /// <summary>
    /// Distance covered when the level last changed, or 0 after Init.
    /// </summary>
    private float lastLevelChangeDistance;
    /// <summary>
    /// Set once no higher level is left; it stops Update(float) from making further changes.
    /// </summary>
    private bool isMaxLevel;
    public TextAsset settingsXML;
    public XmlDocument xmlDocument;

    private DifficultyManager()
    {
    }

    /// <summary>
    /// Serializable container for the level list. Its constructor seeds one default level so a new
    /// instance is never empty, while LoadSettings swaps in a fresh list.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "DifficultySettings")]
    public class DifficultySettings 
    {
        /// <summary>
        /// Backing list exposed through DifficultyLevels, with XML names for the array and its
        /// items.
        /// </summary>
        private List<DifficultyLevel> difficultyLevels;

        public DifficultySettings()
        {
            difficultyLevels = new List<DifficultyLevel>();   
            difficultyLevels.Add(new DifficultyLevel());
        }

        [XmlArrayItem(Type = typeof(DifficultyLevel))]
        [XmlArray(ElementName = "DifficultyLevels")]
        [XmlArrayItem(ElementName = "DifficultyLevel")]
        public List<DifficultyLevel> DifficultyLevels {
            get { return difficultyLevels; }
            set { difficultyLevels = value; }
        }
    }

    /// <summary>
    /// Finds the scene object named "DifficultyManager" on first use and caches its component.
    /// Returns null while no such object exists, and tries the lookup again on the next access.
    /// </summary>
    public static DifficultyManager Instance {
        get {
            if(instance == null)
            {
                GameObject managerObject = GameObject.Find("DifficultyManager");
                if(managerObject != null)
                {
                    instance = managerObject.GetComponent<DifficultyManager>();
                }
            }
            return instance;
        }
    }    

    public bool isMaxDifficulty {
        get { return isMaxLevel; }  
    }             	

    void Awake()
    {
    }

    private void SerializeTestSettings()
    {
        difficultySettings = new DifficultySettings();
        difficultySettings.DifficultyLevels = new List<DifficultyLevel>();
        difficultySettings.DifficultyLevels.Add(new DifficultyLevel());
        Type[] attributeTypes = new Type[1];
        attributeTypes[0] = typeof(DifficultyLevel);
        XmlSerializer serializer = new XmlSerializer(typeof(DifficultySettings), attributeTypes);
        TextWriter textWriter = new StreamWriter(@"C:\Test.xml");
        serializer.Serialize(textWriter, difficultySettings.DifficultyLevels);
        textWriter.Close();
    }

    /// <summary>
    /// Fills difficultySettings by running XmlSerializer over the text of the settingsXML asset,
    /// replacing whatever list was there.
    /// </summary>
    private void DeserializeSettingsXML()
    {
        StringReader stringReader = new StringReader(settingsXML.text);
        stringReader.Read();
        XmlReader reader = XmlReader.Create(stringReader);
        Debug.Log("Getting Readers Value: " + reader.Value);
        XmlSerializer serializer = new XmlSerializer(typeof(DifficultySettings));
        difficultySettings = (DifficultySettings)serializer.Deserialize(reader);
    }

    /// <summary>
    /// Where a loaded settings string came from; stored in currSource by LoadSettings.
    /// </summary>
    public enum SettingsSourceType
    {
        WebServer,
        Default
    }

    /// <summary>
    /// Parses xmlString with XmlDocument.LoadXml, which throws on malformed XML before any setting
    /// is changed. The root attributes go straight into the player controller and bonus meter, and
    /// then a new level list replaces difficultySettings. currentLevel still points at a level from
    /// the old list, so Init has to run again for the new levels to take effect.
    /// </summary>
    internal void LoadSettings(string xmlString, SettingsSourceType source = SettingsSourceType.Default)
    {
        Debug.Log("#################Loading Settings::Source: " + source);
        xmlDocument = new XmlDocument();
        // A null resolver keeps the document from fetching external resources such as DTDs while
        // loading.
        xmlDocument.XmlResolver = null;

        StringReader stringReader = new StringReader(xmlString);
        stringReader.Read();

        XmlReader reader = XmlReader.Create(stringReader);
        xmlDocument.LoadXml(xmlString);

        // The root name only gates the global attributes below; the level list is read whatever
        // the root is called.
        if (xmlDocument.DocumentElement.Name == "DifficultySettings")
        {
            // Each of these attributes is parsed with the invariant culture, so "0.001" reads the
            // same on every locale; a missing or unparsable value leaves the existing setting
            // untouched.
            if (xmlDocument.DocumentElement.HasAttribute("acceleration"))
            {
                float accelaration = 0.0005f;
                if (Single.TryParse(xmlDocument.DocumentElement.Attributes["acceleration"].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out accelaration))
                {
                    GameManager.Instance.PlayerController.Acceleration = accelaration;
                }
            }

            if (xmlDocument.DocumentElement.HasAttribute("start_speed"))
            {
                float start_speed = 20;
                if (Single.TryParse(xmlDocument.DocumentElement.Attributes["start_speed"].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out start_speed))
                {
                    GameManager.Instance.PlayerController.startSpeed = start_speed;
                }
            }

            if (xmlDocument.DocumentElement.HasAttribute("jump_speed"))
            {
                float jump_speed = 30;
                if (Single.TryParse(xmlDocument.DocumentElement.Attributes["jump_speed"].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out jump_speed))
                {
                    // jump_speed is written to the controller's GravitySetting.
                    GameManager.Instance.PlayerController.GravitySetting = jump_speed;
                }
            }

            if (xmlDocument.DocumentElement.HasAttribute("bonus_meter_fill_amount"))
            {
                int amount = 100;
                if (int.TryParse(xmlDocument.DocumentElement.Attributes["bonus_meter_fill_amount"].Value.Trim(), out amount))
                {
                    // Parsed as a whole number, so a value such as "100.5" fails and leaves
                    // MeterMaxValue as it was.
                    BonusMeter.Instance.MeterMaxValue = amount;
                }
            }
        }

        // The first child of the root is taken as the container of levels, so the level list
        // element has to come before any other child.
        XmlNode difficultyLevelsNode = xmlDocument.DocumentElement.FirstChild;

        Debug.Log("XML Loaded: " + xmlString);
        difficultySettings = new DifficultySettings();
        difficultySettings.DifficultyLevels = new List<DifficultyLevel>();

        // read the difficulty setting xml
        foreach (XmlNode node in difficultyLevelsNode.ChildNodes)
        {
            // Children with other names are skipped; each matching element adds one level, kept in
            // document order.
            if (node.Name == "DifficultyLevel")
            {
                DifficultyLevel diffLevel = new DifficultyLevel();
                diffLevel.LevelName = (node.Attributes["name"] != null ? node.Attributes["name"].Value : "DifficultyLevel");
                // Unlike the root attributes, these distances use Int32.Parse, so a non-integer
                // value throws and aborts the whole load; absent values default to 1000 and 2000.
                diffLevel.MinDistance = (node.Attributes["min_distance"] != null ? Int32.Parse(node.Attributes["min_distance"].Value) : 1000);
                diffLevel.MaxDistance = (node.Attributes["max_distance"] != null ? Int32.Parse(node.Attributes["max_distance"].Value) : 2000);

                int soundId = 0;
                // An absent or unparsable sound id leaves BackgroundSoundID as the new
                // DifficultyLevel sets it.
                if (node.Attributes["background_sound_id"] != null && Int32.TryParse(node.Attributes["background_sound_id"].Value, out soundId))
                {
                    diffLevel.BackgroundSoundID = soundId;
                }

                foreach (XmlNode xmlLevelNode in node.ChildNodes)
                {
                    // Each known section replaces the matching property. If a section appears
                    // twice the later one wins, and an absent section keeps the DifficultyLevel
                    // default.
                    switch (xmlLevelNode.Name)
                    {
                        case "SegmentSettings":
                            diffLevel.SegmentsSettings = LoadSegmentsSettings(xmlLevelNode);
                        break;

                        case "ObstacleSettings":
                            diffLevel.ObstaclesSettings = LoadObstaclesSettings(xmlLevelNode);
                        break;

                        case "SegmentCategoriesSettings":
                            diffLevel.SegmentsCategoriesSettings = LoadSegmentCategoriesSettings(xmlLevelNode);
                        break;

                        case "PowerUpsSettings":
                            diffLevel.PowerUpsSettings = LoadPowerUpsSettings(xmlLevelNode);
                        break;

                        case "PlayerSettings":
                            diffLevel.PlayersSettings = LoadPlayerSettings(xmlLevelNode);
                            break;

                        case "CoinSettings":
                            diffLevel.CoinsSettings = LoadCoinSettings(xmlLevelNode);
                            break;

                        default:
                        break;
                    }
                }
                difficultySettings.DifficultyLevels.Add(diffLevel);
            }
        }

        // Reached only if nothing above threw, so currSource names the source of the list actually
        // in use.
        currSource = source;
    }

    /// <summary>
    /// Reads MinDistance and MaxDistance child elements as integers; unknown children, absent
    /// elements and unparsable text leave the CoinSettings defaults.
    /// </summary>
    private DifficultyLevel.CoinSettings LoadCoinSettings(XmlNode coinSettingsNode)
    {
        DifficultyLevel.CoinSettings settings = new DifficultyLevel.CoinSettings();
        int parsedValue;
        foreach(XmlNode node in coinSettingsNode.ChildNodes)
        {
            switch (node.Name)
            {
                case "MinDistance":
                    if(Int32.TryParse(node.InnerText.Trim(), out parsedValue))
                    {
                        settings.MinDistance = parsedValue;
                    }
                break;

                case "MaxDistance":
                    if (Int32.TryParse(node.InnerText.Trim(), out parsedValue))
                    {
                        settings.MaxDistance = parsedValue;
                    }
                break;
            }
        }
        return settings;
    }

    /// <summary>
    /// Reads only a MaxSpeed child; other children are ignored and a bad value keeps the default.
    /// </summary>
    private DifficultyLevel.PlayerSettings LoadPlayerSettings(XmlNode playerSettingsNode)
    {
        DifficultyLevel.PlayerSettings settings = new DifficultyLevel.PlayerSettings();
        int parsedValue;
        foreach (XmlNode node in playerSettingsNode.ChildNodes)
        {
            switch (node.Name)
            {
                case "MaxSpeed":
                    if (Int32.TryParse(node.InnerText.Trim(), out parsedValue))
                    {
                        settings.MaxSpeed = parsedValue;
                    }
                break;
            }
        }
        return settings;
    }

    /// <summary>
    /// Same MinDistance/MaxDistance reading as LoadCoinSettings, stored in a PowerUpSettings.
    /// </summary>
    private DifficultyLevel.PowerUpSettings LoadPowerUpsSettings(XmlNode powerSettingsNode)
    {
        DifficultyLevel.PowerUpSettings settings = new DifficultyLevel.PowerUpSettings();
        int parsedValue;
        foreach (XmlNode node in powerSettingsNode.ChildNodes)
        {
            switch (node.Name)
            {
                case "MinDistance":
                    if (Int32.TryParse(node.InnerText.Trim(), out parsedValue))
                    {
                        settings.MinDistance = parsedValue;
                    }
                break;

                case "MaxDistance":
                    if (Int32.TryParse(node.InnerText.Trim(), out parsedValue))
                    {
                        settings.MaxDistance = parsedValue;
                    }
                break;
            }
        }
        return settings;
    }

    private DifficultyLevel.SegmentCategorySettings LoadSegmentCategoriesSettings(XmlNode categoriesSettingsNode)
    {
        DifficultyLevel.SegmentCategorySettings settings = new DifficultyLevel.SegmentCategorySettings();
        float parsedValue = 150;
        // The height-change distances come from attributes of the section element and are parsed
        // with the invariant culture; a missing or unparsable one keeps the
        // SegmentCategorySettings default.
        if (categoriesSettingsNode.Attributes["min_height_change_distance"] != null && float.TryParse(categoriesSettingsNode.Attributes["min_height_change_distance"].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsedValue))
        {
            settings.MinHeightChangeDistance = parsedValue;
        }

        if (categoriesSettingsNode.Attributes["max_height_change_distance"] != null && float.TryParse(categoriesSettingsNode.Attributes["max_height_change_distance"].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsedValue))
        {
            settings.MaxHeightChangeDistance = parsedValue;
        }
        
        // Each category child becomes a DifficultySetting tagged with a fixed category name that
        // differs from the element name, e.g. "RooftopCategorySettings" becomes "Rooftop".
        foreach(XmlNode node in categoriesSettingsNode.ChildNodes)
        {
            switch(node.Name)
            {
                case "RooftopCategorySettings":
                    settings.RooftopCategorySettings = LoadCategorySetting("Rooftop", node);
                break;

                case "WallCategorySettings":
                    settings.WallCategorySettings = LoadCategorySetting("Wall", node);
                break;

                case "WoodenBridgeCategorySettings":
                    settings.WoodenBridgeCategorySettings = LoadCategorySetting("WoodenBridge", node);
                break;
            }
        }
        return settings;
    }

    /// <summary>
    /// Enumerating categoryNode visits its child nodes. A missing MinSegments or MaxSegments
    /// defaults to 25 or 50, while text that is present but not an integer throws from Int32.Parse.
    /// For &lt;MinSegments&gt;10&lt;/MinSegments&gt; alone, the result has 10 and 50.
    /// </summary>
    private SegmentCategory.DifficultySetting LoadCategorySetting(string categoryName, XmlNode categoryNode)
    {
        int minSegments = 25;
        int maxSegments = 50;

        foreach (XmlNode node in categoryNode)
        {
            switch(node.Name)
            {
                case "MinSegments":
                    minSegments = Int32.Parse(node.InnerText.Trim());
                break;

                case "MaxSegments":
                    maxSegments = Int32.Parse(node.InnerText.Trim());
                break;
            }
        }
        return new SegmentCategory.DifficultySetting(categoryName) { MinSegments = minSegments, MaxSegments = maxSegments };
    }

    private DifficultyLevel.ObstacleSettings LoadObstaclesSettings(XmlNode obstacleSettingsNode)
    {
        DifficultyLevel.ObstacleSettings settings = new DifficultyLevel.ObstacleSettings();
        // Both segment counts default to 600 when the attribute is absent; present values go
        // through Int32.Parse and throw on non-integer text.
        settings.MinObstacleSegments = (obstacleSettingsNode.Attributes["min_segments"] != null ? Int32.Parse(obstacleSettingsNode.Attributes["min_segments"].Value) : 600);
        settings.MaxObstacleSegments = (obstacleSettingsNode.Attributes["max_segments"] != null ? Int32.Parse(obstacleSettingsNode.Attributes["max_segments"].Value) : 600);

        // Rooftop elements fill the Narrow* properties. "WoodenWallRun" and
        // "WoodenWallRunObstacle" both fill the same property under the second name, and
        // "WoodenTurn" fills WoodenLeftTurnObstacleSettings. Unknown names are ignored.
        foreach (XmlNode node in obstacleSettingsNode.ChildNodes)
        {
            switch (node.Name)
            {
                case "WallGapObstacle":
                    settings.WallGapObstacleSettings = LoadObstacleSetting("WallGapObstacle", node);
                    break;
                case "WallTripObstacle":
                    settings.WallTripObstacleSettings = LoadObstacleSetting("WallTripObstacle", node);
                    break;
                case "WallJumpObstacle":
                    settings.WallJumpObstacleSettings = LoadObstacleSetting("WallJumpObstacle", node);
                    break;
                case "WallJumpSlideObstacle":
                    settings.WallJumpSlideObstacleSettings = LoadObstacleSetting("WallJumpSlideObstacle", node);
                    break;
                case "WallSlideObstacle":
                    settings.WallSlideObstacleSettings = LoadObstacleSetting("WallSlideObstacle", node);
                    break;
                case "WallPartialObstacle":
                    settings.WallPartialObstacleSettings = LoadObstacleSetting("WallPartialObstacle", node);
                    break;
                case "WallTurn":
                    settings.WallTurnObstacleSettings = LoadObstacleSetting("WallTurn", node);
                    break;
                case "WallTee":
                    settings.WallTeeObstacleSettings = LoadObstacleSetting("WallTee", node);
                    break;
                case "WallBreakableObstacle":
                    settings.WallBreakableObstacleSettings = LoadObstacleSetting("WallBreakableObstacle", node);
                    break;
                case "WallWallRunObstacle":
                    settings.WallWallRunObstacleSettings = LoadObstacleSetting("WallWallRunObstacle", node);
                    break;
                case "RooftopGapObstacle":
                    settings.NarrowGapObstacleSettings = LoadObstacleSetting("RooftopGapObstacle", node);
                    break;
                case "RooftopJumpSlideObstacle":
                    settings.NarrowJumpSlideObstacleSettings = LoadObstacleSetting("RooftopJumpSlideObstacle", node);
                    break;
                case "RooftopBreakableObstacle":
                    settings.NarrowBreakableObstacleSettings = LoadObstacleSetting("RooftopBreakableObstacle", node);
                    break;
                case "RooftopWallRunObstacle":
                    settings.NarrowWallRunObstacleSettings = LoadObstacleSetting("RooftopWallRunObstacle", node);
                    break;
                case "RooftopTurn":
                    settings.NarrowTurnObstacleSettings = LoadObstacleSetting("RooftopTurn", node);
                    break;
                case "RooftopTee":
                    settings.NarrowTeeObstacleSettings = LoadObstacleSetting("RooftopTee", node);
                    break;
                case "RooftopHeightChangeObstacle":
                    settings.NarrowHeightChangeObstacleSettings = LoadObstacleSetting("RooftopHeightChangeObstacle", node);
                    break;
                case "WoodenGapObstacle":
                    settings.WoodenGapObstacleSettings = LoadObstacleSetting("WoodenGapObstacle", node);
                    break;
                case "WoodenJumpObstacle":
                    settings.WoodenJumpObstacleSettings = LoadObstacleSetting("WoodenJumpObstacle", node);
                    break;
                case "WoodenJumpSlideObstacle":
                    settings.WoodenJumpSlideObstacleSettings = LoadObstacleSetting("WoodenJumpSlideObstacle", node);
                    break;
                case "WoodenWallRun":
                case "WoodenWallRunObstacle":
                    settings.WoodenWallRunObstacleSettings = LoadObstacleSetting("WoodenWallRunObstacle", node);
                    break;
                case "WoodenPartialObstacle":
                    settings.WoodenPartialObstacleSettings = LoadObstacleSetting("WoodenPartialObstacle", node);
                    break;
                case "WoodenTee":
                    settings.WoodenTeeObstacleSettings = LoadObstacleSetting("WoodenTee", node);
                    break;
                case "WoodenTurn":
                    settings.WoodenLeftTurnObstacleSettings = LoadObstacleSetting("WoodenTurn", node);
                    break;
                default:
                    break;
            }
        }

        return settings;
    }

    /// <summary>
    /// Defaults are weight 0 and recurrence 3 to 4, so an obstacle listed without a Weight child
    /// gets weight 0. An element with only &lt;Weight&gt;5&lt;/Weight&gt; gives (name, 5, 3, 4).
    /// Non-integer text throws.
    /// </summary>
    private Obstacle.DifficultySetting LoadObstacleSetting(string obstacleName, XmlNode node)
    {
        int weight = 0;
        int minRecurrence = 3;
        int maxRecurrence = 4;
        foreach (XmlNode descNode in node.ChildNodes)
        {
            switch (descNode.Name)
            {
                case "Weight":
                weight = Int32.Parse(descNode.InnerText.Trim());
                break;

                case "MinRecurrence":
                minRecurrence = Int32.Parse(descNode.InnerText.Trim());
                break;

                case "MaxRecurrence":
                maxRecurrence = Int32.Parse(descNode.InnerText.Trim());
                break;  

                default:
                break;
            }
        }

        return new Obstacle.DifficultySetting(obstacleName, weight, minRecurrence, maxRecurrence);
    }

    private DifficultyLevel.SegmentSettings LoadSegmentsSettings(XmlNode segmentSettingsNode)
    {
        DifficultyLevel.SegmentSettings settings = new DifficultyLevel.SegmentSettings();
        // Defaults to 2 obstacle-free segments after a turn when the attribute is absent;
        // non-integer text throws.
        settings.ObstacleFreeSegementsAfterTurn = (segmentSettingsNode.Attributes["obstacle_free_segments_after_turn"] != null ? Int32.Parse(segmentSettingsNode.Attributes["obstacle_free_segments_after_turn"].Value) : 2);    

        // Each known child element maps to one segment type; unknown children are ignored.
        foreach (XmlNode node in segmentSettingsNode.ChildNodes)
        {
            switch (node.Name)
            {
                case "StraightSegmentSettings":
                    settings.StraightSegmentSettings = LoadSegmentSettings(Segment.SegmentTypes.Straight, node);
                break;

                case "LeftTurnSegmentSettings":
                    settings.LeftTurnSegmentSettings = LoadSegmentSettings(Segment.SegmentTypes.LeftTurn, node);
                break;

                case "RightTurnSegmentSettings":
                    settings.RightTurnSegmentSettings = LoadSegmentSettings(Segment.SegmentTypes.RightTurn, node);
                break;

                case "TeeSegmentSettings":
                    settings.TeeSegmentSettings = LoadSegmentSettings(Segment.SegmentTypes.Tee, node);
                break;

                case "LeftPartialSegmentSettings":
                    settings.LeftPartialSegmentSettings = LoadSegmentSettings(Segment.SegmentTypes.LeftPartial, node);
                break;

                case "RightPartialSegmentSettings":
                    settings.RightPartialSegmentSettings = LoadSegmentSettings(Segment.SegmentTypes.RightPartial, node);
                break;

                default:
                break;
            }
        }

        return settings;
    }

    /// <summary>
    /// Same reading as LoadObstacleSetting, except that weight defaults to 1, so a segment type
    /// listed without Weight still has weight 1.
    /// </summary>
    private Segment.DifficultySetting LoadSegmentSettings(Segment.SegmentTypes segmentType, XmlNode node)
    {
        int weight = 1;
        int minRecurrence = 3;
        int maxRecurrence = 4;
        foreach (XmlNode descNode in node.ChildNodes)
        {
            switch (descNode.Name)
            {
                case "Weight":
                    weight = Int32.Parse(descNode.InnerText.Trim());
                break;

                case "MinRecurrence":
                    minRecurrence = Int32.Parse(descNode.InnerText.Trim());
                break;

                case "MaxRecurrence":
                    maxRecurrence = Int32.Parse(descNode.InnerText.Trim());
                break;

                default:
                break;
            }
        }

        return new Segment.DifficultySetting(segmentType, weight, minRecurrence, maxRecurrence);
    }

    /// <summary>
    /// Reads the list without checking difficultySettings itself, so difficultySettings must
    /// already be set. With levels present, Init applies the first one and draws the gap to the
    /// next change. Integer Random.Range excludes the upper bound, so the defaults 1000 and 2000
    /// give 1000 to 1999. With an empty list, the current level and gap stay as they were. A single
    /// level is marked as the maximum at once.
    /// </summary>
    public void Init()
    {
        if(difficultySettings.DifficultyLevels != null && difficultySettings.DifficultyLevels.Count > 0)
        {
            currentLevel = difficultySettings.DifficultyLevels[0];
            currentDifficultyIndex = 0;

            distanceToChangeLevel = UnityEngine.Random.Range(currentLevel.MinDistance, currentLevel.MaxDistance);
            currentLevel.ApplyLevelSettings();

            isMaxLevel = (difficultySettings.DifficultyLevels.Count == 1);
        }

        lastLevelChangeDistance = 0;
    }
	
	// Update is called once per frame
	void Update ()
	{
    }

    /// <summary>
    /// Unity calls only the parameterless Update, so this overload runs only when a distance is
    /// passed in. Example: with the last change at 0 and a gap of 1500, a distance of 1501 triggers
    /// the next level. The change point becomes 1501 and a new gap is drawn from the new level's
    /// range.
    /// </summary>
    internal void Update(float distanceCovered)
    {
        if (!isMaxLevel && distanceCovered > (lastLevelChangeDistance + distanceToChangeLevel))
        {
            IncreaseDifficultyLevel();
            lastLevelChangeDistance = distanceCovered;
            // A new gap is drawn only while a higher level remains.
            if (!isMaxLevel)
            {
                distanceToChangeLevel = UnityEngine.Random.Range(currentLevel.MinDistance, currentLevel.MaxDistance);
            }
        }
    }

    /// <summary>
    /// On the last index this applies nothing and only sets isMaxLevel. With three levels, the
    /// third is applied at the second change and isMaxLevel becomes true at the third.
    /// </summary>
    private void IncreaseDifficultyLevel()
    {
        if(difficultySettings.DifficultyLevels != null && difficultySettings.DifficultyLevels.Count > 0 && currentDifficultyIndex < (difficultySettings.DifficultyLevels.Count - 1))
        {
            currentLevel = difficultySettings.DifficultyLevels[++currentDifficultyIndex];
            currentLevel.ApplyLevelSettings();
        }
        else
        {
            isMaxLevel = true;
        }
    }

    /// <summary>
    /// Steps back one level and reapplies it, clearing isMaxLevel so Update(float) resumes level
    /// changes; it does nothing at index 0.
    /// </summary>
    private void DecreaseDifficultyLevel()
    {
        if(difficultySettings.DifficultyLevels != null && difficultySettings.DifficultyLevels.Count > 0 && currentDifficultyIndex > 0)
        {
            currentLevel = difficultySettings.DifficultyLevels[--currentDifficultyIndex];
            currentLevel.ApplyLevelSettings();
            isMaxLevel = false;
        }
    }
}
