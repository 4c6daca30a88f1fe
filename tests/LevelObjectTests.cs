/*
 * Tests for a Unity game's level objects, run through a test host. Each test either loads a real
 * level or builds level 1 plus extra objects, then steps frames or seconds with Play, feeds
 * pointer input, and checks positions, animations, tweens, GUI draws, gizmos or console output.
 * Level fills the static player and move fields that Anim and several tests read, so it must run
 * before they are used; tests that call Game.Load leave those fields untouched. FramesUntil and
 * Log are shared helpers for polling with a cap and for capturing console text.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelObjectTests
{
	/// <summary>
	/// Name of the object that exists only while the death/reload fade runs; tests check its
	/// presence with GameObject.Find.
	/// </summary>
	const string Fade = "iTween Camera Fade";
	/// <summary>
	/// Static fields shared by every test in the class; they hold the squirrel of the most recent
	/// Level call, not of a scene loaded with Game.Load.
	/// </summary>
	static GameObject player;
	static CharMoveScript move;
	/// <summary>
	/// Read on each access, so a polling loop sees animation changes frame by frame.
	/// </summary>
	static PlayerAnimationScript.animType Anim { get { return player.GetComponent<PlayerAnimationScript>().CurrentAnim; } }

	/// <summary>Level 1 with extra objects, built and awoken; nothing has started yet.</summary>
	static void Level(Action add)
	{
		// The builder lays out level 1 and then runs add, so extra objects are in the scene before
		// the single frame below.
		Game.Reset();
		Host.RegisterScene("X", () => { Scenes.Level(1); add(); });
		Application.LoadLevel("X");
		// Player and move are looked up only after that frame, once the loaded scene's objects
		// exist.
		Play.Frames(1);
		player = GameObject.Find("Player");
		move = player.GetComponent<CharMoveScript>();
	}

	/// <summary>
	/// Objects are triggers by default; passing false gives a solid collider, as the Ledge and
	/// Block tests use.
	/// </summary>
	static GameObject Box(string name, Vector3 at, string tag, int layer, Vector3 size, bool trigger = true)
	{
		GameObject go = Scenes.Obj(name, at, tag);
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static void FramesUntil(Func<bool> done)
	{
		// The condition is checked before each frame, up to 200 frames; the final Assert turns a
		// timeout into a test failure rather than a silent pass.
		for (int i = 0; i < 200 && !done(); i++)
		{
			Play.Frames(1);
		}
		Assert.True(done());
	}

	static string Log(Action play)
	{
		// Console.Out is restored in finally, so a failing assertion inside play does not leave
		// later output redirected.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { play(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	/// <summary>Records the trigger enters its object receives.</summary>
	class Enters : MonoBehaviour
	{
		/// <summary>
		/// Counts OnTriggerEnter calls; the layer test uses it to see whether layers 11 and 14
		/// collide again.
		/// </summary>
		public int count;
		void OnTriggerEnter(Collider other) { count++; }
	}

	// G10: the squirrel put far outside the view; nothing in the first second, then the fade and a fresh level.
	[Fact]
	public void LeavingTheViewAfterASecondFadesAndReloadsTheLevel()
	{
		Game.Load("Level1");
		GameObject first = GameObject.Find("Player");
		// x = 20 puts the squirrel well outside the view.
		first.transform.position = new Vector3(20, -0.65f, 0);
		Play.Seconds(0.9f);
		// At 0.9 s no fade exists yet; after 0.2 s more (1.1 s in total) it must.
		Assert.Null(GameObject.Find(Fade));
		Play.Seconds(0.2f);
		Renderer fade = GameObject.Find(Fade).renderer;
		Play.Seconds(0.5f);
		// About half a second into the fade, alpha must lie between 0.2 and 0.6, which shows a
		// gradual fade.
		Assert.InRange(fade.material.color.a, 0.2f, 0.6f);
		Play.Seconds(0.6f);
		// Unity's == treats a destroyed object as null, so this shows the old squirrel was removed
		// and a new one spawned at x = 0.
		Assert.True(first == null);
		Assert.Equal(0, GameObject.Find("Player").transform.position.x, 2);
		Assert.Null(GameObject.Find(Fade));
	}

	// DeathTouch kills through the same fade, but a swimming squirrel passes.
	[Fact]
	public void DeathTouchKillsTheSquirrelButNotWhileSwimming()
	{
		GameObject spikes = null;
		// The assignment inside the builder keeps a reference to the spikes; they start at y = 5,
		// away from the squirrel.
		Level(() => (spikes = Box("Spikes", new Vector3(0, 5, 0), "Untagged", 0, Vector3.one * 0.3f)).AddComponent<DeathTouch>());
		Play.Frames(1);
		move.ChangeForm(CharMoveScript.CharacterForm.Swimming);
		spikes.transform.position = player.transform.position;
		// Two frames on top of a swimming squirrel must not start the fade.
		Play.Frames(2);
		Assert.Null(GameObject.Find(Fade));
		// Moving the spikes away for a frame lets the next placement count as a new trigger enter.
		spikes.transform.position = new Vector3(0, 5, 0);
		Play.Frames(1);
		move.ChangeForm(CharMoveScript.CharacterForm.Normal);
		spikes.transform.position = player.transform.position;
		Play.Frames(1);
		Assert.NotNull(GameObject.Find(Fade));
	}

	// G11: press on the pause icon, then release over play, retry and menu in turn.
	[Fact]
	public void PauseIconPausesAndPlayRetryMenuActOnRelease()
	{
		Game.Load("Level1");
		GUIControllerScript gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		// Returns the rect of the first drawn texture with the given name, taken from the latest
		// frame's GUI draws.
		Func<string, Rect> drawn = name => GUI.drawn.First(d => d.texture != null && d.texture.name == name).rect;
		Action pause = () =>
		{
			Play.Frames(2);
			// Retry and Menu reload scenes, so the GUI controller is looked up again before each
			// pause.
			gui = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
			// The press y is flipped with Screen.height because GUI rects count from the top and
			// screen positions from the bottom.
			Play.Press(new Vector2(gui.pauseRect.center.x, Screen.height - gui.pauseRect.center.y));
			Play.Release();
			Assert.True(gui.paused);
			Assert.Equal(0, Time.timeScale);
		};
		pause();
		// Pause-screen textures must be drawn in exactly this order.
		Assert.Equal(new[] { "PauseScreen", "Play", "MenuIcon", "Retry" }, GUI.drawn.Where(d => d.texture != null).Select(d => d.texture.name));
		Assert.Equal(new[] { "retry", "play", "menu" }, GUI.drawn.Where(d => d.text != null).Select(d => d.text));
		Play.ClickGui(drawn("Play"));
		Assert.False(gui.paused);
		Assert.Equal(1, Time.timeScale);

		GameObject first = GameObject.Find("Player");
		pause();
		Play.ClickGui(drawn("Retry"));
		// Retry resets the checkpoint to 0 and reloads Level1 with a new squirrel.
		Assert.Equal(0, MenuScript.currentLevelCheckPoint);
		Assert.True(first == null);
		Assert.Equal("Level1", Application.loadedLevelName);

		pause();
		Play.ClickGui(drawn("MenuIcon"));
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	// G12: flying (as the tide makes it) after the held pointer into a Terrain trigger.
	[Fact]
	public void FlyingIntoTerrainTumblesBackThenFliesOn()
	{
		// A narrow Terrain-tagged trigger at x = 1.2, in the squirrel's path toward the held
		// pointer at x = 3.
		Level(() => Box("Rock", new Vector3(1.2f, -0.25f, 0), "Terrain", Scenes.TerrainLayer, new Vector3(0.2f, 2, 1)));
		player.GetComponent<PlayerAnimationScript>().ChangeAnim(PlayerAnimationScript.animType.Fly);
		Play.Press(Play.OnScreen(new Vector3(3, -0.25f, 0)));
		float x = player.transform.position.x;
		FramesUntil(() => Anim == PlayerAnimationScript.animType.CollideFly);
		// Before the collision the squirrel must have moved at least 0.3 to the right.
		Assert.True(player.transform.position.x > x + 0.3f);
		x = player.transform.position.x;
		Play.Frames(3);
		// Within 3 frames of CollideFly the squirrel moves left, which is the tumble back.
		Assert.True(player.transform.position.x < x - 0.01f);
		FramesUntil(() => Anim != PlayerAnimationScript.animType.CollideFly);
		Assert.Equal(PlayerAnimationScript.animType.Fly, Anim);
		Play.Release();
	}

	// A tap walks the squirrel into the crate; a second touch while it slides does not restart the push.
	[Fact]
	public void PushableTerrainStopsItsPlatformAndIsPushedOnce()
	{
		GameObject crate = null;
		Vector3 to = new Vector3(3, -0.65f, 0);
		Level(() =>
		{
			// A crate that carries a FloatingPlatform and a PushableTerrain whose destination is x
			// = 3.
			crate = Box("Crate", new Vector3(0.8f, -0.65f, 0), "PushableTerrainLayer", 0, Vector3.one * 0.3f);
			crate.AddComponent<FloatingPlatform>().moveTime = 1;
			crate.AddComponent<PushableTerrain>().destination = to;
		});
		FloatingPlatform platform = crate.GetComponent<FloatingPlatform>();
		Play.Click(Play.OnScreen(new Vector3(2.5f, -0.65f, 0)));
		// The push stops the platform and must start exactly one tween on the crate.
		FramesUntil(() => platform.stop);
		Assert.Equal(1, iTween.Count(crate));
		Play.Seconds(1);
		// Stepping back a frame and then onto the crate again makes a second trigger enter while
		// the crate slides.
		player.transform.position -= new Vector3(1, 0, 0);
		Play.Frames(1);
		player.transform.position = crate.transform.position;
		Play.Seconds(2);
		// The crate still ends exactly at its destination with no tween left, so the second touch
		// did not restart the push.
		Assert.True(to == crate.transform.position);
		Assert.Equal(0, iTween.Count(crate));
	}

	// G13: a tap walks the squirrel into the climb edge of a ledge.
	[Fact]
	public void WalkingIntoAClimbObjectClimbsOntoTheLedge()
	{
		Level(() =>
		{
			// The climb edge sits at x = 1 in front of a solid ledge on the terrain layer.
			Box("Edge", new Vector3(1, -0.65f, 0), "ClimbObject", 0, new Vector3(0.2f, 0.2f, 1)).AddComponent<Renderer>();
			Box("Ledge", new Vector3(2, -0.79f, 0), "Untagged", Scenes.TerrainLayer, new Vector3(2, 0.5f, 1), false);
		});
		Play.Click(Play.OnScreen(new Vector3(2.5f, -0.65f, 0)));
		FramesUntil(() => Anim == PlayerAnimationScript.animType.Climbing);
		Assert.True(CharMoveScript.isClimbing);
		FramesUntil(() => Anim != PlayerAnimationScript.animType.Climbing);
		// Expected end of the climb: x = 0.91 + 0.157 ≈ 1.067, y = -0.61 + 0.424 ≈ -0.186, z =
		// -0.01; Vector3 == allows a tiny tolerance.
		Assert.True(new Vector3(0.91f + 0.55f / 3.5f, -0.61f + 1.485f / 3.5f, -0.01f) == player.transform.position);
		Assert.False(CharMoveScript.isClimbing);
		Play.Seconds(0.5f);
		// Half a second later the squirrel has settled on the ledge at y = -0.19.
		Assert.Equal(-0.19f, player.transform.position.y, 3);
	}

	// G14: with objectTimeScale 0.5 a wander tween lasts at least 1.5 s.
	[Fact]
	public void FloatingPlatformsWanderOrRideUpAndDownUntilStopped()
	{
		FloatingPlatform wander = null, lift = null;
		Level(() =>
		{
			wander = Scenes.Obj("Wander", new Vector3(3, 1, 0)).AddComponent<FloatingPlatform>();
			wander.horizontal = 1;
			wander.vertical = 0.5f;
			wander.moveTime = 1;
			lift = Scenes.Obj("Lift", new Vector3(5, 1, 0)).AddComponent<FloatingPlatform>();
			lift.elevator = true;
			lift.vertical = 1;
			lift.moveTime = 1;
		});
		// objectTimeScale is set before the first frame so that the first tweens are built with
		// it.
		move.objectTimeScale = 0.5f;
		Play.Frames(1);
		iTween first = wander.GetComponent<iTween>();
		List<Vector3> w = new List<Vector3>(), l = new List<Vector3>();
		for (int i = 0; i < 140; i++)
		{
			Play.Frames(1);
			w.Add(wander.transform.position);
			l.Add(lift.transform.position);
			// After 70 frames the wander tween is still the same instance, so it has not finished
			// or been replaced.
			if (i == 69) Assert.Same(first, wander.GetComponent<iTween>());
		}
		// Wander stays within horizontal/2 and vertical/2 of (3, 1): x 2.5..3.5, y 0.75..1.25.
		Assert.All(w, p => { Assert.InRange(p.x, 2.5f, 3.5f); Assert.InRange(p.y, 0.75f, 1.25f); });
		Assert.True(w.Distinct().Count() > 10);
		Assert.All(l, p => Assert.Equal(5, p.x, 4));
		// The lift must reach y = 2 (start 1 plus vertical 1) between frames 30 and 65, then
		// return to y = 1.
		int top = l.FindIndex(p => Math.Abs(p.y - 2) < 1e-4f);
		Assert.InRange(top, 30, 65);
		Assert.Contains(l.Skip(top), p => Math.Abs(p.y - 1) < 1e-4f);

		// After stop is set and 2.6 s pass, the position must no longer change and no tween
		// remains.
		wander.stop = true;
		Play.Seconds(2.6f);
		Vector3 halted = wander.transform.position;
		Play.Seconds(1);
		Assert.Equal(0, iTween.Count(wander.gameObject));
		Assert.True(halted == wander.transform.position);
	}

	// The block's script is added while layers 11 and 14 are ignored: its Start turns them back on.
	[Fact]
	public void Level4BlockIsPinnedForItsTimerAndLayers11And14CollideAgain()
	{
		GameObject block = null;
		Enters sensor = null;
		Level(() =>
		{
			// Collisions between layers 11 and 14 are switched off before the block script exists;
			// the sensor overlaps the block.
			Physics.IgnoreLayerCollision(11, 14, true);
			block = Box("Block", new Vector3(0, 5, 0), "Untagged", 14, Vector3.one, false);
			block.AddComponent<Rigidbody>();
			sensor = Box("Sensor", new Vector3(0, 5, 0), "Untagged", 11, Vector3.one).AddComponent<Enters>();
		});
		Play.Frames(1);
		Assert.Equal(0, sensor.count);
		// Adding Level4BlockControl during play runs its Start, and the next frame must show one
		// trigger enter.
		block.AddComponent<Level4BlockControl>().timer = 0.5f;
		Play.Frames(1);
		Assert.Equal(1, sensor.count);
		block.transform.position = new Vector3(1, 4, 0);
		block.transform.eulerAngles = new Vector3(0, 0, 30);
		block.rigidbody.velocity = new Vector3(0, -3, 0);
		Play.Frames(1);
		// While the 0.5 s timer runs, position, rotation and velocity are reset each frame.
		Assert.True(block.transform.position == new Vector3(0, 5, 0));
		Assert.True(block.transform.eulerAngles == Vector3.zero);
		Assert.True(block.rigidbody.velocity == Vector3.zero);
		Play.Seconds(0.5f);
		block.transform.position = new Vector3(1, 4, 0);
		block.rigidbody.velocity = new Vector3(0, -3, 0);
		Play.Frames(1);
		// Once the timer has passed, the block keeps the position and velocity it is given.
		Assert.True(block.transform.position == new Vector3(1, 4, 0));
		Assert.True(block.rigidbody.velocity == new Vector3(0, -3, 0));
	}

	// G15
	[Fact]
	public void AnimationsLoopTheirCachedFramesAndHideModelHides()
	{
		AnimationScript a = null, b = null;
		GameObject hidden = null;
		Level(() =>
		{
			foreach (string name in new[] { "WaveA", "WaveB" })
			{
				// Both sprites use the same animation path; a is the first and b the second.
				AnimationScript s = Scenes.Sprite(name, Vector3.zero).AddComponent<AnimationScript>();
				s.PathName = "ObjectAnims/Shell";
				if (a == null) a = s; else b = s;
			}
			(hidden = Scenes.Sprite("Hidden", Vector3.zero)).AddComponent<hideModel>();
		});
		List<string> shown = new List<string>();
		for (int i = 0; i < 50; i++)
		{
			Play.Frames(1);
			Texture t = a.renderer.material.mainTexture;
			// Both renderers must hold the same texture instance each frame, which shows the
			// frames are cached and shared.
			Assert.Same(t, b.renderer.material.mainTexture);
			// Only changes of texture name are recorded, so the list shows frame order with no
			// repeats.
			if (t != null && (shown.Count == 0 || shown[shown.Count - 1] != t.name)) shown.Add(t.name);
		}
		Assert.Equal(new[] { "01", "02", "03", "04", "01", "02" }, shown.Take(6));
		Assert.True(TextureLoadController.PreloadComplete);
		Assert.False(hidden.renderer.enabled);
		// hideModel only turns the renderer off; the object stays active.
		Assert.True(hidden.active);
	}

	[Fact]
	public void ParticleFollowsItsParentAndCollectEffectPlaysOnce()
	{
		GameObject mote = null, gfx = null;
		Level(() =>
		{
			mote = Scenes.Obj("Mote", new Vector3(1, 1, 0));
			gfx = Scenes.Sprite("Gfx", new Vector3(1, 1, 0));
			gfx.transform.parent = mote.transform;
			gfx.AddComponent<ParticleGfxScript>().PathName = "ObjectAnims/Particles";
		});
		Play.Frames(1);
		// After one frame the particle sprite has left its parent.
		Assert.Null(gfx.transform.parent);
		mote.transform.position = new Vector3(2, 0.5f, 0);
		Play.Seconds(0.2f);
		// Now unparented, it still follows the parent's new position, 0.2 nearer the camera in z.
		Assert.True(new Vector3(2, 0.5f, -0.2f) == gfx.transform.position);
		// Collects every texture from the three particle sets; the current texture must be one of
		// them.
		Object[] sets = new[] { "squareLine", "circleLine", "3squares" }.SelectMany(s => TextureLoadController.LoadTexturesFromString("ObjectAnims/Particles/" + s)).ToArray();
		Assert.Contains((Object)gfx.renderer.material.mainTexture, sets);
		Object.Destroy(mote);
		Play.Frames(2);
		// Destroying the former parent also removes the sprite within two frames.
		Assert.True(gfx == null);

		GameObject effect = (GameObject)Object.Instantiate(move.CollectShellEffectObj);
		List<string> shown = new List<string>();
		Material m = effect.renderer.material;
		// The loop stops once the effect is destroyed, since a destroyed object converts to false.
		for (int i = 0; i < 40 && effect; i++)
		{
			Play.Frames(1);
			string name = m.mainTexture.name;
			if (shown.Count == 0 || shown[shown.Count - 1] != name) shown.Add(name);
		}
		Assert.Equal(new[] { "01", "02", "03", "04" }, shown);
		Assert.True(effect == null);
	}

	// G16: one editor frame.
	[Fact]
	public void GizmosDrawWhereTheirScriptsSay()
	{
		Color blue = new Color(0, 0, 1), cyan = new Color(0, 1, 1);
		Level(() =>
		{
			Scenes.Obj("Marker", new Vector3(1, 2, 0)).AddComponent<LocationGizmo>().gizmoLineColor = blue;
			GameObject.Find("Waypoint2").GetComponent<WaypointScript>().alternativeNext = Scenes.Obj("Alt", new Vector3(9, 1, 0));
			SeedActivator seed = Scenes.Obj("SeedSpot", new Vector3(5, 1, 0)).AddComponent<SeedActivator>();
			seed.relativeSeedPos = new Vector3(0, 1, 0);
			seed.gizmoLineLength = 0.2f;
			FloatingPlatform platform = Scenes.Sprite("Platform", new Vector3(3, 1, 0)).AddComponent<FloatingPlatform>();
			platform.vertical = 0.5f;
			platform.gizmoColour = cyan;
			PowerObjectScript power = Scenes.Obj("PowerObj", new Vector3(6, 0, 0)).AddComponent<PowerObjectScript>();
			power.HaloAnimation = Host.MakePrefab("Halo");
			power.haloPointReposition = new Vector3(0, 0.5f, 0);
			power.haloDistance = 0.8f;
		});
		// With isEditor set, the next frame draws the gizmos.
		Application.isEditor = true;
		Play.Frames(1);
		// Each check needs an exact match of color, both endpoints and radius.
		Action<Color, Vector3, Vector3, float> drew = (c, a, b, r) => Assert.Contains(Gizmos.drawn, g => g.color == c && g.a == a && g.b == b && g.radius == r);
		// The marker draws a cross of length 1 centred on (1, 2).
		drew(blue, new Vector3(1.5f, 2, 0), new Vector3(0.5f, 2, 0), 0);
		drew(blue, new Vector3(1, 1.5f, 0), new Vector3(1, 2.5f, 0), 0);
		drew(Color.magenta, new Vector3(0.25f, 0, 0), new Vector3(-0.25f, 0, 0), 0);
		drew(Color.magenta, new Vector3(7, -0.25f, 0), new Vector3(7, 0.25f, 0), 0);
		drew(Color.red, Vector3.zero, new Vector3(4, 0, 0), 0);
		drew(Color.green, new Vector3(7, 0, 0), new Vector3(9, 1, 0), 0);
		drew(Color.yellow, new Vector3(5.2f, 2, 0), new Vector3(4.8f, 2, 0), 0);
		drew(Color.yellow, new Vector3(5, 1.8f, 0), new Vector3(5, 2.2f, 0), 0);
		drew(cyan, new Vector3(3, 1.5f, 0), new Vector3(3, 2, 0), 0);
		drew(Color.green, new Vector3(6, 0.5f, 0), Vector3.zero, 0.8f);
		// The sum is 15, so no gizmo beyond the expected ones may be drawn.
		Assert.Equal(2 + 3 * 2 + 2 + 1 + 2 + 1 + 1, Gizmos.drawn.Count);
	}

	// G17: a click on the squirrel (not on the mask), one on the ground, then a swipe while paused (no physics steps).
	[Fact]
	public void ClimbScriptLogsClickedColliderAndNewCharMoveLogsSwipe()
	{
		Level(() =>
		{
			GameObject probe = Scenes.Obj("Probe", Vector3.zero);
			// The climb probe's mask holds only the terrain layer.
			probe.AddComponent<ClimbScript>().thisLayerMask = 1 << Scenes.TerrainLayer;
			probe.AddComponent<NewCharMoveScript>();
		});
		Play.Frames(1);
		string[] log = Log(() =>
		{
			Play.Click(Play.OnScreen(player.transform.position));
			Play.Click(Play.OnScreen(new Vector3(2, -1.2f, 0)));
			Time.timeScale = 0;
			Play.Swipe(new Vector2(100, 200), new Vector2(300, 400));
		}).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
		// Exactly one line is not a swipe line, and it reads "Ground", so the click on the
		// squirrel logs nothing.
		Assert.Equal("Ground", Assert.Single(log, s => !s.StartsWith("swipe")));
		// The swipe logs its start and end positions with one decimal place, and these are the
		// last two lines.
		Assert.Equal("swipebegin (100.0, 200.0)", log[log.Length - 2]);
		Assert.Equal("swipedone (300.0, 400.0)", log[log.Length - 1]);
	}
}
