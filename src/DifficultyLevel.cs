/*
 * Holds one difficulty level's tuning values and pushes them into the running game. XmlSerializer
 * builds the tree by calling each public parameterless constructor, which fills in defaults, and
 * then overwrites whatever the XML supplies through the property setters, so any element or
 * attribute the XML omits keeps its constructor default. The nested classes each cover one area:
 * obstacles, segments, segment categories, power-ups, coins and the player. DifficultyLevel owns
 * one instance of each. Once the object is built or loaded, ApplyLevelSettings copies every value
 * into the SegmentsGenerator, GameManager player controller and SoundsManager singletons, so those
 * must exist before it runs.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// Class encompasing DifficultyLevel definition, including obstacle settings, segment settings,
/// segment category settings, player settings... iteh xml files contain the listing of these settings and load
/// from out application they are applied to the creation of the platform segments.
/// </summary>
[Serializable]
public class DifficultyLevel 
{
	/*--------------------------------------------------------------------------------
        Class ObstacleSettings
    ---------------------------------------------------------------------------------*/
    /// <summary>
    /// Class encompasing obstacle settings
    /// </summary>
    [Serializable]
    public class ObstacleSettings 
	{
        /// <summary>
        /// Wall-category obstacle settings; each of the ten wall fields below has a matching
        /// XmlElement property and one ApplyObstacleSettings call in ApplyLevelSettings, so adding
        /// a field means adding both.
        /// </summary>
        private Obstacle.DifficultySetting wallGapObstacleSettings;
        private Obstacle.DifficultySetting wallTripObstacleSettings;
        private Obstacle.DifficultySetting wallJumpObstacleSettings;
        private Obstacle.DifficultySetting wallJumpSlideObstacleSettings;
        private Obstacle.DifficultySetting wallSlideObstacleSettings;
        private Obstacle.DifficultySetting wallWallRunObstacleSettings;
        private Obstacle.DifficultySetting wallBreakableObstacleSettings;
        private Obstacle.DifficultySetting wallPartialObstacleSettings;
        private Obstacle.DifficultySetting wallTurnObstacleSettings;
        private Obstacle.DifficultySetting wallTeeObstacleSettings;

        /// <summary>
        /// Narrow obstacle settings; their XML elements and the name strings passed to their
        /// constructors use the "Rooftop" prefix, not "Narrow", so XML files must use the Rooftop
        /// names.
        /// </summary>
        private Obstacle.DifficultySetting narrowJumpSlideObstacleSettings;
        private Obstacle.DifficultySetting narrowGapObstacleSettings;
        private Obstacle.DifficultySetting narrowBreakableObstacleSettings;
        private Obstacle.DifficultySetting narrowWallRunObstacleSettings;
        private Obstacle.DifficultySetting narrowTurnObstacleSettings;
        private Obstacle.DifficultySetting narrowTeeObstacleSettings;
        private Obstacle.DifficultySetting narrowHeightChangeObstacleSettings;

        /// <summary>
        /// Wooden-category obstacle settings, seven in all, each with its own XmlElement property
        /// and ApplyObstacleSettings call.
        /// </summary>
        private Obstacle.DifficultySetting woodenWallRunObstacleSettings;
        private Obstacle.DifficultySetting woodenJumpObstacleSettings;
        private Obstacle.DifficultySetting woodenJumpSlideObstacleSettings;
        private Obstacle.DifficultySetting woodenGapObstacleSettings;
        private Obstacle.DifficultySetting woodenPartialObstacleSettings;
        private Obstacle.DifficultySetting woodenTeeObstacleSettings;
        private Obstacle.DifficultySetting woodenTurnObstacleSettings;

        /// <summary>
        /// Bounds copied to SegmentsGenerator.minObstacleSegments and maxObstacleSegments; the
        /// constructor assigns the same 250 and 800 again, so both places must change together to
        /// alter the default.
        /// </summary>
        private int minObstacleSegments = 250;
        private int maxObstacleSegments = 800;

        /// <summary>
        /// Default constructor for the ObstacleSettings class.
        /// </summary>
        public ObstacleSettings() 
		{
            // Writes the fields directly rather than through MaxObstacleSegments, so the default
            // maximum stays 800 and does not receive the +1 that the setter adds.
            this.minObstacleSegments = 250;
            this.maxObstacleSegments = 800;

            // Every obstacle gets the same default arguments (0, 1, 1), and its name string equals
            // the XmlElement name of the property that exposes it, e.g. "WallGapObstacle" for
            // WallGapObstacleSettings; a level file that leaves an obstacle out keeps these
            // defaults.
            this.wallGapObstacleSettings = new Obstacle.DifficultySetting("WallGapObstacle", 0, 1, 1);
            this.wallTripObstacleSettings = new Obstacle.DifficultySetting("WallTripObstacle", 0, 1, 1);
            this.wallJumpObstacleSettings = new Obstacle.DifficultySetting("WallJumpObstacle", 0, 1, 1);
            this.wallJumpSlideObstacleSettings = new Obstacle.DifficultySetting("WallJumpSlideObstacle", 0, 1, 1);
            this.wallSlideObstacleSettings = new Obstacle.DifficultySetting("WallSlideObstacle", 0, 1, 1);
            this.wallWallRunObstacleSettings = new Obstacle.DifficultySetting("WallWallRunObstacle", 0, 1, 1);
            this.wallBreakableObstacleSettings = new Obstacle.DifficultySetting("WallBreakableObstacle", 0, 1, 1);
            this.wallPartialObstacleSettings = new Obstacle.DifficultySetting("WallPartialObstacle", 0, 1, 1);
            // Turn and tee entries use names without the "Obstacle" suffix ("WallTurn",
            // "WallTee"), matching their XML element names below.
            this.wallTurnObstacleSettings = new Obstacle.DifficultySetting("WallTurn", 0, 1, 1);
            this.wallTeeObstacleSettings = new Obstacle.DifficultySetting("WallTee", 0, 1, 1);

            // The assignment order here differs from the field order, which has no effect, since
            // each field is set exactly once.
            this.narrowBreakableObstacleSettings = new Obstacle.DifficultySetting("RooftopBreakableObstacle", 0, 1, 1);
            this.narrowJumpSlideObstacleSettings = new Obstacle.DifficultySetting("RooftopJumpSlideObstacle", 0, 1, 1);
            this.narrowGapObstacleSettings = new Obstacle.DifficultySetting("RooftopGapObstacle", 0, 1, 1);
            this.narrowWallRunObstacleSettings = new Obstacle.DifficultySetting("RooftopWallRunObstacle", 0, 1, 1);
            this.narrowTurnObstacleSettings = new Obstacle.DifficultySetting("RooftopTurn", 0, 1, 1);
            this.narrowTeeObstacleSettings = new Obstacle.DifficultySetting("RooftopTee", 0, 1, 1);
            this.narrowHeightChangeObstacleSettings = new Obstacle.DifficultySetting("RooftopHeightChangeObstacle", 0, 1, 1);

            // The wooden turn setting created here is exposed through the property
            // WoodenLeftTurnObstacleSettings under the XML element "WoodenTurn".
            this.woodenGapObstacleSettings = new Obstacle.DifficultySetting("WoodenGapObstacle", 0, 1, 1);
            this.woodenJumpObstacleSettings = new Obstacle.DifficultySetting("WoodenJumpObstacle", 0, 1, 1);
            this.woodenJumpSlideObstacleSettings = new Obstacle.DifficultySetting("WoodenJumpSlideObstacle", 0, 1, 1);
            this.woodenWallRunObstacleSettings = new Obstacle.DifficultySetting("WoodenWallRunObstacle", 0, 1, 1);
            this.woodenPartialObstacleSettings = new Obstacle.DifficultySetting("WoodenPartialObstacle", 0, 1, 1);
            this.woodenTeeObstacleSettings = new Obstacle.DifficultySetting("WoodenTee", 0, 1, 1);
            this.woodenTurnObstacleSettings = new Obstacle.DifficultySetting("WoodenTurn", 0, 1, 1);
        }

        /// <summary>
        ///  Gets the value of the minimum number of obstacle segments.
        /// </summary>
        public int MinObstacleSegments
        {
            // No element name is given, so XmlSerializer reads and writes this value as an element
            // named MinObstacleSegments; no check is made against the maximum.
            get { return this.minObstacleSegments; }
            set { this.minObstacleSegments = value; }
        }

        /// <summary>
        ///  Gets the value of the maximum number of obstacle segments.
        /// </summary>
        public int MaxObstacleSegments
        {
            get { return this.maxObstacleSegments; }
            // The stored value is one higher than the value assigned: an XML MaxObstacleSegments
            // of 800 is read back as 801, and that is what ApplyLevelSettings passes on to
            // SegmentsGenerator.maxObstacleSegments.
            set { this.maxObstacleSegments = value + 1; }
        }

        /// <summary>
        /// The XmlElement names on these properties decide which XML child element fills each
        /// setting; properties are serialized in declaration order, which here is not the field
        /// order.
        /// </summary>
        [XmlElement(ElementName = "WallSlideObstacle")]
        public Obstacle.DifficultySetting WallSlideObstacleSettings
        {
            get { return this.wallSlideObstacleSettings; }
            set { this.wallSlideObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallJumpSlideObstacle")]
        public Obstacle.DifficultySetting WallJumpSlideObstacleSettings
        {
            get { return this.wallJumpSlideObstacleSettings; }
            set { this.wallJumpSlideObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallJumpObstacle")]
        public Obstacle.DifficultySetting WallJumpObstacleSettings
        {
            get { return this.wallJumpObstacleSettings; }
            set { this.wallJumpObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallTripObstacle")]
        public Obstacle.DifficultySetting WallTripObstacleSettings
        {
            get { return this.wallTripObstacleSettings; }
            set { this.wallTripObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallGapObstacle")]
        public Obstacle.DifficultySetting WallGapObstacleSettings
        {
            get { return this.wallGapObstacleSettings; }
            set { this.wallGapObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallBreakableObstacle")]
        public Obstacle.DifficultySetting WallBreakableObstacleSettings
        {
            get { return this.wallBreakableObstacleSettings; }
            set { this.wallBreakableObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallWallRunObstacle")]
        public Obstacle.DifficultySetting WallWallRunObstacleSettings
        {
            get { return this.wallWallRunObstacleSettings; }
            set { this.wallWallRunObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallTurn")]
        public Obstacle.DifficultySetting WallTurnObstacleSettings
        {
            get { return this.wallTurnObstacleSettings; }
            set { this.wallTurnObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WallPartialObstacle")]
        public Obstacle.DifficultySetting WallPartialObstacleSettings
        {
            get { return this.wallPartialObstacleSettings; }
            set { this.wallPartialObstacleSettings = value; }
        }
        [XmlElement(ElementName = "WallTee")]
        public Obstacle.DifficultySetting WallTeeObstacleSettings
        {
            get { return this.wallTeeObstacleSettings; }
            set { this.wallTeeObstacleSettings = value; }
        }

        /// <summary>
        /// Exposed in code under the Narrow prefix, but read from and written to XML as
        /// RooftopGapObstacle; the same mapping holds for every Narrow property below.
        /// </summary>
        [XmlElement(ElementName = "RooftopGapObstacle")]
        public Obstacle.DifficultySetting NarrowGapObstacleSettings
        {
            get { return this.narrowGapObstacleSettings; }
            set { this.narrowGapObstacleSettings = value; }
        }

        [XmlElement(ElementName = "RooftopJumpSlideObstacle")]
        public Obstacle.DifficultySetting NarrowJumpSlideObstacleSettings
        {
            get { return this.narrowJumpSlideObstacleSettings; }
            set { this.narrowJumpSlideObstacleSettings = value; }
        }

        [XmlElement(ElementName = "RooftopBreakableObstacle")]
        public Obstacle.DifficultySetting NarrowBreakableObstacleSettings
        {
            get { return this.narrowBreakableObstacleSettings; }
            set { this.narrowBreakableObstacleSettings = value; }
        }

        [XmlElement(ElementName = "RooftopWallRunObstacle")]
        public Obstacle.DifficultySetting NarrowWallRunObstacleSettings
        {
            get { return this.narrowWallRunObstacleSettings; }
            set { this.narrowWallRunObstacleSettings = value; }
        }

        [XmlElement(ElementName = "RooftopTee")]
        public Obstacle.DifficultySetting NarrowTeeObstacleSettings
        {
            get { return this.narrowTeeObstacleSettings; }
            set { this.narrowTeeObstacleSettings = value; }
        }

        [XmlElement(ElementName = "RooftopTurn")]
        public Obstacle.DifficultySetting NarrowTurnObstacleSettings
        {
            get { return this.narrowTurnObstacleSettings; }
            set { this.narrowTurnObstacleSettings = value; }
        }

        [XmlElement(ElementName = "RooftopHeightChangeObstacle")]
        public Obstacle.DifficultySetting NarrowHeightChangeObstacleSettings
        {
            get { return this.narrowHeightChangeObstacleSettings; }
            set { this.narrowHeightChangeObstacleSettings = value; }
        }

        /// <summary>
        /// The wooden properties follow the same pattern, each property name ending in Settings
        /// while the XML element name matches the string given to its constructor.
        /// </summary>
        [XmlElement(ElementName = "WoodenWallRunObstacle")]
        public Obstacle.DifficultySetting WoodenWallRunObstacleSettings
        {
            get { return this.woodenWallRunObstacleSettings; }
            set { this.woodenWallRunObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WoodenGapObstacle")]
        public Obstacle.DifficultySetting WoodenGapObstacleSettings
        {
            get { return this.woodenGapObstacleSettings; }
            set { this.woodenGapObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WoodenJumpSlideObstacle")]
        public Obstacle.DifficultySetting WoodenJumpSlideObstacleSettings
        {
            get { return this.woodenJumpSlideObstacleSettings; }
            set { this.woodenJumpSlideObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WoodenJumpObstacle")]
        public Obstacle.DifficultySetting WoodenJumpObstacleSettings
        {
            get { return this.woodenJumpObstacleSettings; }
            set { this.woodenJumpObstacleSettings = value; }
        }

        /// <summary>
        /// The property name says LeftTurn, but it wraps woodenTurnObstacleSettings and maps to the
        /// "WoodenTurn" element, and ApplyLevelSettings reaches the wooden turn through this name.
        /// </summary>
        [XmlElement(ElementName = "WoodenTurn")]
        public Obstacle.DifficultySetting WoodenLeftTurnObstacleSettings
        {
            get { return this.woodenTurnObstacleSettings; }
            set { this.woodenTurnObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WoodenTee")]
        public Obstacle.DifficultySetting WoodenTeeObstacleSettings
        {
            get { return this.woodenTeeObstacleSettings; }
            set { this.woodenTeeObstacleSettings = value; }
        }

        [XmlElement(ElementName = "WoodenPartialObstacle")]
        public Obstacle.DifficultySetting WoodenPartialObstacleSettings
        {
            get { return this.woodenPartialObstacleSettings; }
            set { this.woodenPartialObstacleSettings = value; }
        }
    }
	
	/*--------------------------------------------------------------------------------
        Class SegmentSettings
    ---------------------------------------------------------------------------------*/
    [Serializable]
    public class SegmentSettings 
	{
        /// <summary>
        /// Six segment-type settings, one per Segment.SegmentTypes value used in the constructor,
        /// each applied through ApplySegmentSettings in ApplyLevelSettings.
        /// </summary>
        private Segment.DifficultySetting straightSegmentSettings;
        private Segment.DifficultySetting rightPartialSegmentSettings;
        private Segment.DifficultySetting leftTurnSegmentSettings;
        private Segment.DifficultySetting rightTurnSegmentSettings;
        private Segment.DifficultySetting teeSegmentSettings;
        private Segment.DifficultySetting leftPartialSegmentSettings;

        /// <summary>
        /// Copied straight into SegmentsGenerator.obstacleFreeSegmentsAfterTurn before any segment
        /// settings are applied; defaults to 3 when the XML attribute is missing.
        /// </summary>
        private int obstacleFreeSegementsAfterTurn;

        /// <summary>
        /// Default constructor for the SegmentSettings class.
        /// </summary>
        public SegmentSettings() 
		{
            // Straight and the turn and tee types use the two-argument Segment.DifficultySetting
            // constructor, while the two partial types pass two extra values.
            this.straightSegmentSettings = new Segment.DifficultySetting(Segment.SegmentTypes.Straight, 4);
            this.rightPartialSegmentSettings = new Segment.DifficultySetting(Segment.SegmentTypes.RightPartial, 4, 2, 4);
            this.leftTurnSegmentSettings = new Segment.DifficultySetting(Segment.SegmentTypes.LeftTurn, 1);
            this.rightTurnSegmentSettings = new Segment.DifficultySetting(Segment.SegmentTypes.RightTurn, 1);
            this.teeSegmentSettings = new Segment.DifficultySetting(Segment.SegmentTypes.Tee, 1);
            this.leftPartialSegmentSettings = new Segment.DifficultySetting(Segment.SegmentTypes.LeftPartial, 2, 3, 4);
            this.obstacleFreeSegementsAfterTurn = 3;
        }

        /// <summary>
        /// Gets the value of the number of segments that should slide after a turn and dont need to show the obstacle.
        /// </summary>
        [XmlAttribute(AttributeName = "obstacle_free_segments_after_turn")]
        public int ObstacleFreeSegementsAfterTurn
        {
            // Read from the attribute obstacle_free_segments_after_turn on the SegmentsSettings
            // element, not from a child element; no range check is applied.
            get { return this.obstacleFreeSegementsAfterTurn; }
            set { this.obstacleFreeSegementsAfterTurn = value; }
        }

        /// <summary>
        /// Each segment setting maps to a child element with the same name as its property.
        /// </summary>
        [XmlElement(ElementName = "StraightSegmentSettings")]
        public Segment.DifficultySetting StraightSegmentSettings
        {
            get { return this.straightSegmentSettings; }
            set { this.straightSegmentSettings = value; }
        }

        [XmlElement(ElementName = "LeftTurnSegmentSettings")]
        public Segment.DifficultySetting LeftTurnSegmentSettings
        {
            get { return this.leftTurnSegmentSettings; }
            set { this.leftTurnSegmentSettings = value; }
        }

        [XmlElement(ElementName = "RightTurnSegmentSettings")]
        public Segment.DifficultySetting RightTurnSegmentSettings
        {
            get { return this.rightTurnSegmentSettings; }
            set { this.rightTurnSegmentSettings = value; }
        }

        [XmlElement(ElementName="TeeSegmentSettings")]
        public Segment.DifficultySetting TeeSegmentSettings
        {
            get { return this.teeSegmentSettings; }
            set { this.teeSegmentSettings = value; }
        }

        [XmlElement(ElementName="LeftPartialSegmentSettings")]
        public Segment.DifficultySetting LeftPartialSegmentSettings
        {
            get { return this.leftPartialSegmentSettings; }
            set { this.leftPartialSegmentSettings = value; }
        }

        [XmlElement(ElementName="RightPartialSegmentSettings")]
        public Segment.DifficultySetting RightPartialSegmentSettings
        {
            get { return this.rightPartialSegmentSettings; }
            set { this.rightPartialSegmentSettings = value; }
        }
    }
	
	/*--------------------------------------------------------------------------------
        Class SegmentCategorySettings
    ---------------------------------------------------------------------------------*/
    [Serializable]
    public class SegmentCategorySettings 
	{
        /// <summary>
        /// One settings object per segment category, each constructed with its category name and
        /// handed to ApplySegmentCategoriesSettings.
        /// </summary>
        private SegmentCategory.DifficultySetting wallCategorySettings;
        private SegmentCategory.DifficultySetting rooftopCategorySettings;
        private SegmentCategory.DifficultySetting woodenBridgeCategorySettings;

        /// <summary>
        /// Height-change bounds copied to SegmentsGenerator.minHeightChangeDistance and
        /// maxHeightChangeDistance; both properties lack an XmlElement name, so they serialize as
        /// elements named after the properties.
        /// </summary>
        private float minHeightChangeDistance;
        private float maxHeightChangeDistance;

        /// <summary>
        /// Default constructor for the SegmentCategorySettings class.
        /// </summary>
        public SegmentCategorySettings() 
		{
            // Defaults of 150 and 250 are assigned to the fields, bypassing the setters' lower
            // limit of 50.
            this.minHeightChangeDistance = 150f;
            this.maxHeightChangeDistance = 250;

            this.wallCategorySettings = new SegmentCategory.DifficultySetting("Wall");
            this.rooftopCategorySettings = new SegmentCategory.DifficultySetting("Rooftop");
            this.woodenBridgeCategorySettings = new SegmentCategory.DifficultySetting("WoodenBridge");
        }

        /// <summary>
        /// Gets the value of the maximum height change distance.
        /// </summary>
        public float MaxHeightChangeDistance
        {
            get { return this.maxHeightChangeDistance; }
            // Values under 50 are silently ignored and the previous value stays, e.g. assigning 30
            // leaves 250 in place; nothing keeps this maximum above MinHeightChangeDistance.
            set { if (value >= 50) this.maxHeightChangeDistance = value; }
        }

        /// <summary>
        /// Gets the value of the minimum height change distance.
        /// </summary>
        public float MinHeightChangeDistance
        {
            get { return this.minHeightChangeDistance; }
            // Uses the same lower limit of 50 as the maximum, so an XML value of 40 leaves the
            // default of 150 unchanged rather than failing.
            set { if (value >= 50) this.minHeightChangeDistance = value; }
        }

        /// <summary>
        /// Category elements are named after their properties; the order in which they are applied
        /// later is wall, rooftop, wooden bridge, no matter how they are ordered here or in the
        /// XML.
        /// </summary>
        [XmlElement(ElementName = "RooftopCategorySettings")]
        public SegmentCategory.DifficultySetting RooftopCategorySettings
        {
            get { return this.rooftopCategorySettings; }
            set { this.rooftopCategorySettings = value; }
        }

        [XmlElement(ElementName = "WallCategorySettings")]
        public SegmentCategory.DifficultySetting WallCategorySettings
        {
            get { return this.wallCategorySettings; }
            set { this.wallCategorySettings = value; }
        }

        [XmlElement(ElementName="WoodenBridgeCategorySettings")]
        public SegmentCategory.DifficultySetting WoodenBridgeCategorySettings
        {
            get { return this.woodenBridgeCategorySettings; }
            set { this.woodenBridgeCategorySettings = value; }
        }
    }
	
	/*--------------------------------------------------------------------------------
        Class PowerUpSettings
    ---------------------------------------------------------------------------------*/
    public class PowerUpSettings 
	{
        /// <summary>
        /// Power-up spacing bounds; the whole object goes to
        /// SegmentsGenerator.ApplyPowerUpsSettings rather than being copied field by field, and no
        /// check keeps min below max.
        /// </summary>
        private int minDistance;
        private int maxDistance;

        /// <summary>
        /// Default constructor for the PowerUpSettings class.
        /// </summary>
        public PowerUpSettings() 
		{
            // Defaults of 70 and 200, the same values CoinSettings uses.
            this.minDistance = 70;
            this.maxDistance = 200;
        }

        /// <summary>
        /// Gets the value of the maximum distance between spawned power ups.
        /// </summary>
        public int MaxDistance
        {
            get { return this.maxDistance; }
            set { this.maxDistance = value; }
        }

        /// <summary>
        /// Gets the value of the minimum distance between spawned power ups.
        /// </summary>
        public int MinDistance
        {
            get { return this.minDistance; }
            set { this.minDistance = value; }
        }
    }
	
	/*--------------------------------------------------------------------------------
        Class CoinSettings
    ---------------------------------------------------------------------------------*/
    public class CoinSettings 
	{
        /// <summary>
        /// Coin spacing bounds, structured like PowerUpSettings and passed whole to
        /// SegmentsGenerator.ApplyCoinsSettings.
        /// </summary>
        private int minDistance;
        private int maxDistance;

        /// <summary>
        /// Default constructor for the CoinSettings class.
        /// </summary>
        public CoinSettings() 
		{
            // Defaults of 70 and 200 apply whenever the CoinSettings element or its children are
            // missing from the XML.
            this.minDistance = 70;
            this.maxDistance = 200;
        }

        /// <summary>
        /// Gets the value of the maximum distance between spawned coins.
        /// </summary>
        public int MaxDistance
        {
            get { return this.maxDistance; }
            set { this.maxDistance = value; }
        }

        /// <summary>
        /// Gets the value of the minimum distance between spawned coins.
        /// </summary>
        public int MinDistance
        {
            get { return this.minDistance; }
            set { this.minDistance = value; }
        }
    }

    /*--------------------------------------------------------------------------------
        Class PlayerSettings
    ---------------------------------------------------------------------------------*/
    public class PlayerSettings 
	{
        /// <summary>
        /// Player top speed, passed as part of the whole object to the player controller's
        /// ApplyPlayerSettings; any int is accepted.
        /// </summary>
        private int maxSpeed;

        /// <summary>
        /// Default constructor for the PlayerSettings class.
        /// </summary>
        public PlayerSettings() 
		{
            // Default top speed of 19, kept when the XML gives no MaxSpeed element.
            this.maxSpeed = 19;
        }

        /// <summary>
        ///  Gets the value of the player's maximum speed.
        /// </summary>
        public int MaxSpeed
        {
            get { return this.maxSpeed; }
            set { this.maxSpeed = value; }
        }
    }

    /// <summary>
    /// Read from the root element's name attribute; no default is set, so it stays null when that
    /// attribute is absent.
    /// </summary>
    private string levelName;
    private ObstacleSettings obstacleSettings;
    private SegmentSettings segmentSettings;
    private SegmentCategorySettings segmentCategorySettings;
    private PowerUpSettings powerUpsSettings;
    private PlayerSettings playerSettings;
    private CoinSettings coinSettings;
    /// <summary>
    /// Index into SoundsManager.BackgroundMusicSoundsEnum, held between 0 and 4 by the property
    /// setter.
    /// </summary>
    private int backgroundSoundID;
    /// <summary>
    /// Transition distance bounds read from the min_distance and max_distance attributes;
    /// ApplyLevelSettings does not use them, so whatever reads MinDistance and MaxDistance does so
    /// outside that method.
    /// </summary>
    private int minDistance = 1000;
    private int maxDistance = 2000;

    /// <summary>
    /// Default constructor for the DifficultyLevel class.
    /// </summary>
    public DifficultyLevel() 
	{
        // Every sub-settings object is created here, so a level loaded from XML that omits a whole
        // section still carries full defaults for it instead of null.
        this.obstacleSettings = new ObstacleSettings();
        this.segmentSettings = new SegmentSettings();
        this.segmentCategorySettings = new SegmentCategorySettings();
        this.powerUpsSettings = new PowerUpSettings();
        this.playerSettings = new PlayerSettings();
        this.coinSettings = new CoinSettings();
        // Set through the property, so the 0 to 4 range check runs; 0 passes, giving the first
        // background track by default.
        this.BackgroundSoundID = 0;
        this.minDistance = 1000;
        this.maxDistance = 2000;
    }

    /// <summary>
    /// Gets the value of the level's background music sound ID.
    /// </summary>
    [XmlAttribute(AttributeName = "background_sound_id")]
    public int BackgroundSoundID
    {
        get { return this.backgroundSoundID; }
        // Values outside 0 to 4 are dropped and the previous ID stays, e.g. an XML value of 7
        // leaves 0, which keeps the enum cast in ApplyLevelSettings within those five values.
        set { if (value < 5 && value >= 0) { this.backgroundSoundID = value; } }
    }

    /// <summary>
    /// Gets the value of the maximum number of movement units the player transitions to this level in.
    /// </summary>
    [XmlAttribute(AttributeName = "max_distance")]
    public int MaxDistance
    {
        // Read from the max_distance attribute; no check against MinDistance.
        get { return this.maxDistance; }
        set { this.maxDistance = value; }
    }

    /// <summary>
    /// Gets the value of the minimum number of movement units the player transitions to this level in.
    /// </summary>
    [XmlAttribute(AttributeName = "min_distance")]
    public int MinDistance
    {
        // Read from the min_distance attribute; the default of 1000 is kept if it is missing.
        get { return this.minDistance; }
        set { this.minDistance = value; }
    }

    /// <summary>
    /// Gets the value of the level's name.
    /// </summary>
    [XmlAttribute(AttributeName = "name")]
    public string LevelName
    {
        // Maps to the root element's name attribute; no validation.
        get { return this.levelName; }
        set { this.levelName = value; }
    }

    /// <summary>
    /// The property names differ slightly from the XML names (SegmentsCategoriesSettings reads
    /// SegmentCategoriesSettings, PlayersSettings reads PlayerSettings, CoinsSettings reads
    /// CoinSettings); the XML must use the ElementName values.
    /// </summary>
    [XmlElement(ElementName = "ObstaclesSettings")]
    public ObstacleSettings ObstaclesSettings
    {
        get { return this.obstacleSettings; }
        set { this.obstacleSettings = value; }
    }

    [XmlElement(ElementName = "SegmentsSettings")]
    public SegmentSettings SegmentsSettings
    {
        get { return this.segmentSettings; }
        set { this.segmentSettings = value; }
    }

    /// <summary>
    /// A null assigned through any of these setters is stored as is, and ApplyLevelSettings would
    /// then throw a NullReferenceException when it dereferences that section.
    /// </summary>
    [XmlElement(ElementName = "SegmentCategoriesSettings")]
    public SegmentCategorySettings SegmentsCategoriesSettings
    {
        get { return this.segmentCategorySettings; }
        set { this.segmentCategorySettings = value; }
    }

    [XmlElement(ElementName = "PowerUpsSettings")]
    public PowerUpSettings PowerUpsSettings
    {
        get { return this.powerUpsSettings; }
        set { this.powerUpsSettings = value; }
    }

    [XmlElement(ElementName = "PlayerSettings")]
    public PlayerSettings PlayersSettings
    {
        get { return this.playerSettings; }
        set { this.playerSettings = value; }
    }

    [XmlElement(ElementName = "CoinSettings")]
    public CoinSettings CoinsSettings
    {
        get { return this.coinSettings; }
        set { this.coinSettings = value; }
    }

    /// <summary>
    /// Applies the loaded level settings to the amount of segment types and their distribution and game play.
    /// </summary>
    public void ApplyLevelSettings()  
	{
        // The obstacle-count bounds are copied before any obstacle setting is applied;
        // MaxObstacleSegments here is the value after the setter's +1.
        SegmentsGenerator.Instance.minObstacleSegments = this.obstacleSettings.MinObstacleSegments;
        SegmentsGenerator.Instance.maxObstacleSegments = this.obstacleSettings.MaxObstacleSegments;

        // One call per obstacle setting, 24 in total; each must be listed here explicitly, since a
        // setting present in the XML but not applied here has no effect.
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallSlideObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallGapObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallJumpSlideObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallJumpObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallTripObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallBreakableObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallWallRunObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallPartialObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallTurnObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WallTeeObstacleSettings);

        // The narrow settings are applied through their Narrow property names, although the XML
        // elements carry the Rooftop prefix.
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowBreakableObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowWallRunObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowGapObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowJumpSlideObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowTurnObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowTeeObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.NarrowHeightChangeObstacleSettings);

        // Wooden obstacles are applied last, in an order that differs from their field order.
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenGapObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenJumpObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenJumpSlideObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenWallRunObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenPartialObstacleSettings);
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenTeeObstacleSettings);
        // This is the wooden turn setting, reached through the WoodenLeftTurnObstacleSettings
        // name.
        SegmentsGenerator.Instance.ApplyObstacleSettings(this.obstacleSettings.WoodenLeftTurnObstacleSettings);

        // Read through the SegmentsSettings property rather than the segmentSettings field; both
        // return the same object.
        SegmentsGenerator.Instance.obstacleFreeSegmentsAfterTurn = this.SegmentsSettings.ObstacleFreeSegementsAfterTurn;

        // Six calls, one per segment type; like the obstacle calls, each new segment setting needs
        // its own line here.
        SegmentsGenerator.Instance.ApplySegmentSettings(this.segmentSettings.StraightSegmentSettings);
        SegmentsGenerator.Instance.ApplySegmentSettings(this.segmentSettings.LeftTurnSegmentSettings);
        SegmentsGenerator.Instance.ApplySegmentSettings(this.segmentSettings.RightTurnSegmentSettings);
        SegmentsGenerator.Instance.ApplySegmentSettings(this.segmentSettings.TeeSegmentSettings);
        SegmentsGenerator.Instance.ApplySegmentSettings(this.segmentSettings.LeftPartialSegmentSettings);
        SegmentsGenerator.Instance.ApplySegmentSettings(this.segmentSettings.RightPartialSegmentSettings);

        // Assigned after the setters' lower limit of 50 has been applied during loading, so these
        // values are at least 50 unless they came from elsewhere.
        SegmentsGenerator.Instance.minHeightChangeDistance = this.segmentCategorySettings.MinHeightChangeDistance;
        SegmentsGenerator.Instance.maxHeightChangeDistance = this.segmentCategorySettings.MaxHeightChangeDistance;

        // The three category settings are applied in a fixed order: wall, rooftop, then wooden
        // bridge.
        SegmentsGenerator.Instance.ApplySegmentCategoriesSettings(this.segmentCategorySettings.WallCategorySettings);
        SegmentsGenerator.Instance.ApplySegmentCategoriesSettings(this.segmentCategorySettings.RooftopCategorySettings);
        SegmentsGenerator.Instance.ApplySegmentCategoriesSettings(this.segmentCategorySettings.WoodenBridgeCategorySettings);

        // Power-up and coin settings are handed over as whole objects, so the generator reads
        // MinDistance and MaxDistance from them itself.
        SegmentsGenerator.Instance.ApplyPowerUpsSettings(this.powerUpsSettings);
        SegmentsGenerator.Instance.ApplyCoinsSettings(this.coinSettings);

        // Player settings go to the player controller held by GameManager, not to the segment
        // generator, so GameManager.Instance.PlayerController must be set before this call.
        GameManager.Instance.PlayerController.ApplyPlayerSettings(this.playerSettings);

        // The cast is valid for IDs 0 to 4, the only range the BackgroundSoundID setter accepts;
        // music starts as soon as the level's settings are applied.
        SoundsManager.Instance.PlayBackgroundMusic((SoundsManager.BackgroundMusicSoundsEnum)this.BackgroundSoundID);
    }
}
