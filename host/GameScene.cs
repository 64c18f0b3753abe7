// The start: "GameScene", loaded additively behind the menus, built in code with blank art: the
// player and its characters, the cameras, the track generator with its segment prefabs, the
// pick-ups, the start pagoda, the run's managers and the tutorial lessons.
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the run's world in code. Build makes the start pagoda first, because the player is placed
/// at its spawn point and the cameras and generator refer to it, then the player, cameras, segment
/// generator and run managers. Every track piece starts from Piece and is then given hazards,
/// broken floors, wall-run triggers or turn exits. Category bundles one set of these pieces with
/// pick-ups, and Lessons builds one fixed-length category per tutorial lesson. All geometry derives
/// from Length and Width, so each piece is 20 long and 6 wide.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Every piece runs Length along local z and Width across x; the exit at z 20, the obstacle
	/// point at 10 and the power-up point at about 6.7 all derive from these.
	/// </summary>
	const float Length = 20f;
	const float Width = 6f;
	/// <summary>The track starts off the world's axes: PlayerController finds the running axis from the segment center's coordinates, which a track along x = 0 defeats.</summary>
	static readonly Vector3 Offset = new Vector3(1, 0, 0);
	/// <summary>
	/// Clip names given to each character and to the enemies prefab; characters get Slide,
	/// slide_start and slide_end again with their own floats.
	/// </summary>
	static readonly string[] clips = {
		"run", "super_run", "limp_run", "jump", "Slide", "slide_start", "slide_loop", "slide_end", "fall_start", "fall_loop",
		"trip", "throw", "limp_death", "jump_death_fall_over", "no_jump_obstacle_death", "no_sliding_obstacle_death",
		"left_wall_run_start", "left_wall_run_loop", "left_wall_run_end", "right_wall_run_start", "right_wall_run_loop", "right_wall_run_end" };

	public static void Build()
	{
		// The pagoda comes first: its spawn point places the player, the cameras take its trigger
		// script, and the generator stores it as pagodaStartSegment.
		PagodaSegment pagoda = Pagoda();
		GameObject player = Player(pagoda.playerSpawningPoint.position);
		PlayerController controller = player.GetComponent<PlayerController>();
		Cameras(controller.cameraTarget, pagoda);

		GameObject generatorObject = Obj("SegmentsGenerator");
		// The generator shares the pagoda's Offset, and its starting-segment transform sits 10
		// ahead in the generator's local space.
		generatorObject.transform.position = Offset;
		SegmentsGenerator generator = Add<SegmentsGenerator>(generatorObject);
		generator.StartingSegmentTransform = Obj("StartingSegmentTransform", generatorObject).transform;
		generator.StartingSegmentTransform.localPosition = new Vector3(0, 0, 10);
		generator.pagodaStartSegment = pagoda;
		// The run has one category, Wall; the tutorial's transition category is a separate Wall
		// set built by a second Category call.
		generator.SegmentCategories = new SegmentCategory[] { Category("Wall") };
		generator.powerupSpawner = new Spawner();
		generator.coinSpawner = Coins();
		Fill(generator);

		TripHandlerScript trips = Add<TripHandlerScript>(Obj("TripHandler"));
		trips.numberOfTripAllowed = 2;
		trips.TimeToResetTrip = 5f;
		EnemiesHandlerScript enemies = Add<EnemiesHandlerScript>(Obj("EnemiesHandler"));
		enemies.enemiesParentPrefab = Prefab("Enemies");
		Animations(enemies.enemiesParentPrefab, 0.8f, clips);
		enemies.singleTripDistanceFromPlayer = 3f;
		enemies.EndTripDistanceFromPlayer = 12f;
		enemies.deathTripDistanceFromPlayer = 1f;
		Fill(Add<PowerUpsManager>(Obj("PowerUpsManager")));
		Fill(Add<PowerUpEffectManager>(Obj("PowerUpEffectManager")));
		BonusMeter meter = Add<BonusMeter>(Obj("BonusMeter"));
		// Four levels, Level1 to Level4, worth 100 times their number: 100, 200, 300, 400.
		meter.meterLevels = new BonusMeter.MeterLevel[4];
		for (int i = 0; i < meter.meterLevels.Length; i++)
		{
			meter.meterLevels[i] = new BonusMeter.MeterLevel();
			meter.meterLevels[i].name = "Level" + (i + 1);
			meter.meterLevels[i].bonusValue = 100 * (i + 1);
		}
		Fill(meter);
		TutorialManager tutorial = Add<TutorialManager>(Obj("TutorialManager"));
		tutorial.lessons = Lessons();
		tutorial.transitionCategory = new SegmentCategory[] { Category("Wall") };
		Fill(tutorial);
		Fill(Add<EnvironmentManager>(Obj("EnvironmentManager")));
	}

	static PagodaSegment Pagoda()
	{
		GameObject go = Obj("Pagoda");
		go.transform.position = Offset;
		// The pagoda box is 12 long centered at z 3, so it covers -3 to 9; the floor, 30 long and
		// 1 thick at y -0.5, covers z -15 to 15 with its top at y 0.
		Box(go, new Vector3(0, 1, 3), new Vector3(Width, 4, 12), true);
		Box(Obj("Floor", go), new Vector3(0, -0.5f, 0), new Vector3(Width, 1, 30), false);
		PagodaSegment pagoda = Add<PagodaSegment>(go);
		// Cameras later fetches this component from the pagoda as the cut scene's start segment,
		// so it has to be added here.
		Add<OnTriggerSendEventToObjectScript>(go);
		pagoda.playerSpawningPoint = Spawn(go, "PlayerSpawningPoint", 2);
		return pagoda;
	}

	/// <summary>Where the player starts: the running capsule (center 0.26, height 0.7) reaches 0.09 below its origin.</summary>
	static Transform Spawn(GameObject go, string name, float z)
	{
		Transform point = Obj(name, go).transform;
		point.localPosition = new Vector3(0, 0.15f, z);
		return point;
	}

	static GameObject Player(Vector3 position)
	{
		GameObject go = Obj("Player");
		go.tag = "Player";
		go.transform.position = position;
		CharacterController body = go.AddComponent<CharacterController>();
		// Center 1 with height 2 puts the capsule's bottom at the Player's origin.
		body.center = new Vector3(0, 1, 0);
		body.height = 2f;
		body.radius = 0.2f;
		PlayerController controller = Add<PlayerController>(go);
		Playr playr = Add<Playr>(go);
		controller.cameraTarget = Obj("CameraTarget", go).transform;
		controller.MaxSpeed = 15f;
		controller.enablePlayerInput = true;
		playr.shurikenPrefab = Prefab("Shuriken", typeof(Shuriken));
		playr.shurikenPrefab.layer = 13;
		playr.shurikenPrefab.AddComponent<SphereCollider>().isTrigger = true;
		playr.shurikenPrefab.AddComponent<Rigidbody>();
		playr.shurikenSpawningTransform = Obj("ShurikenSpawn", go).transform;
		playr.shurikenSpawningTransform.localPosition = new Vector3(0, 1, 0.5f);
		playr.defaultJumpAnim = Clip("jump", 0.8f);
		// One inactive child per PlayerCharacters member, Character1 upward; Characters[i] matches
		// the enum's i-th name, so a new member adds a character.
		int count = Enum.GetNames(typeof(PlayerCharacters)).Length;
		playr.Characters = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			GameObject character = Obj("Character" + (i + 1), go);
			PlayerCharacter look = Add<PlayerCharacter>(character);
			look.materialGO = Obj("Mesh", character, typeof(MeshRenderer));
			Animations(character, 0.8f, clips);
			Animations(character, 1.43f, "Slide");
			Animations(character, 0.2f, "slide_start", "slide_end");
			Fill(look);
			character.SetActive(false);
			playr.Characters[i] = character.transform;
		}
		Obj("Light", go, typeof(Light));
		Fill(playr);
		Fill(controller);
		Fill(Add<Shadow>(Obj("Shadow", null, typeof(MeshRenderer))));
		return go;
	}

	static void Cameras(Transform target, PagodaSegment pagoda)
	{
		GameObject main = Obj("Main Camera", null, typeof(Camera), typeof(AudioListener));
		main.tag = "MainCamera";
		FollowCam follow = Add<FollowCam>(main);
		follow.target = target;
		GameObject cutCamera = Obj("CutSceneCamera", null, typeof(Camera), typeof(AudioListener));
		MySkybox sky = Add<MySkybox>(Obj("Skybox"));
		sky.mainCam = main.transform;
		CutSceneCameraScript cut = Add<CutSceneCameraScript>(Obj("CutSceneManager"));
		cut.cutSceneCamera = cutCamera;
		cut.mainCamera = main;
		cut.startSegment = pagoda.GetComponent<OnTriggerSendEventToObjectScript>();
		cut.mySkyboxRef = sky;
		// The menu view is 3 up and 6 behind, tilted 10; the run animation's far view is 5 up and
		// 10 behind, tilted 20; each transition interval is 1.
		cut.OnMenuPos = new Vector3(0, 3, -6);
		cut.OnRunAnimationMaxPos = new Vector3(0, 5, -10);
		cut.OnMenuRotation = new Vector3(10, 0, 0);
		cut.OnRunAnimationMaxRotation = new Vector3(20, 0, 0);
		cut.MenuToRunMaxPosInterval = 1f;
		cut.RunMaxPosToPlayerInterval = 1f;
		cut.StartGameToMenuInterval = 1f;
		// An empty child of the pagoda.
		cut.ExtendedSegment = Obj("ExtendedSegment", pagoda.gameObject);
		Fill(cut);
	}

	static CoinSpawner Coins()
	{
		CoinSpawner coins = new CoinSpawner();
		coins.MinGenerationDistance = 40;
		coins.MaxGenerationDistance = 80;
		coins.yellowCoin = Star("YellowStar", CoinSpawner.CoinSpawnerLevels.Level1, 1);
		coins.redCoin = Star("RedStar", CoinSpawner.CoinSpawnerLevels.Level2, 2);
		coins.blueCoin = Star("BlueStar", CoinSpawner.CoinSpawnerLevels.Level3, 3);
		CoinSpawner.CoinsCombo.CoinTypes yellow = CoinSpawner.CoinsCombo.CoinTypes.YellowCoin;
		// Each level's combo adds one type to the previous one: level 1 has yellow, level 2 adds
		// red, and level 3 adds a third type.
		coins.Level1Combo = new CoinSpawner.CoinsCombo();
		coins.Level1Combo.combo = new[] { yellow };
		coins.Level2Combo = new CoinSpawner.CoinsCombo();
		coins.Level2Combo.combo = new[] { yellow, CoinSpawner.CoinsCombo.CoinTypes.RedCoin };
		coins.Level3Combo = new CoinSpawner.CoinsCombo();
		coins.Level3Combo.combo = new[] { yellow, CoinSpawner.CoinsCombo.CoinTypes.RedCoin, CoinSpawner.CoinsCombo.CoinTypes.BlueBlue };
		return coins;
	}

	static InteractiveItem Star(string name, CoinSpawner.CoinSpawnerLevels level, int value)
	{
		GameObject go = Prefab(name);
		go.layer = 14;
		go.AddComponent<SphereCollider>().isTrigger = true;
		Coin star = Add<Coin>(go);
		star.coinLevel = level;
		star.value = value;
		return star;
	}

	// ---- track pieces -------------------------------------------------------------------------

	static SegmentCategory Category(string name)
	{
		SegmentCategory category = new SegmentCategory();
		category.Name = name;
		category.MinSegments = 15;
		category.MaxSegments = 25;
		category.footStepsSoundID = SoundsManager.LevelSoundsEnum.WallFootSteps;
		category.StartSegment = Piece<StartSegment>(name + "Start", Segment.SegmentTypes.Straight);
		StartSegment start = (StartSegment)category.StartSegment;
		// The start piece's spawn point is at its entry, z 0.
		start.playerSpawnPoint = Spawn(start.gameObject, "PlayerSpawnPoint", 0);
		category.EndSegment = Piece<Segment>(name + "End", Segment.SegmentTypes.Straight);
		Segment straight = Piece<Segment>(name + "Straight", Segment.SegmentTypes.Straight);
		straight.SpawningWeight = 4;
		category.OtherSegments = new Segment[] { straight };
		// Three straight blockers, then a trip bar, a vase, a wall run, a gap, two turns and a
		// tee. The jump bar spans y 0 to 0.8 and the slide bar y 0.5 to 2.1, both 0.5 thick at z
		// 10; JumpSlide uses the jump bar's shape.
		category.Obstacles = new Segment[] {
			Blocker<ObstacleSegment>(name, "JumpObstacle", new Vector3(0, 0.4f, Length / 2), new Vector3(Width, 0.8f, 0.5f), Obstacle.ObstacleAvoidanceActions.Jump),
			Blocker<ObstacleSegment>(name, "SlideObstacle", new Vector3(0, 1.3f, Length / 2), new Vector3(Width, 1.6f, 0.5f), Obstacle.ObstacleAvoidanceActions.Slide),
			Blocker<ObstacleSegment>(name, "JumpSlideObstacle", new Vector3(0, 0.4f, Length / 2), new Vector3(Width, 0.8f, 0.5f), Obstacle.ObstacleAvoidanceActions.JumpOrSlide),
			Trip(name), Vase<ObstacleSegment>(name), WallRun<ObstacleSegment>(name), Gap(name),
			Turn<Segment>(name, "LeftTurn", Segment.SegmentTypes.LeftTurn), Turn<Segment>(name, "RightTurn", Segment.SegmentTypes.RightTurn),
			Turn<Segment>(name, "Tee", Segment.SegmentTypes.Tee) };
		category.PowerUps = new InteractiveItem[] {
			PickUp(PowerUpTypes.CoinMagnet), PickUp(PowerUpTypes.Invisibility), PickUp(PowerUpTypes.MegaCoin), PickUp(PowerUpTypes.TurboRun) };
		return category;
	}

	/// <summary>A straight piece: the entry trigger, a floor, an exit point and item places.</summary>
	static T Piece<T>(string name, Segment.SegmentTypes type, bool floor = true) where T : Segment
	{
		GameObject go = Prefab(name);
		// The entry box is 3 deep, z 0 to 3, and 4 high, y -1 to 3.
		Box(go, new Vector3(0, 1, 1.5f), new Vector3(Width, 4, 3), true);
		// Gap and wall-run pieces pass false and lay their own broken floor.
		if (floor)
			Floor(go, 0, Length);
		T segment = Add<T>(go);
		segment.segmentType = type;
		segment.AllowObjects = true;
		Transform next = Obj("Next", go).transform;
		// The single exit at the far end, z 20; Turn replaces it with side exits.
		next.localPosition = new Vector3(0, 0, Length);
		segment.NextSegmentPoints = new List<Transform> { next };
		GameObject places = Obj("ItemPlacementColliders", go);
		// Half the width (3) and Length - 4 = 16 long at z 10, so items can go in x -1.5 to 1.5
		// and z 2 to 18.
		segment.Colliders = new BoxCollider[] { Box(places, new Vector3(0, 0.5f, Length / 2), new Vector3(Width / 2, 1, Length - 4), true) };
		segment.ObstacleSpawnPts = new List<Transform> { Point(go, "ObstacleSpawn", Length / 2) };
		segment.PowerUpSpawnPts = new List<Transform> { Point(go, "PowerUpSpawn", Length / 3) };
		// Empty arrays, not null; Side and Hazard replace them on pieces that have turns or
		// obstacles.
		segment.turnTriggers = new TurnActivationTrigger[0];
		segment.obstacles = new Obstacle[0];
		go.AddComponent<AvailablePath>();
		return segment;
	}

	/// <summary>
	/// Floor(go, 16, 20) gives a 4-long slab centered at z 18, with its top at y 0.
	/// </summary>
	static void Floor(GameObject go, float from, float to)
	{
		Box(Obj("Floor", go), new Vector3(0, -0.5f, (from + to) / 2), new Vector3(Width, 1, to - from), false);
	}

	static Transform Point(GameObject go, string name, float z)
	{
		Transform point = Obj(name, go).transform;
		point.localPosition = new Vector3(0, 0, z);
		return point;
	}

	/// <summary>
	/// The hazard becomes the segment's only and primary obstacle, replacing Piece's empty list; a
	/// second call on the same segment would replace the first.
	/// </summary>
	static T Hazard<T>(Segment segment, string kind, Vector3 center, Vector3 size) where T : Obstacle
	{
		GameObject go = Obj(kind, segment.gameObject);
		Box(go, center, size, true);
		T obstacle = Add<T>(go);
		obstacle.obstacleName = kind;
		segment.primaryObstacle = obstacle;
		segment.obstacles = new Obstacle[] { obstacle };
		return obstacle;
	}

	static T Blocker<T>(string category, string kind, Vector3 center, Vector3 size, Obstacle.ObstacleAvoidanceActions action) where T : Segment
	{
		// Segment and obstacle share the name category + kind, e.g. WallJumpObstacle.
		T segment = Piece<T>(category + kind, Segment.SegmentTypes.Straight);
		Hazard<Obstacle>(segment, category + kind, center, size).mainActionForDeathAnimation = action;
		return segment;
	}

	static Segment Trip(string category)
	{
		ObstacleSegment segment = Piece<ObstacleSegment>(category + "TripObstacle", Segment.SegmentTypes.Straight);
		// A low bar spanning y 0 to 0.6 at mid-piece.
		Hazard<TripObstacle>(segment, category + "TripObstacle", new Vector3(0, 0.3f, Length / 2), new Vector3(Width, 0.6f, 0.5f));
		return segment;
	}

	static T Vase<T>(string category) where T : Segment
	{
		T segment = Piece<T>(category + "BreakableObstacle", Segment.SegmentTypes.Straight);
		// The box sits at the hazard's own origin, and the vase is then moved to z 10 and 1 up, so
		// its 2 by 2 by 1 box spans y 0 to 2.
		BreakableObstacle vase = Hazard<BreakableObstacle>(segment, category + "BreakableObstacle", Vector3.zero, new Vector3(2, 2, 1));
		vase.transform.localPosition = new Vector3(0, 1f, Length / 2);
		Animations(vase.gameObject, 0.5f, "break");
		Fill(vase);
		return segment;
	}

	/// <summary>A gap beside a right-hand wall: a swipe right in the approach runs along the wall over it.</summary>
	static T WallRun<T>(string category) where T : Segment
	{
		// No default floor: floor covers z 0 to 6 and 16 to 20, and the 10-long hole between is
		// exactly the FillGap box centered at 11.
		T segment = Piece<T>(category + "WallRunObstacle", Segment.SegmentTypes.Straight, false);
		GameObject go = segment.gameObject;
		Floor(go, 0, 6);
		Floor(go, 16, Length);
		Add<FillGap>(Box(Obj("FillGap", go), new Vector3(0, -0.5f, 11), new Vector3(Width, 1, 10), true).gameObject);
		ObstacleName(segment, category + "WallRunObstacle");
		// The wall sits on the right edge, x = 3, and is 12 long at z 10, so it covers z 4 to 16
		// beside the hole.
		Box(Obj("RightWall", go), new Vector3(Width / 2, 2, Length / 2), new Vector3(0.5f, 4, 12), false);
		GameObject approach = Obj("RunOnWallTrigger", go);
		Box(approach, new Vector3(0, 1, 2.5f), new Vector3(Width, 4, 3), true);
		RunOnWallTrigger trigger = Add<RunOnWallTrigger>(approach);
		trigger.wallSide = RunOnWallTrigger.WallSide.RightSide;
		trigger.runStartPoint = Spawn(go, "RunStart", 5);
		// The start point moves to x = 3 - 0.6 = 2.4, just inside the wall, at z 5.
		trigger.runStartPoint.localPosition += new Vector3(Width / 2 - 0.6f, 0, 0);
		GameObject end = Obj("EndRunOnWallTrigger", go);
		Box(end, new Vector3(0, 2, 16), new Vector3(Width, 8, 2), true);
		// The start and end triggers get the same RunEnd point at z 18, two past the hole's far
		// edge.
		trigger.runEndPoint = Add<EndRunOnWallTrigger>(end).runEndPoint = Spawn(go, "RunEnd", 18);
		GameObject fall = Obj("DeathTrigger", go);
		// Sits 4 below the hole and covers its z 6 to 16.
		Box(fall, new Vector3(0, -4, 11), new Vector3(Width, 1, 10), true);
		Add<DeathTrigger>(fall).deathType = Playr.DeathType.FallInGap;
		return segment;
	}

	static Segment Gap(string category)
	{
		ObstacleSegment segment = Piece<ObstacleSegment>(category + "GapObstacle", Segment.SegmentTypes.Straight, false);
		// Floor stops at z 8 and resumes at 12, leaving a 4-long hole at mid-piece under FillGap.
		// The hazard box lies at y -3.5 to -2.5, and the death box covers y -3.2 to -1.2 and z 8
		// to 16.
		Floor(segment.gameObject, 0, Length / 2 - 2);
		Floor(segment.gameObject, Length / 2 + 2, Length);
		Add<FillGap>(Box(Obj("FillGap", segment.gameObject), new Vector3(0, -0.5f, Length / 2), new Vector3(Width, 1, 4), true).gameObject);
		Hazard<Obstacle>(segment, category + "GapObstacle", new Vector3(0, -3, Length / 2), new Vector3(Width, 1, 4));
		GameObject fall = Obj("DeathTrigger", segment.gameObject);
		Box(fall, new Vector3(0, -2.2f, Length / 2 + 2), new Vector3(Width, 2, 8), true);
		Add<DeathTrigger>(fall).deathType = Playr.DeathType.FallInGap;
		return segment;
	}

	/// <summary>A corner or Tee: a pivot where a swipe turns, the exits to the side, a wall ahead.</summary>
	static T Turn<T>(string category, string kind, Segment.SegmentTypes type) where T : Segment
	{
		T segment = Piece<T>(category + kind, type);
		GameObject go = segment.gameObject;
		// LeftTurn gives Left, RightTurn gives Right, and any other type (the Tee) gives
		// LeftOrRight.
		segment.turnDirection = type == Segment.SegmentTypes.LeftTurn ? Segment.TurnDirections.Left
			: type == Segment.SegmentTypes.RightTurn ? Segment.TurnDirections.Right : Segment.TurnDirections.LeftOrRight;
		GameObject pivot = Obj("Pivot", go);
		pivot.transform.localPosition = new Vector3(0, 0, Length / 2);
		// A Width-square box at mid-piece covers z 7 to 13.
		Box(pivot, new Vector3(0, 1, 0), new Vector3(Width, 4, Width), true);
		Add<PivotTrigger>(pivot);
		Add<DisableTrippingTrigger>(pivot);
		segment.Pivot = pivot.transform;
		// A left turn keeps only the left exit and a right turn only the right; a Tee gets both,
		// so the list holds one or two points.
		segment.NextSegmentPoints.Clear();
		if (type != Segment.SegmentTypes.RightTurn)
			segment.NextSegmentPoints.Add(Exit(go, -1));
		if (type != Segment.SegmentTypes.LeftTurn)
			segment.NextSegmentPoints.Add(Exit(go, 1));
		// Both side triggers are built for every turn type, one-way turns included.
		segment.turnTriggers = new TurnActivationTrigger[] { Side(go, "LeftTurnTrigger", -1), Side(go, "RightTurnTrigger", 1) };
		// 20 across x and 6 along z, so the floor reaches past both exits at x -3 and 3.
		Box(Obj("SideFloor", go), new Vector3(0, -0.5f, Length / 2), new Vector3(Length, 1, Width), false);
		GameObject wall = Obj("DeathTrigger", go);
		// Centered at z 10 + 3 + 1 = 14 and 1 thick, it lies just past the pivot box's far side at
		// 13.
		Box(wall, new Vector3(0, 1, Length / 2 + Width / 2 + 1), new Vector3(Width, 4, 1), true);
		Add<DeathTrigger>(wall).deathType = Playr.DeathType.FallAtTurn;
		// Tee pieces name their obstacle category + Tee; both one-way turns use category + Turn.
		ObstacleName(segment, category + (type == Segment.SegmentTypes.Tee ? "Tee" : "Turn"));
		return segment;
	}

	/// <summary>
	/// Gives a piece without Hazard a named primary obstacle; it adds no box and leaves the
	/// obstacles array empty.
	/// </summary>
	static void ObstacleName(Segment segment, string kind)
	{
		Obstacle obstacle = Add<Obstacle>(Obj(kind, segment.gameObject));
		obstacle.obstacleName = kind;
		segment.primaryObstacle = obstacle;
	}

	static Transform Exit(GameObject go, int side)
	{
		Transform exit = Obj(side < 0 ? "LeftExit" : "RightExit", go).transform;
		// side -1 puts the exit at x -3 turned -90 about y; side 1 puts it at x 3 turned 90.
		exit.localPosition = new Vector3(side * Width / 2, 0, Length / 2);
		exit.localEulerAngles = new Vector3(0, side * 90, 0);
		return exit;
	}

	static TurnActivationTrigger Side(GameObject go, string name, int side)
	{
		GameObject trigger = Obj(name, go);
		// Each box covers z 10 to 12, just past the pivot center.
		Box(trigger, new Vector3(0, 1, Length / 2 + 1), new Vector3(Width, 4, 2), true);
		TurnActivationTrigger turn = Add<TurnActivationTrigger>(trigger);
		Fill(turn);
		// Set after Fill, so this scale replaces whatever Fill left in autoModeSettings.
		turn.autoModeSettings.scale = Vector3.one;
		return turn;
	}

	static InteractiveItem PickUp(PowerUpTypes type)
	{
		GameObject go = Prefab(type.ToString());
		go.AddComponent<SphereCollider>().isTrigger = true;
		PowerUp item = Add<PowerUp>(go);
		item.PowerUpType = type;
		item.SpawningWeight = 1;
		// Six values per type, matching the store's six descriptions and progress points: MegaCoin
		// 100 to 600 in steps of 100, the others 5 to 15 in steps of 2.
		item.valuesPerUpgradeLevel = type == PowerUpTypes.MegaCoin ? new float[] { 100, 200, 300, 400, 500, 600 } : new float[] { 5, 7, 9, 11, 13, 15 };
		return item;
	}

	static SegmentCategory[] Lessons()
	{
		// Seven lessons, each a start, a lesson piece and an end; the last also carries FinalWords
		// and TutorialEnd.
		TutorialSegment.LessonTypes[][] lessons = {
			new[] { TutorialSegment.LessonTypes.StartTurnLesson, TutorialSegment.LessonTypes.TurnLeft, TutorialSegment.LessonTypes.EndTurnLesson },
			new[] { TutorialSegment.LessonTypes.StartSlideLesson, TutorialSegment.LessonTypes.Slide, TutorialSegment.LessonTypes.EndSlideLesson },
			new[] { TutorialSegment.LessonTypes.StartJumpLesson, TutorialSegment.LessonTypes.Jump, TutorialSegment.LessonTypes.EndJumpLesson },
			new[] { TutorialSegment.LessonTypes.StartTiltLesson, TutorialSegment.LessonTypes.Tilt, TutorialSegment.LessonTypes.EndTiltLesson },
			new[] { TutorialSegment.LessonTypes.StartWallRunLesson, TutorialSegment.LessonTypes.RightWallRun, TutorialSegment.LessonTypes.EndWallRunLesson },
			new[] { TutorialSegment.LessonTypes.StartBreakableObstacleLesson, TutorialSegment.LessonTypes.FatVaseObstacle, TutorialSegment.LessonTypes.EndBreakableObstacleLesson },
			new[] { TutorialSegment.LessonTypes.StartBonusMeterLesson, TutorialSegment.LessonTypes.BonusMeter, TutorialSegment.LessonTypes.EndBonusMeterLesson,
				TutorialSegment.LessonTypes.FinalWords, TutorialSegment.LessonTypes.TutorialEnd } };
		SegmentCategory[] categories = new SegmentCategory[lessons.Length];
		for (int i = 0; i < lessons.Length; i++)
		{
			SegmentCategory category = new SegmentCategory();
			category.Name = "Lesson" + (i + 1);
			// Both bounds equal the step count, 3 or 5 for the last, so each lesson's length is
			// fixed.
			category.MinSegments = category.MaxSegments = lessons[i].Length;
			category.StartSegment = Piece<StartSegment>(category.Name + "Start", Segment.SegmentTypes.Straight);
			((StartSegment)category.StartSegment).playerSpawnPoint = Spawn(category.StartSegment.gameObject, "PlayerSpawnPoint", 0);
			category.EndSegment = Piece<Segment>(category.Name + "End", Segment.SegmentTypes.Straight);
			category.OtherSegments = new Segment[lessons[i].Length];
			for (int j = 0; j < lessons[i].Length; j++)
			{
				TutorialSegment.LessonTypes type = lessons[i][j];
				// Steps needing geometry reuse the run builders with category "Lesson", so every
				// jump lesson piece is named LessonJumpObstacle. Other steps, the tilt step
				// included, get a plain straight named like Lesson1StartTurnLesson.
				TutorialSegment step = type == TutorialSegment.LessonTypes.TurnLeft ? Turn<TutorialSegment>("Lesson", "LeftTurn", Segment.SegmentTypes.LeftTurn)
					: type == TutorialSegment.LessonTypes.Slide ? Blocker<TutorialSegment>("Lesson", "SlideObstacle", new Vector3(0, 1.3f, Length / 2), new Vector3(Width, 1.6f, 0.5f), Obstacle.ObstacleAvoidanceActions.Slide)
					: type == TutorialSegment.LessonTypes.Jump ? Blocker<TutorialSegment>("Lesson", "JumpObstacle", new Vector3(0, 0.4f, Length / 2), new Vector3(Width, 0.8f, 0.5f), Obstacle.ObstacleAvoidanceActions.Jump)
					: type == TutorialSegment.LessonTypes.RightWallRun ? WallRun<TutorialSegment>("Lesson")
					: type == TutorialSegment.LessonTypes.FatVaseObstacle ? Vase<TutorialSegment>("Lesson")
					: Piece<TutorialSegment>(category.Name + type, Segment.SegmentTypes.Straight);
				step.lessonType = type;
				step.SpawningWeight = 1;
				category.OtherSegments[j] = step;
			}
			// Lessons get no random obstacles or pick-ups; the arrays are empty, not null.
			category.Obstacles = new Segment[0];
			category.PowerUps = new InteractiveItem[0];
			categories[i] = category;
		}
		return categories;
	}
}
