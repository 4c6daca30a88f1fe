using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using AnimType = PlayerAnimationScript.animType;

public class LevelTests
{
	static GameObject Player { get { return GameObject.Find("Player"); } }

	static AnimType Anim { get { return Player.GetComponent<PlayerAnimationScript>().CurrentAnim; } }

	static CameraPathControllerScript Path { get { return GameObject.Find("CameraPathController").GetComponent<CameraPathControllerScript>(); } }

	// Level 1 with <stones> stones and what add puts in, loaded as scene X and its first frame run.
	static void LoadWith(Action add, int stones = 1)
	{
		Game.Reset();
		Host.RegisterScene("X", () => { Scenes.Level(1, stones); add(); });
		Application.LoadLevel("X");
		Play.Frames(1);
	}

	// Taps where the world point shows; the squirrel maps the tap back with its own formula.
	static void Tap(float x, float y = -0.65f)
	{
		Play.Click(Play.OnScreen(new Vector3(x, y, 0)));
	}

	static void Swipe(Vector2 by)
	{
		Vector2 from = Play.OnScreen(Player.transform.position);
		Play.Swipe(from, from + by);
	}

	// Runs the frames and returns the squirrel's anims in the order they came.
	static List<AnimType> Anims(float seconds)
	{
		List<AnimType> seen = new List<AnimType> { Anim };
		for (int i = 0; i < seconds / Play.Step; i++)
		{
			Play.Frames(1);
			if (Anim != seen[seen.Count - 1]) seen.Add(Anim);
		}
		return seen;
	}

	static GameObject Mark(string tag, float x, float y = 0)
	{
		GameObject go = Scenes.Obj(tag + x, new Vector3(x, y, 0), tag);
		Scenes.Trigger<BoxCollider>(go).size = new Vector3(0.2f, 0.2f, 0.2f);
		return go;
	}

