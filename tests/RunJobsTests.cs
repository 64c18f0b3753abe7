/*
 * Drives whole runs through GameHost text commands and checks the game's live singletons between
 * steps. Launch writes a fresh prefs file and, when obstacles are given, a trimmed copy of the
 * shipped settings file that the prefs point to. Start boots the host on those prefs and waits out
 * the loading. Play then presses through the main menu and the pre-run boost menu into a run. The
 * tests alternate wait, swipe, tilt, tap or press commands with asserts on the Show() text or on
 * objects such as the PlayerController and SegmentsGenerator, and the static helpers here are
 * shared with the other test classes.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Issue 11: a run from the host, start to death and pause.</summary>
public class RunJobsTests
{
	/// <summary>
	/// Starts the game with the tutorial done and the stars given; with obstacles, a settings file
	/// whose first level spawns only those obstacles (every segment) is saved as the settings URL.
	/// </summary>
	internal static GameHost Launch(int stars, string obstacles = null, string level1 = null)
	{
		// Each prefs line is a type letter, a key and a value, split by tabs and ended by a
		// newline. Marking the tutorial done makes Play lead to the boost menu instead of the
		// tutorial, and totalCoins holds the star count.
		string prefs = Prefs("i\tfirstRunTutorialIsDone\t1\ni\ttotalCoins\t" + stars + "\n");
		if (obstacles != null)
		{
			// The lazy pattern with Singleline spans newlines and stops at the first closing tag.
			// It swaps the shipped 2-to-4 segment block for one at 1 segment that holds only the
			// given entries. An empty string leaves no obstacles at all, and if the shipped text
			// differs, nothing is replaced.
			string xml = Regex.Replace(File.ReadAllText(LoadingScene.SettingsPath), "<ObstacleSettings min_segments=\"2\" max_segments=\"4\">.*?</ObstacleSettings>",
				"<ObstacleSettings min_segments=\"1\" max_segments=\"1\">" + obstacles + "</ObstacleSettings>", RegexOptions.Singleline);
			if (level1 != null)
				xml = xml.Replace("<DifficultyLevel name=\"Level1\" min_distance=\"500\" max_distance=\"800\"", level1);
			// The settings copy shares the prefs file's GUID name, so each launch gets its own.
			string file = Path.ChangeExtension(prefs, ".xml");
			File.WriteAllText(file, xml);
			// The file URI is appended after the earlier prefs lines, so at start the game reads
			// this copy rather than the shipped settings.
			File.AppendAllText(prefs, "s\tSettingsUrl\t" + new Uri(file).AbsoluteUri + "\n");
		}
		return Start(prefs);
	}

	/// <summary>A prefs file of that content in the temporary folder.</summary>
	internal static string Prefs(string content = "")
	{
		// A new GUID per call keeps each call's prefs, log and settings files apart.
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		File.WriteAllText(prefs, content);
		return prefs;
	}

	/// <summary>Starts the game on those prefs, its log beside them, and runs the loading.</summary>
	internal static GameHost Start(string prefs, bool debugGui = false, string platform = "IPhonePlayer")
	{
		GameHost host = new GameHost();
		host.Start(new GameHost.Options { PrefsPath = prefs, LogPath = Path.ChangeExtension(prefs, ".log"), ShowDebugGUI = debugGui, Platform = platform });
		// Five seconds of game time let the loading finish before any menu is pressed; callers may
		// wait longer.
		host.Execute("wait 5");
		return host;
	}

	/// <summary>
	/// Builds one obstacle entry with weight 1 and recurrence fixed at 1. Passed to Launch as the
	/// only entry, it makes that obstacle the only one on the track.
	/// </summary>
	internal static string Weight(string name)
	{
		return "<" + name + "><Weight>1</Weight><MinRecurrence>1</MinRecurrence><MaxRecurrence>1</MaxRecurrence></" + name + ">";
	}

	/// <summary>Play, then Play on the pre-run boost menu.</summary>
	internal static GameHost Play(int stars = 0, string obstacles = null, string level1 = null)
	{
		return Play(Launch(stars, obstacles, level1));
	}

	/// <summary>
	/// Taking an already launched host lets a test change generator prefabs or buy store items
	/// between the loading and the run. The one-second wait lets the boost menu open before its
	/// button is pressed.
	/// </summary>
	internal static GameHost Play(GameHost host)
	{
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		host.Execute("press PreGameBoostMenu PlayGameClicked");
		return host;
	}

	/// <summary>
	/// Buying one dash on the boost menu takes 500 of the 5000 stars, shown as 4,500, and sets its
	/// purchased count to 1. The run then opens on the HUD with the start cut-scene camera, which
	/// hands over to the main camera within three seconds.
	/// </summary>
	[Fact]
	public void StartBoostMenuThenHudCutSceneAndTrackAhead()
	{
		GameHost host = Launch(5000);
		host.Execute("press MainMenu PlayGameClicked");
		host.Execute("wait 1");
		Assert.Contains("menu: PreGameBoostMenu", host.Show());
		host.Execute("press PreGameBoostMenu BoostClicked");
		Assert.Contains("PreGameBoostMenu/TotalCoins: 4,500", host.Show());
		Assert.Equal(1, DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount);

		host.Execute("press PreGameBoostMenu PlayGameClicked");
		string screen = host.Show();
		Assert.Contains("menu: HUD", screen);
		Assert.Contains("game: playingGame", screen);
		CutSceneCameraScript cut = CutSceneCameraScript.instance;
		Assert.Equal(CutSceneCameraScript.CutSceneState.RunStartAnimation, cut.CurrentState);
		Assert.True(cut.cutSceneCamera.activeSelf);
		host.Execute("wait 3");
		Assert.Equal(CutSceneCameraScript.CutSceneState.Disable, cut.CurrentState);
		Assert.False(cut.cutSceneCamera.activeSelf);
		Assert.True(cut.mainCamera.activeSelf);
		// The largest z offset of any segment origin from the player tells how far the track
		// reaches ahead; only z is compared.
		float ahead = 0;
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
			ahead = Math.Max(ahead, segment.transform.position.z - Controller.transform.position.z);
		Assert.True(ahead > 100, "track built " + ahead + " m ahead");
	}

	[Fact]
	public void RunningSpeedsUpCountsMilestonesRenewsTrackAndStepsDifficulty()
	{
		// The empty obstacle block keeps the track clear, and Level1 is cut to end between 260 and
		// 270 m. The 19 seconds waited in all therefore pass the 250 m milestone and reach Level2.
		GameHost host = Play(0, "", "<DifficultyLevel name=\"Level1\" min_distance=\"260\" max_distance=\"270\"");
		host.Execute("wait 8");
		string screen = host.Show();
		Assert.Equal("Level1", DifficultyManager.Instance.currentLevel.LevelName);
		Assert.Equal(15f, Controller.MaxSpeed);
		// After eight seconds the speed is within 0.5 of the Level1 cap of 15 and never above it,
		// and the distance shown lies between 90 and 130.
		Assert.True(Controller.Speed > 14.5f && Controller.Speed <= 15f, "speed " + Controller.Speed);
		// Reads the first number after the distance label on the shown screen.
		int distance = int.Parse(Regex.Match(screen, "distance: (\\d+)").Groups[1].Value);
		Assert.InRange(distance, 90, 130);
		Assert.Contains("HUDMenu/scoreCount: " + GameManager.Instance.LevelScore, screen);

		host.Execute("wait 11");
		screen = host.Show();
		// The level step shows in the 250 m milestone message, the new speed cap of 18 and a
		// WallJumpObstacle spawning weight of 2.
		Assert.Contains("HUDMenu/achivementsMsgLable: 250m", screen);
		Assert.Equal("Level2", DifficultyManager.Instance.currentLevel.LevelName);
		Assert.Equal(18f, Controller.MaxSpeed);
		Assert.Equal(2, Obstacle("WallJumpObstacle").SpawningWeight);
		// behind is the smallest and ahead the largest z offset of segment origins from the
		// player. behind above -60 shows that older pieces were removed, and ahead above 100 shows
		// that new ones were added.
		float behind = float.MaxValue, ahead = 0, z = Controller.transform.position.z;
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
		{
			behind = Math.Min(behind, segment.transform.position.z - z);
			ahead = Math.Max(ahead, segment.transform.position.z - z);
		}
		Assert.True(behind > -60 && ahead > 100, "track from " + behind + " to " + ahead);
	}

	static Segment Obstacle(string name)
	{
		// Returns the first segment of the first category whose primary obstacle has that name. It
		// returns null when none matches, so the caller's property read throws.
		foreach (Segment segment in SegmentsGenerator.Instance.SegmentCategories[0].Obstacles)
			if (segment.primaryObstacle.obstacleName == name)
				return segment;
		return null;
	}

	[Fact]
	public void SwipeUpJumpsOverAJumpObstacleAndDownSlidesUnderASlideObstacle()
	{
		// With only WallJumpObstacle on the track, a swipe up less than 5 m before it jumps, and
		// the runner is running again within a second.
		GameHost host = Play(0, Weight("WallJumpObstacle"));
		WaitUntil(host, () => ObstacleAhead() < 5);
		host.Execute("swipe up");
		Assert.Contains("player: Jumping", host.Show());
		host.Execute("wait 1");
		Assert.Contains("player: Running", host.Show());

		// A fresh launch with only WallSlideObstacle checks the slide. It then lets the next
		// obstacle come within 1 m with no swipe, which ends in NoSlideToDeath.
		host = Play(0, Weight("WallSlideObstacle"));
		WaitUntil(host, () => ObstacleAhead() < 5);
		host.Execute("swipe down");
		Assert.Contains("player: Sliding", host.Show());
		host.Execute("wait 1");
		Assert.Contains("menu: HUD", host.Show());
		WaitUntil(host, () => ObstacleAhead() < 1);
		host.Execute("wait 0.1");
		Assert.Contains("player: NoSlideToDeath", host.Show());
	}

	[Fact]
	public void SwipeTurnsAtACornerAndChoosesATeeBranch()
	{
		GameHost host = Play(0, Weight("WallTurn"));
		WaitUntil(host, () => Controller.allowTurnInput);
		// The nearest segment with a pivot is the corner taking input now. The swipe follows its
		// turn side, after which the forward vector has no z part.
		Segment corner = CurrentTurn();
		host.Execute("swipe " + (corner.segmentType == Segment.SegmentTypes.LeftTurn ? "left" : "right"));
		host.Execute("wait 0.5");
		Assert.Contains("player: Running", host.Show());
		Assert.Equal(0f, Controller.transform.forward.z, 3);

		host = Play(0, Weight("WallTee"));
		WaitUntil(host, () => Controller.allowTurnInput);
		Segment tee = CurrentTurn();
		// At a tee, a left swipe heads the runner along -x and leaves the tee one next point.
		// Every segment then lies at or below the tee's x, so no piece of the right branch
		// remains.
		host.Execute("swipe left");
		host.Execute("wait 0.5");
		Assert.Equal(-1f, Controller.transform.forward.x, 3);
		Assert.Single(tee.NextSegmentPoints);
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
			Assert.True(segment.transform.position.x <= tee.transform.position.x, segment.name + " on the right branch");
	}

	[Fact]
	public void StayingAtATeeBeforeTheSwipeCountsOneTurn()
	{
		GameHost host = Play(0, Weight("WallTee"));
		// A positive tilt force shows the runner has stayed in the tee's turn area before swiping.
		// The swipe must then count one turn and one T-turn, not two.
		WaitUntil(host, () => Controller.forceTiltFactor > 0);
		host.Execute("wait 0.1");
		host.Execute("swipe left");
		host.Execute("wait 0.5");
		Assert.Equal(1, GameManager.Instance.DataForAchievementsProgress.NumberOfTurns);
		Assert.Equal(1, GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns);
	}

	[Fact]
	public void SwipeTowardAWallRunsOnIt()
	{
		GameHost host = Play(0, Weight("WallWallRunObstacle"));
		// Waits until a wall-run segment is in range and the runner is 2 m past its origin before
		// swiping toward it.
		WaitUntil(host, () => Wall() != null && Controller.transform.position.z > Wall().transform.position.z + 2);
		Segment wall = Wall();
		host.Execute("swipe right");
		Assert.Contains("player: StartingRunOnWall", host.Show());
		WaitUntil(host, () => GameManager.Instance.Player.currentState.Name == "RunningOnWall");
		host.Execute("wait 0.3");
		// Three tenths of a second into the wall run, the runner is higher than 1 on y. Once 20 m
		// past the wall's origin, it is back to running on the HUD.
		Assert.True(Controller.transform.position.y > 1f);
		WaitUntil(host, () => Controller.transform.position.z > wall.transform.position.z + 20);
		Assert.Contains("player: Running", host.Show());
		Assert.Contains("menu: HUD", host.Show());
	}

	[Fact]
	public void TiltMovesAcrossTheLanes()
	{
		// On an empty track, a tilt of 0.3 moves the runner 0.75 to 0.9 right of the segment
		// center within a second, and -0.3 moves it as far to the left.
		GameHost host = Play(0, "");
		host.Execute("wait 3");
		host.Execute("tilt 0.3");
		host.Execute("wait 1");
		Assert.InRange(Controller.transform.position.x - Controller.GetSegmentCenter().x, 0.75f, 0.9f);
		host.Execute("tilt -0.3");
		host.Execute("wait 1");
		Assert.InRange(Controller.transform.position.x - Controller.GetSegmentCenter().x, -0.9f, -0.75f);
	}

	[Fact]
	public void SidewaysSwipeTripsAndTrippingTooOftenKills()
	{
		// With no corner to take, a sideways swipe trips the runner and counts one trip. The third
		// sideways swipe, about two seconds later, ends in TrippingToDeath, and the restart menu
		// follows.
		GameHost host = Play(0, "");
		host.Execute("wait 3");
		host.Execute("swipe left");
		WaitUntil(host, () => GameManager.Instance.Player.currentState.Name != "Running");
		Assert.Contains("player: Tripping", host.Show());
		Assert.Equal(1, TripHandlerScript.Instance.TripCount);
		host.Execute("wait 1");
		host.Execute("swipe right");
		host.Execute("wait 1");
		host.Execute("swipe left");
		host.Execute("wait 0.3");
		Assert.Contains("player: TrippingToDeath", host.Show());
		host.Execute("wait 3");
		Assert.Contains("menu: RestartMenu", host.Show());
	}

	[Fact]
	public void TapThrowsOneShurikenThatBreaksAVase()
	{
		GameHost host = Play(0, Weight("WallBreakableObstacle"));
		WaitUntil(host, () => ObstacleAhead() < 15);
		host.Execute("tap");
		// Polls twenty times, 0.02 s apart, and keeps the most shurikens seen at once, which must
		// be exactly one. A second later the broken-vase pref has counted one.
		int thrown = 0;
		for (int i = 0; i < 20; i++)
		{
			thrown = Math.Max(thrown, (UnityEngine.Object.FindObjectsOfType(typeof(Shuriken)) as Shuriken[]).Length);
			host.Execute("wait 0.02");
		}
		Assert.Equal(1, thrown);
		host.Execute("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("BrokenVaseCount"));
		Assert.Contains("player: Running", host.Show());
	}

	internal static void WaitUntil(GameHost host, Func<bool> done)
	{
		// Up to 1500 steps of 0.02 s give 30 s of game time. done is checked once more so that the
		// assert reflects the final state.
		for (int i = 0; i < 1500 && !done(); i++)
			host.Execute("wait 0.02");
		Assert.True(done(), "waited 30 s");
	}

	/// <summary>How far ahead the nearest obstacle with a body is.</summary>
	static float ObstacleAhead()
	{
		// Projects each obstacle collider's center on the runner's forward vector, so the distance
		// still holds after a turn. Obstacles with no collider or behind the runner are skipped,
		// and float.MaxValue means none is ahead.
		Transform player = Controller.transform;
		float best = float.MaxValue;
		foreach (Obstacle obstacle in UnityEngine.Object.FindObjectsOfType(typeof(Obstacle)) as Obstacle[])
		{
			Collider body = obstacle.GetComponent<Collider>();
			float ahead = body == null ? -1 : Vector3.Dot(body.bounds.center - player.position, player.forward);
			if (ahead > 0 && ahead < best)
				best = ahead;
		}
		return best;
	}

	static Segment CurrentTurn()
	{
		// Picks the segment whose pivot is nearest the runner, or null when no segment has a
		// pivot.
		Segment turn = null;
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
			if (segment.Pivot != null && (turn == null || Vector3.Distance(segment.Pivot.position, Controller.transform.position) < Vector3.Distance(turn.Pivot.position, Controller.transform.position)))
				turn = segment;
		return turn;
	}

	static Segment Wall()
	{
		// Returns the first wall-run segment whose origin is less than 20 m behind the runner on
		// z, or null.
		foreach (Segment segment in SegmentsGenerator.Instance.GetComponentsInChildren<Segment>())
			if (segment.name.StartsWith("WallWallRun") && segment.transform.position.z + 20 > Controller.transform.position.z)
				return segment;
		return null;
	}

	static PlayerController Controller { get { return GameManager.Instance.PlayerController; } }

	[Fact]
	public void AStraightPieceThatAllowsTopOrBottomResolvesToOneOfThem()
	{
		GameHost host = Launch(0, "");
		// Setting the first plain prefab's allowed path to TopOrBottom before the run checks that
		// every straight piece spawned resolves to Top or Bottom. More than two such pieces must
		// be seen.
		AvailablePath straight = SegmentsGenerator.Instance.SegmentCategories[0].OtherSegments[0].AvailablePathComponent;
		straight.AllowedPath = AvailablePath.AvailablePathEnum.TopOrBottom;
		Play(host);
		host.Execute("wait 3");
		int pieces = 0;
		foreach (AvailablePath path in SegmentsGenerator.Instance.GetComponentsInChildren<AvailablePath>())
			if (path.name.StartsWith("WallStraight"))
			{
				pieces++;
				Assert.True(path.AllowedPath == AvailablePath.AvailablePathEnum.Top || path.AllowedPath == AvailablePath.AvailablePathEnum.Bottom, path.name + " " + path.AllowedPath);
			}
		Assert.True(pieces > 2, pieces + " straight pieces");
	}

	[Fact]
	public void APowerUpOnTheTrackStandsAtItsHeight()
	{
		// Buys one magnet upgrade and sets every power-up prefab of the first category to height
		// 1. The first power-up spawned must then stand 1 above its parent.
		GameHost host = Launch(95000, "");
		host.Execute("press MainMenu StoreClicked");
		host.Execute("wait 1");
		host.Execute("press StoreMenu MagnetClicked");
		host.Execute("press StoreMenu BackBtnClicked");
		host.Execute("wait 1");
		foreach (InteractiveItem item in SegmentsGenerator.Instance.SegmentCategories[0].PowerUps)
			item.itemHeight = 1f;
		Play(host);
		PowerUp[] found = null;
		WaitUntil(host, () => (found = UnityEngine.Object.FindObjectsOfType(typeof(PowerUp)) as PowerUp[]).Length > 0);
		Assert.Equal(1f, found[0].transform.position.y - found[0].transform.parent.position.y, 3);
	}

	[Fact]
	public void ARunStartsOnACategoryWhosePieceToStartIsPlain()
	{
		// Using the category's end piece as its start piece, with the alternate start on, must
		// still give a running game with more than five segments.
		GameHost host = Launch(0, "");
		SegmentCategory category = SegmentsGenerator.Instance.SegmentCategories[0];
		category.StartSegment = category.EndSegment;
		SegmentsGenerator.Instance.SpawnAlternateStartSegment = true;
		Play(host);
		host.Execute("wait 3");
		Assert.Contains("game: playingGame", host.Show());
		Assert.True(SegmentsGenerator.Instance.GetComponentsInChildren<Segment>().Length > 5);
	}
}
