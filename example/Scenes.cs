// The game's scenes, built in code: engine scenes are not part of the project, so each builder
// makes the objects, names, tags, layers, colliders, prefabs and inspector fields that the scripts
// look up, with blank textures standing in for the art. Build order: MenuScene, IntroScene,
// Level1-Level6, LevelFinishedScreen, LastLevelFinished, EndScene.
using UnityEngine;

/// <summary>
/// Each builder is run by Host.Load, which afterwards awakes the behaviours of every object added
/// during the build; prefabs made with Host.MakePrefab stay outside the scene and come in only as
/// Instantiate clones.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These are layer indices, not masks: the level turns them into masks with a shift, 1 &lt;&lt;
	/// 8 = 256 for terrain and 1 &lt;&lt; 9 = 512 for pickups.
	/// </summary>
	public const int TerrainLayer = 8;
	public const int PickupLayer = 9;

	/// <summary>
	/// The order of these calls fixes the build indices: MenuScene 0, IntroScene 1, Level1 to
	/// Level6 2 to 7, LevelFinishedScreen 8, LastLevelFinished 9, EndScene 10. It must run before
	/// any scene is looked up by name, since Host.SceneIndex throws for a name not registered.
	/// </summary>
	public static void RegisterAll()
	{
		Host.RegisterScene("MenuScene", Menu);
		Host.RegisterScene("IntroScene", Intro);
		for (int n = 1; n <= 6; n++)
		{
			// A copy per pass is needed because a C# for loop shares one variable across passes,
			// so without it every level builder would run with 7, the value n has after the loop.
			int level = n;
			Host.RegisterScene("Level" + n, () => Level(level));
		}
		// Both finish screens share one builder; the type argument picks the script and the string
		// names its object.
		Host.RegisterScene("LevelFinishedScreen", () => Finish<LevelFinnished>("LevelFinished"));
		Host.RegisterScene("LastLevelFinished", () => Finish<LastLevelFinished>("LastLevelFinished"));
		Host.RegisterScene("EndScene", End);
	}

	/// <summary>
	/// The art is blank, with just a name and a size; any code that reads its width or height gets
	/// these numbers.
	/// </summary>
	public static Texture2D Tex(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	/// <summary>
	/// The tag defaults to "Untagged", the tag plain objects carry in Unity.
	/// </summary>
	public static GameObject Obj(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.tag = tag;
		return go;
	}

	/// <summary>A flat sprite as the game lays them: rotated (270,0,0), with a renderer.</summary>
	public static GameObject Sprite(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject go = Obj(name, position, tag);
		// A 270 degree turn about x points the object's local z axis at world up, which is why the
		// player's capsule below lies along z.
		go.transform.eulerAngles = new Vector3(270, 0, 0);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Adds a collider of type T and marks it a trigger; the shells, stones, flag, waypoints and
	/// shell prefab all get theirs here, each then sized by the caller.
	/// </summary>
	public static T Trigger<T>(GameObject go) where T : Collider, new()
	{
		T c = go.AddComponent<T>();
		c.isTrigger = true;
		return c;
	}

	public static GameObject Camera(float size)
	{
		// At z = -10 the camera is in front of the sprites near z 0, and the MainCamera tag is
		// what Camera.main, used by Play.OnScreen, looks for.
		GameObject cam = Obj("Main Camera", new Vector3(0, 0, -10), "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = size;
		return cam;
	}

	public static void Menu()
	{
		// The persistent object is made as a prefab, so it is not part of the menu scene; the
		// spawner only holds a reference to it.
		GameObject persistant = Host.MakePrefab("PersistantGameObject");
		persistant.AddComponent<PersistantObjScript>();
		Obj("PersistantObjectSpawner", Vector3.zero).AddComponent<PersistantObjectSpawner>().PersistantPrefab = persistant;

		GameObject cam = Camera(5);
		cam.AddComponent<CameraFades>().fadeToImage = Tex("TitleImage", 1920, 1080);

		MenuScript menu = Obj("Menu", Vector3.zero).AddComponent<MenuScript>();
		menu.guistyle = new GUIStyle();
		menu.style_menuText = new GUIStyle();
		menu.fontSans = new GUIStyle();
		menu.StartScreenTexture = Tex("StartScreen", 1920, 1080);
		menu.BackgroundTexture = Tex("Background", 1920, 1080);
		menu.OptionBackGrounTexture = Tex("OptionBackground", 1920, 1080);
		menu.PearlBackGroundTexture = Tex("PearlBackground", 1920, 1080);
		menu.CreditsTexture = Tex("Credits", 1920, 1080);
		menu.pearlIntroduction = Tex("PearlIntroduction", 1920, 1080);
		menu.LevelTexturesUnlocked = new[] { Tex("LevelUnlocked", 256, 256) };
		menu.LevelTextures = new[] { Tex("LevelIcon", 256, 256), Tex("LevelIconShells", 256, 256), Tex("LevelIconAllShells", 256, 256) };
		menu.optionButtonTexture = Tex("OptionButton", 300, 80);
		menu.optionIcon = Tex("OptionIcon", 100, 80);
		menu.pearlButtonTexture = Tex("PearlButton", 200, 40);
		menu.pearlIcon = Tex("PearlIcon", 80, 40);
		menu.tex_viewIntroIcon = Tex("SoundIcon", 120, 120);
		menu.tex_soundIcon = Tex("SoundIconSmall", 120, 120);
		menu.tex_resetIcon = Tex("ResetIcon", 120, 120);
		menu.tex_creditsIcon = Tex("CreditsIcon", 120, 120);
		menu.tex_back = Tex("Back", 120, 120);
		menu.tex_next = Tex("Next", 120, 120);
		// The loop below fills four loading screens (the i < 4 guard) and five pearl pictures;
		// pearlTextures is not allocated here, so MenuScript must already hold an array of at
		// least five.
		menu.LoadingScreens = new Texture2D[4];
		menu.pearlBackGroundTextures = new Texture2D[5];
		for (int i = 0; i < 5; i++)
		{
			if (i < 4) menu.LoadingScreens[i] = Tex("Loading" + i, 1920, 1080);
			menu.pearlBackGroundTextures[i] = Tex("PearlPicture" + i, 1920, 1080);
			menu.pearlTextures[i] = Tex("Pearl" + i, 100, 100);
		}
	}

	public static void Intro()
	{
		GameObject cam = Camera(5);
		introSceneScript intro = cam.AddComponent<introSceneScript>();
		// GUIText positions are in viewport units, so (0.4, 0.1) is 40% across and 10% up the
		// screen.
		GameObject tap = Obj("TapText", new Vector3(0.4f, 0.1f, 0));
		intro.textTap = tap.AddComponent<GUIText>();
		intro.textTap.text = "Tap to skip";
		// Three transition times and three ease types, matching the three points added to temp
		// below.
		intro.transitionTimes = new[] { 1.5f, 1.5f, 1.5f };
		intro.easetypes = new[] { iTween.EaseType.linear, iTween.EaseType.easeInOutSine, iTween.EaseType.linear };
		// Points go in the order 3, 1, 2, so temp holds Cam3 at y -6, then Cam1 at y -2, then Cam2
		// at y -4.
		foreach (int n in new[] { 3, 1, 2 })
		{
			intro.temp.Add(Obj("Cam" + n, new Vector3(0, -2 * n, 0)).transform);
		}
	}

	/// <summary>A level: the squirrel on the ground, a camera path of three waypoints, tide, skies (one sick sky a stone), shells, stones and a flag.</summary>
	public static void Level(int number, int stones = 1)
	{
		GameObject path = Obj("CameraPathController", Vector3.zero);
		path.AddComponent<SphereCollider>().radius = 0.05f;
		CameraPathControllerScript pathScript = path.AddComponent<CameraPathControllerScript>();
		// Waypoints at x 0, 4 and 7 are chained 0 to 1 to 2; Waypoint2's Next stays unset, which
		// ends the chain, and the controller starts out targeting Waypoint0.
		GameObject[] waypoints = { Waypoint(0, 0), Waypoint(1, 4), Waypoint(2, 7) };
		waypoints[0].GetComponent<WaypointScript>().Next = waypoints[1];
		waypoints[1].GetComponent<WaypointScript>().Next = waypoints[2];
		pathScript.Target = waypoints[0];

		// An orthographic size of 2.09 shows 4.18 world units of height, far less than the menus'
		// size 5; the camera's controller is the path object above.
		GameObject cam = Camera(2.09f);
		cam.AddComponent<CameraController>().controller = path;

		Obj("Background", Vector3.zero).AddComponent<BackgroundScript>().speedXMulti = 0.2f;

		// Centred at (10, -1.5) and 40 wide by 1 high, the ground spans x -10 to 30 with its top
		// at y -1, under the player (y -0.7), the pickups and the flag (y -0.6).
		GameObject ground = Obj("Ground", new Vector3(10, -1.5f, 0));
		ground.layer = TerrainLayer;
		ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);

		GameObject player = Sprite("Player", new Vector3(0, -0.7f, -0.01f), "Player");
		player.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
		// With the 0.15 scale the capsule's radius is about 0.19 world units, and its centre, 0.65
		// along local z, sits about 0.1 above the player's position.
		CapsuleCollider body = player.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0, 0, 0.65f);
		body.radius = 1.27f;
		body.height = 0.65f;
		body.direction = 2;
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerAnimationScript>().PathName = "Playeranim";
		CharMoveScript move = player.AddComponent<CharMoveScript>();
		// Masks built from the layer constants: 1 << 8 = 256 and 1 << 9 = 512.
		move.playerCollidesWith = 1 << TerrainLayer;
		move.mouseCollidesWith = 1 << PickupLayer;
		move.ClimbClickMask = 1 << TerrainLayer;
		move.MorphSound = new AudioClip { name = "Morph" };
		move.jumpAudSrc = Obj("JumpAudio", Vector3.zero).AddComponent<AudioSource>();
		move.seedCountSrc = Obj("SeedAudio", Vector3.zero).AddComponent<AudioSource>();
		// The touch effect is a sprite in the scene, whereas the collect effects, rings, power
		// icon and particle are prefabs made outside it.
		move.TouchEffectObj = Sprite("TouchEffect", Vector3.zero);
		move.CollectShellEffectObj = Effect("CollectShellEffect", "ObjectAnims/Shell");
		move.CollectSeedEffectObj = Effect("CollectSeedEffect", "ObjectAnims/Seed");
		move.CollectStoneEffectObj = Effect("CollectStoneEffect", "ObjectAnims/StoneCrumble");
		GameObject rings = Host.MakePrefab("powerUpRings");
		rings.AddComponent<Renderer>();
		rings.AddComponent<PowerUpRings>();
		move.powerUpRings = rings;
		GameObject icon = Host.MakePrefab("PowerIconObj");
		PowerIconScript iconScript = icon.AddComponent<PowerIconScript>();
		iconScript.TextureCollected = Tex("PowerCollected", 100, 100);
		iconScript.TextureClicked = Tex("PowerClicked", 100, 100);
		move.PowerIconObj = icon;
		GameObject particle = Host.MakePrefab("PowerParticle");
		particle.AddComponent<PowerParticleScript>();
		// Parented under the prefab so that Host.CloneTree copies this child into every particle
		// clone.
		GameObject gfx = new GameObject("ParticleGfx");
		gfx.transform.parent = particle.transform;
		gfx.AddComponent<Renderer>();
		gfx.AddComponent<ParticleGfxScript>().PathName = "ObjectAnims/Particles";
		move.ParticleObj = particle;

		GameObject tide = Obj("TideObj", Vector3.zero);
		tide.AddComponent<AudioSource>();
		Sprite("BackLayer", Vector3.zero).transform.parent = tide.transform;
		Sprite("FrontLayer", Vector3.zero).transform.parent = tide.transform;
		GameObject submersed = Obj("IsSubmersed", new Vector3(0, -6, 0));
		// Layer 4 is Unity's built-in Water layer; the 20 by 2 by 30 box sits 6 below the tide
		// object, which is at the origin, so the position set before parenting is kept.
		submersed.layer = 4;
		submersed.AddComponent<BoxCollider>().size = new Vector3(20, 2, 30);
		submersed.AddComponent<IsSubmersed>();
		submersed.transform.parent = tide.transform;
		TideScript tideScript = tide.AddComponent<TideScript>();
		tideScript.FrontLayerTexturePath = "ObjectAnims/TideFrontLayer";
		tideScript.secondsPerFrame = 0.08f;
		tideScript.UpHeight = 0.5f;
		tideScript.DownHeight = -3f;
		tideScript.backLayerOffset = 0.2f;
		tideScript.tideCountdownAmount = 3;
		tideScript.tideBackLayerDelay = 0.5f;
		tideScript.TideUpSound = new AudioClip { name = "TideUp" };
		tideScript.TideDownSound = new AudioClip { name = "TideDown" };
		tideScript.CountDownTextObj = Obj("CountDownText", new Vector3(0.5f, 0.5f, 0));
		tideScript.CountDownTextObj.AddComponent<GUIText>();
		tideScript.cam = cam;

		GUIControllerScript gui = Obj("GUIController", Vector3.zero).AddComponent<GUIControllerScript>();
		gui.fontStyle = new GUIStyle();
		gui.pauseIcon = Tex("PauseIcon", 128, 128);
		gui.pauseScreen = Tex("PauseScreen", 800, 600);
		gui.retry = Tex("Retry", 200, 200);
		gui.play = Tex("Play", 200, 200);
		gui.menu = Tex("MenuIcon", 200, 200);
		gui.ShellNotTaken = Host.MakePrefab("Shell");
		// ShellTaken is the very same prefab as ShellNotTaken, so both states show one blank
		// object, tagged Shell with a 0.15 trigger like the scene shells.
		gui.ShellNotTaken.tag = "Shell";
		gui.ShellNotTaken.AddComponent<Renderer>();
		Trigger<SphereCollider>(gui.ShellNotTaken).radius = 0.15f;
		gui.ShellTaken = gui.ShellNotTaken;

		GameObject slowMo = Obj("SlowMotionAudioController", Vector3.zero);
		slowMo.AddComponent<AudioSource>();
		slowMo.AddComponent<SlowMotionAudioControllerScript>();

		Skycontroller sky = Obj("Skycontroller", Vector3.zero).AddComponent<Skycontroller>();
		sky.sourceA = sky.gameObject.AddComponent<AudioSource>();
		// One normal sky plus one sick sky per stone; with the default single stone, which every
		// registered level uses, Skies is {Sky, Sky_Sick}, and more stones would add Sky_Sick2,
		// Sky_Sick3 and so on, all tagged Sky_Sick.
		sky.Skies = new GameObject[stones + 1];
		sky.Skies[0] = Sprite("Sky", Vector3.zero);
		for (int i = 1; i <= stones; i++)
		{
			sky.Skies[i] = Sprite(i == 1 ? "Sky_Sick" : "Sky_Sick" + i, Vector3.zero, "Sky_Sick");
		}

		for (int i = 0; i < 2; i++)
		{
			// Shells at x 2.5 and 5.5 and the stone at x 4.5 (StoneNumber 0), all at y -0.6,
			// between the player's start at x 0 and the flag at x 8.
			Trigger<SphereCollider>(Sprite("Shell" + i, new Vector3(2.5f + 3 * i, -0.6f, 0), "Shell")).radius = 0.15f;
		}
		for (int i = 0; i < stones; i++)
		{
			GameObject stone = Sprite("Stone" + i, new Vector3(4.5f + i, -0.6f, 0), "Stone");
			Trigger<SphereCollider>(stone).radius = 0.15f;
			stone.AddComponent<StoneScript>().StoneNumber = i;
		}

		GameObject flag = Sprite("Flag", new Vector3(8, -0.6f, 0), "Flag");
		// The flag trigger is 0.3 wide and 3 high, spanning y -2.1 to 0.9 around its centre, so it
		// covers the height of a player standing on the ground.
		Trigger<BoxCollider>(flag).size = new Vector3(0.3f, 3, 1);
		FlagScript flagScript = flag.AddComponent<FlagScript>();
		flagScript.thisLevel = number;
		// NextLevel is built from the number, so level 1's flag names Level2; finalFlag is true
		// only for level 6.
		flagScript.NextLevel = "Level" + (number + 1);
		flagScript.finalFlag = number == 6;
		flagScript.gotoTarget = Obj("FlagTarget", new Vector3(9, -0.65f, 0)).transform;
	}

	static GameObject Waypoint(int n, float x)
	{
		GameObject wp = Obj("Waypoint" + n, new Vector3(x, 0, 0), "Waypoint");
		Trigger<BoxCollider>(wp).size = new Vector3(0.2f, 0.2f, 0.2f);
		WaypointScript script = wp.AddComponent<WaypointScript>();
		script.MoveSpeed = 5;
		script.RotSpeed = 360;
		return wp;
	}

	static GameObject Effect(string name, string frames)
	{
		GameObject effect = Host.MakePrefab(name);
		effect.AddComponent<Renderer>();
		// Each collect effect is a prefab with a renderer and a CollectItemEffectScript given the
		// frames path passed in.
		effect.AddComponent<CollectItemEffectScript>().PathName = frames;
		return effect;
	}

	/// <summary>LevelFinishedScreen and LastLevelFinished: the same fields, the same blank art.</summary>
	static void Finish<T>(string name) where T : MonoBehaviour, new()
	{
		// The camera only needs to exist in the scene; the returned object is not kept.
		Camera(5);
		T screen = Obj(name, Vector3.zero).AddComponent<T>();
		// GetFields with no flags gives only public fields, so private fields keep their defaults,
		// as do public fields of any type other than Texture2D and GUIStyle.
		foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(Texture2D))
			{
				// Sizes are chosen by field name: a name containing "ackground" (Background or
				// background) gets 1920 by 1080, one starting with "header" or equal to
				// newPearlText gets 600 by 120, and any other 160 by 160; a field named headerText
				// would get 600 by 120.
				bool big = f.Name.Contains("ackground");
				bool header = f.Name.StartsWith("header") || f.Name == "newPearlText";
				f.SetValue(screen, Tex(f.Name, big ? 1920 : header ? 600 : 160, big ? 1080 : header ? 120 : 160));
			}
			else if (f.FieldType == typeof(GUIStyle))
			{
				f.SetValue(screen, new GUIStyle());
			}
		}
	}

	public static void End()
	{
		Camera(5);
		// EndScene gets a one-image array holding a single 1600 by 900 texture.
		Obj("End", Vector3.zero).AddComponent<EndScene>().EndImage = new[] { Tex("EndImage", 1600, 900) };
	}
}