	static void Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Play.Step)
		{
			Play.Frames(1);
		}
	}

	static void MoveStone(int n, float x)
	{
		GameObject.Find("Stone" + n).transform.position = new Vector3(x, -0.6f, 0);
	}

	static void TideMark(float x, bool fly, byte level)
	{
		TideWaypointScript t = Mark("Tide", x).AddComponent<TideWaypointScript>();
		t.changeFlyingCondition = fly;
		t.tideLevel = level;
	}

	// The start: a level stands, the squirrel lands, and the level is counted.
	[Fact]
	public void LevelLoadsWithTheSquirrelOnTheGroundAndItsPickupsCounted()
	{
		Game.Load("Level1");
		Assert.Same(GameObject.Find("CameraPathController"), Camera.main.GetComponent<CameraController>().controller);
		Assert.Equal(PlayerAnimationScript.animType.Run, Player.GetComponent<PlayerAnimationScript>().CurrentAnim);
		Play.Seconds(1.5f);
		Assert.Equal(PlayerAnimationScript.animType.Idle, Player.GetComponent<PlayerAnimationScript>().CurrentAnim);
		Assert.Equal(-0.65f, Player.transform.position.y, 3);
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		Assert.Equal(2, gui.shellTotal);
		Assert.Equal(1, gui.stoneTotal);
	}

	// G1: a tap 2 ahead runs the squirrel there; a wall (layer 8) at 1.5 stops it before the wall.
	[Fact]
	public void TapRunsTheSquirrelToThePointOrUpToAWall()
	{
		Game.Load("Level1");
		Play.Seconds(1.5f);
		Tap(2);
		List<AnimType> seen = Anims(3);
		Assert.Equal(new[] { AnimType.Walk, AnimType.Run, AnimType.Idle }, seen);
		Assert.InRange(Player.transform.position.x, 1.9f, 2.05f);

		LoadWith(() => { GameObject wall = Scenes.Obj("Wall", new Vector3(1.5f, -0.5f, 0)); wall.layer = Scenes.TerrainLayer; wall.AddComponent<BoxCollider>().size = new Vector3(0.2f, 1, 1); });
		Play.Seconds(1.5f);
		Tap(3);
		Play.Seconds(3);
		Assert.InRange(Player.transform.position.x, 1.2f, 1.4f);
		Assert.Equal(AnimType.Idle, Anim);
	}

	// G2: a swipe up jumps in place with a sound and lands; up-left and up-right jump that way.
	[Fact]
	public void SwipeUpJumpsAndLands()
	{
		Game.Load("Level1");
		Play.Seconds(1.5f);
		Swipe(new Vector2(0, 100));
		Assert.Equal(AnimType.Jump, Anim);
		Assert.True(Player.GetComponent<CharMoveScript>().jumpAudSrc.isPlaying);
		Play.Frames(10);
		Assert.True(Player.transform.position.y > -0.5f);
		List<AnimType> seen = Anims(2);
		Assert.Equal(new[] { AnimType.Jump, AnimType.Fall, AnimType.LandJump, AnimType.Idle }, seen);
		Assert.Equal(-0.65f, Player.transform.position.y, 3);
		Assert.Equal(0, Player.transform.position.x, 3);
		foreach (int side in new[] { -1, 1 })
		{
			float x = Player.transform.position.x;
			Swipe(new Vector2(60 * side, 100));
			Assert.Equal(AnimType.Jump, Anim);
			Play.Seconds(2);
			Assert.Equal(-0.65f, Player.transform.position.y, 3);
			Assert.True((Player.transform.position.x - x) * side > 0.2f);
		}
	}

	// Rule: a drag under 20 px is a tap, not a swipe.
	[Fact]
	public void ShortDragIsATap()
	{
		Game.Load("Level1");
		Play.Seconds(1.5f);
		Vector2 at = Play.OnScreen(new Vector3(1, -0.65f, 0));
		Play.Swipe(at, at + new Vector2(0, 19));
		Assert.DoesNotContain(AnimType.Jump, Anims(2));
		Assert.InRange(Player.transform.position.x, 0.9f, 1.05f);
	}

	// G3: run far ahead: the path hurries; it passes its waypoints in turn and stops at the last,
	// with the camera, background and skies following.
	[Fact]
	public void CameraPathFollowsWaypointsHurriesAndStops()
	{
		Game.Load("Level1");
		List<string> targets = new List<string>();
		float[] covered = new float[10];
		for (int s = 0; s < 10; s++)
		{
			float x = Path.transform.position.x;
			Play.Click(new Vector2(950, 200));
			Play.Frames(23);
			covered[s] = Path.transform.position.x - x;
		}
		Assert.True(covered[9] > 2 * covered[2]);
		for (int i = 0; i < 500; i++)
		{
			Play.Frames(1);
			if (!targets.Contains(Path.Target.name)) targets.Add(Path.Target.name);
		}
		Vector3 end = Path.transform.position;
		Play.Seconds(1);
		Assert.Equal(end, Path.transform.position);
		Assert.Equal(new[] { "Waypoint1", "Waypoint2" }, targets);
		Assert.InRange(end.x, 6.8f, 7);
		Assert.Equal(end + new Vector3(0, 0, -10), Camera.main.transform.position);
		Assert.Equal(new Vector3(-end.x * 0.2f, -end.y, 1), GameObject.Find("Background").transform.position);
		Assert.Equal(new Vector3(end.x, end.y, 11.3f), GameObject.Find("Sky_Sick").transform.position);
	}

	// Rule: at a fork the path takes the branch nearer the squirrel's direction (below it here), Next or alternativeNext.
	[Fact]
	public void ForkTakesTheBranchNearerThePlayer()
	{
		foreach (bool downIsNext in new[] { true, false })
		{
			LoadWith(() =>
			{
				WaypointScript fork = GameObject.Find("Waypoint0").GetComponent<WaypointScript>();
				GameObject down = GameObject.Find("Waypoint1"), up = Scenes.Obj("Up", new Vector3(3, 3, 0), "Waypoint");
				down.transform.position = new Vector3(3, -3, 0);
				fork.Next = downIsNext ? down : up;
				fork.alternativeNext = downIsNext ? up : down;
			});
			Play.Frames(1);
			Assert.Equal("Waypoint1", Path.Target.name);
		}
	}

	// G4: the path enters a Tide mark: countdown (sound, 3 rings), the tide rises, the squirrel morphs
	// and flies after the held pointer; the next mark lowers it (ReverseMorph, Fall, landing); a minor
	// mark (level 3) raises the front layer to -0.65, the next (level 0) lowers it to -1.5, where it stays.
	[Fact]
	public void TideCountsDownRaisesTheSquirrelToFlyAndLowersIt()
	{
		LoadWith(() => { TideMark(0.5f, true, 0); TideMark(3, true, 0); TideMark(5, false, 3); TideMark(6.5f, false, 0); });
		TideScript tide = GameObject.Find("TideObj").GetComponent<TideScript>();
		int rings = 0;
		for (int i = 0; i < 180; i++)
		{
			int before = Player.transform.childCount;
			Play.Frames(1);
			rings += Player.transform.childCount > before ? 1 : 0;
		}
		Assert.True(tide.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(3, rings);
		Assert.False(tide.TideFullyUp);
		Input.mousePosition = new Vector2(480, 500);
		Input.SetKey(KeyCode.Mouse0, true);
		List<AnimType> seen = Anims(2);
		Assert.True(tide.TideFullyUp);
		Assert.Equal(new[] { AnimType.Idle, AnimType.Morph, AnimType.Fly }, seen);
		Assert.Equal(0.5f, GameObject.Find("FrontLayer").transform.position.y - Camera.main.transform.position.y, 2);
		Assert.True(Player.transform.position.y > 0);
		Input.SetKey(KeyCode.Mouse0, false);
		seen = Anims(7);
		Assert.Equal(new[] { AnimType.Fly, AnimType.ReverseMorph, AnimType.Fall, AnimType.LandJump, AnimType.Idle }, seen);
		Assert.Equal(-0.65f, Player.transform.position.y, 3);
		Assert.Equal(-0.65f, GameObject.Find("FrontLayer").transform.position.y, 2);
		Play.Seconds(0.6f);
		float back = GameObject.Find("BackLayer").transform.position.y;
		Play.Seconds(0.2f);
		Assert.Equal(-1.5f, GameObject.Find("FrontLayer").transform.position.y, 2);
		Assert.Equal(back, GameObject.Find("BackLayer").transform.position.y, 3);
	}

	// G4 rules: a fixed tide without the IsSubmersed child still places its layers; a tide without a
	// camera rises where it stands.
	[Fact]
	public void TideRunsWithoutItsSubmersedChildOrCamera()
	{
		LoadWith(() =>
		{
			TideScript t = GameObject.Find("TideObj").GetComponent<TideScript>();
			t.fixedHeightTide = true;
			t.fixedHeight = -1.6f;
			GameObject.Find("IsSubmersed").transform.parent = null;
		});
		Play.Frames(1);
		Assert.Equal(-1.4f, GameObject.Find("BackLayer").transform.position.y, 3);
		LoadWith(() => { GameObject.Find("TideObj").GetComponent<TideScript>().cam = null; TideMark(0.5f, true, 0); });
		Play.Seconds(5.5f);
		Assert.Equal(0.5f, GameObject.Find("FrontLayer").transform.position.y, 3);
	}

	// G4: a fixed-height tide stays put when a mark is passed; while the squirrel is inside
	// IsSubmersed's box the layers fade to 0.3, when it jumps out back to 1.
	[Fact]
	public void FixedTideStaysAndFadesWhileTheSquirrelIsSubmersed()
	{
		LoadWith(() =>
		{
			TideScript t = GameObject.Find("TideObj").GetComponent<TideScript>();
			t.fixedHeightTide = true;
			t.fixedHeight = -1.6f;
			TideMark(0.5f, true, 0);
		});
		GameObject front = GameObject.Find("FrontLayer"), back = GameObject.Find("BackLayer");
		Play.Seconds(1);
		Assert.Equal(0.3f, front.renderer.material.color.a, 3);
		Assert.Equal(0.3f, back.renderer.material.color.a, 3);
		Swipe(new Vector2(0, 100));
		Play.Seconds(0.8f);
		Assert.Equal(1, front.renderer.material.color.a, 3);
		Play.Seconds(4);
		Assert.Equal(0.3f, front.renderer.material.color.a, 3);
		Assert.Equal(-1.6f, front.transform.position.y, 3);
		Assert.Equal(-1.4f, back.transform.position.y, 3);
	}

	// G5: level 1's shells come back at the saved places (key suffix "1" + 1), the one taken before
	// greyed; the grey shell taken is counted as its own, the untouched one stays not taken; the
	// shell's effect plays its four frames once and is removed.
	[Fact]
	public void ShellsRespawnAtSavedPlacesAndAreCountedWhenTaken()
	{
		Game.Reset();
		PlayerPrefsX.SetVector3Array("ShellPositions11", new[] { new Vector3(3, -0.6f, 0), new Vector3(1.5f, -0.6f, 0) });
		PlayerPrefsX.SetBoolArray("ShellsTaken11", new[] { false, true });
		Application.LoadLevel("Level1");
		Play.Frames(2);
		GameObject[] shells = GameObject.FindGameObjectsWithTag("Shell");
		Assert.Equal(new[] { "Shell0", "Shell1" }, shells.Select(s => s.name));
		Assert.Equal(new Vector3(3, -0.6f, 0), shells[0].transform.position);
		Assert.Equal(new Vector3(1.5f, -0.6f, 0), shells[1].transform.position);
		Assert.Equal(Color.white, shells[0].renderer.material.color);
		Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 0.5f), shells[1].renderer.material.color);
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		Tap(2);
		Until(() => GameObject.Find("CollectShellEffect(Clone)") != null, 3);
		Assert.Equal(1, gui.ShellCount);
		Assert.True(shells[1] == null);
		Assert.Equal(new[] { false, true }, GUIControllerScript.tempWhichShellsAreTaken);
		GameObject effect = GameObject.Find("CollectShellEffect(Clone)");
		Renderer r = effect.renderer;
		List<string> frames = new List<string>();
		for (int i = 0; i < 50 && effect != null; i++)
		{
			Play.Frames(1);
			if (frames.LastOrDefault() != r.material.mainTexture.name) frames.Add(r.material.mainTexture.name);
		}
		Assert.True(effect == null);
		Assert.Equal(new[] { "01", "02", "03", "04" }, frames);
	}

	// Rule: a level with one shell remembers it: taken on the first play and saved at the flag, it is grey on the second.
	[Fact]
	public void OneShellLevelKeepsItsShellTaken()
	{
		LoadWith(() => { GameObject.Find("Shell1").tag = "Untagged"; GameObject.Find("Flag").transform.position = new Vector3(3.2f, -0.6f, 0); });
		Tap(3.5f);
		Until(() => PlayerPrefsX.GetBoolArray("ShellsTaken11").SequenceEqual(new[] { true }), 5);
		Application.LoadLevel("X");
		Play.Frames(2);
		Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 0.5f), GameObject.FindGameObjectWithTag("Shell").renderer.material.color);
	}

	// G6: the path passes a SeedActivator: a seed appears above and zigzags down; the squirrel takes
	// a seed: slow motion using a seed a second, then back to normal.
	[Fact]
	public void SeedsSlowTimeDownAndActivatorsDropSeeds()
	{
		GameObject activator = null;
		LoadWith(() =>
		{
			Scenes.Trigger<SphereCollider>(Scenes.Sprite("Seed", new Vector3(1, -0.6f, 0), "Seed")).radius = 0.1f;
			GameObject seed = Host.MakePrefab("FallingSeed");
			seed.tag = "Seed";
			seed.AddComponent<Renderer>();
			seed.AddComponent<SeedScript>();
			SeedActivator a = (activator = Mark("SeedActivator", 0.3f)).AddComponent<SeedActivator>();
			a.Seed = seed;
			a.relativeSeedPos = new Vector3(0, 1.5f, 0);
		});
		Until(() => GameObject.Find("FallingSeed(Clone)") != null, 1);
		Assert.True(activator == null);
		GameObject falling = GameObject.Find("FallingSeed(Clone)");
		Assert.Equal(new Vector3(0.3f, 1.5f, 0), falling.transform.position);
		CharMoveScript squirrel = Player.GetComponent<CharMoveScript>();
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		AudioSource slowAudio = GameObject.Find("SlowMotionAudioController").audio;
		Tap(1.2f);
		List<int> seeds = new List<int> { 0 };
		List<Vector3> fall = new List<Vector3> { falling.transform.position };
		for (int i = 0; i < 240; i++)
		{
			Play.Frames(1);
			fall.Add(falling.transform.position);
			if (gui.SeedCount != seeds.Last()) seeds.Add(gui.SeedCount);
		}
		Assert.True(fall.Max(p => p.x) > 1);
		Assert.True(fall.Last().x < fall.Max(p => p.x) - 0.2f);
		Assert.True(fall.Last().y < 1.2f);
		Assert.Equal(new[] { 0, 5, 4, 3, 2, 1 }, seeds);
		Assert.Equal(0.9f, Time.timeScale);
		Assert.Equal(0.5f, squirrel.objectTimeScale);
		Assert.Equal(1, Path.speed);
		Assert.True(slowAudio.isPlaying);
		Play.Seconds(3);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, squirrel.objectTimeScale);
		Assert.Equal(2, Path.speed);
		Assert.False(slowAudio.isPlaying);
	}

	// G7: with two stones, the first fades Sky_Sick2 only; the last fades Sky_Sick and heals the plants;
	// each plays the sky sound, is counted and hidden.
	[Fact]
	public void StonesClearTheHighestSickSkyAndTheLastHealsPlants()
	{
		GameObject plant = null;
		LoadWith(() =>
		{
			(plant = Scenes.Sprite("Plant", new Vector3(3, -0.6f, 5), "plant")).AddComponent<PlantControl>();
			MoveStone(0, 1);
			MoveStone(1, 2);
		}, 2);
		GameObject stone0 = GameObject.Find("Stone0"), sky = GameObject.Find("Sky_Sick"), sky2 = GameObject.Find("Sky_Sick2");
		AudioSource sound = GameObject.Find("Skycontroller").GetComponent<Skycontroller>().sourceA;
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		Assert.False(sound.isPlaying);
		Tap(1.2f);
		Play.Seconds(5);
		Assert.True(sound.isPlaying);
		Assert.Equal(1, gui.StonesCollected);
		Assert.False(stone0.active);
		Assert.Equal(0, sky2.renderer.material.color.a);
		Assert.Equal(1, sky.renderer.material.color.a);
		Assert.Equal(0, plant.renderer.material.GetFloat("_Blend"));
		Tap(2.2f);
		Play.Seconds(4);
		Assert.Equal(2, gui.StonesCollected);
		Assert.Equal(0, sky.renderer.material.color.a);
		Assert.True(plant.renderer.material.GetFloat("_Blend") > 1);
	}

	// G8 (the mend): two stones of three taken, a checkpoint (start flying) touched, a death: the level
	// restarts at the checkpoint, flying, the path at the nearest waypoint, the two stones hidden, two
	// skies cleared, and two stones of three counted.
	[Fact]
	public void CheckpointKeepsProgressAndTheRestartStartsThere()
	{
		LoadWith(() =>
		{
			MoveStone(0, 1);
			MoveStone(1, 2);
			GameObject mark = Mark("Checkpoint", 3, -0.6f);
			mark.transform.localScale = new Vector3(1, 15, 1);
			mark.AddComponent<Renderer>();
			CheckpointScript cp = mark.AddComponent<CheckpointScript>();
			cp.CheckPointNumber = 1;
			cp.startFlyingHere = true;
			Mark("Death", 3.8f, -0.6f).AddComponent<DeathTouch>();
		}, 3);
		Tap(3.2f);
		Play.Seconds(5);
		Assert.Equal(1, MenuScript.currentLevelCheckPoint);
		Assert.True(GameObject.Find("Checkpoint3").renderer.material.GetFloat("_Blend") > 0.5f);
		Assert.Equal(new[] { 0, 1 }, GUIControllerScript.whichStonesAreTaken);
		Assert.Equal(new[] { true, false }, GUIControllerScript.whichShellsAreTaken);
		Tap(4.2f);
		GameObject before = Player;
		Until(() => Player != before, 5);
		Play.Seconds(0.1f);
		Assert.Equal(new Vector3(3, -0.1f, -0.01f), Player.transform.position);
		Assert.Equal(AnimType.Fly, Anim);
		Assert.Equal("Waypoint2", Path.Target.name);
		Assert.InRange(Path.transform.position.x, 4, 4.1f);
		Assert.Null(GameObject.Find("Stone0"));
		Assert.Null(GameObject.Find("Stone1"));
		Assert.NotNull(GameObject.Find("Stone2"));
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		Assert.Equal(new[] { 2, 3 }, new[] { gui.StonesCollected, gui.stoneTotal });
		Assert.Equal(new[] { 0f, 0f, 1f }, GameObject.FindGameObjectsWithTag("Sky_Sick").Select(s => s.renderer.material.color.a).OrderBy(a => a));
	}

	// G9: level 1 played through as the example does: all stones and shells, so level 2 is unlocked,
	// pearls learned, the highscore and results kept; the squirrel runs off and the results load.
	[Fact]
	public void FlagFinishesTheLevelWithResults()
	{
		Game.Load("Level1");
		for (int i = 0; i < 40 && Application.loadedLevelName == "Level1"; i++)
		{
			Play.Click(new Vector2(816, 200));
			Play.Seconds(1.5f);
		}
		Until(() => Application.loadedLevelName != "Level1", 5);
		Assert.Equal("LevelFinishedScreen", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level1Highscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
		Assert.Equal(1, PlayerPrefs.GetInt("learnedOfPearls"));
		Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { LevelFinnished.stonesCollected, LevelFinnished.stonesTotal, LevelFinnished.shellsCollected, LevelFinnished.shellsTotal });
	}

	// Rule: a stone missed (one of two out of reach): the flag keeps the results but unlocks nothing.
	[Fact]
	public void FlagWithoutAllStonesUnlocksNothing()
	{
		LoadWith(() => GameObject.Find("Stone1").transform.position = new Vector3(5.5f, 2, 0), 2);
		for (int i = 0; i < 40 && Application.loadedLevelName == "X"; i++)
		{
			Play.Click(new Vector2(816, 200));
			Play.Seconds(1.5f);
		}
		Assert.Equal("LevelFinishedScreen", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
		Assert.Equal(0, PlayerPrefs.GetInt("learnedOfPearls"));
		Assert.Equal(new[] { 1, 2 }, new[] { LevelFinnished.stonesCollected, LevelFinnished.stonesTotal });
	}

	// G9: the final flag (level 6): the squirrel walks to the flag's target and 3 s later LastLevelFinished loads.
	[Fact]
	public void FinalFlagWalksToItsTargetThenLastLevelFinishedLoads()
	{
		Game.Load("Level6");
		for (int i = 0; i < 40 && !FlagScript.startCountDown; i++)
		{
			Play.Click(new Vector2(816, 200));
			Play.Seconds(1.5f);
		}
		Play.Seconds(2.5f);
		Assert.Equal("Level6", Application.loadedLevelName);
		Assert.InRange(Player.transform.position.x, 8.9f, 9.05f);
		Until(() => Application.loadedLevelName != "Level6", 2);
		Assert.Equal("LastLevelFinished", Application.loadedLevelName);
	}

	// Rule: the squirrel flying (tide up) through the flag does not finish the level.
	[Fact]
	public void FlagDoesNothingWhileFlying()
	{
		LoadWith(() => { TideMark(0.5f, true, 0); GameObject.Find("Flag").transform.position = new Vector3(2.5f, -0.3f, 0); });
		Until(() => Anim == AnimType.Fly, 6);
		Input.mousePosition = Play.OnScreen(new Vector3(2.8f, -0.3f, 0));
		Input.SetKey(KeyCode.Mouse0, true);
		Play.Seconds(3);
		Assert.InRange(Player.transform.position.x, 2.6f, 3);
		Assert.Equal(0, GameObject.Find("Flag").renderer.material.GetFloat("_Blend"));
		Assert.Equal(0, LevelFinnished.shellsTotal);
	}
}
