using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Form = CharMoveScript.CharacterForm;
using Anim = PlayerAnimationScript.animType;

public class PowerTests
{
	static GameObject Player { get { return GameObject.Find("Player"); } }
	static CharMoveScript Move { get { return Player.GetComponent<CharMoveScript>(); } }
	static Anim Animation { get { return Player.GetComponent<PlayerAnimationScript>().CurrentAnim; } }

	/// <summary>Level 1 plus the extras, the camera path held still so screen points stay put; loaded and settled.</summary>
	static void Load(System.Action extras)
	{
		Game.Reset();
		Host.RegisterScene("Powers", () =>
		{
			Scenes.Level(1);
			GameObject.Find("CameraPathController").GetComponent<CameraPathControllerScript>().speed = 0;
			extras();
		});
		Application.LoadLevel("Powers");
		Play.Seconds(1);
	}

	static GameObject Halo()
	{
		GameObject halo = Host.MakePrefab("Halo");
		halo.transform.localScale = Vector3.one * 0.5f;
		halo.AddComponent<Renderer>();
		return halo;
	}

	/// <summary>A pickup up in the air, on the player's click layer, naming its power object.</summary>
	static void Pickup(GameObject power, float x)
	{
		GameObject p = Scenes.Sprite("Pickup" + power.name, new Vector3(x, 1, 0), "PowerPickup");
		p.layer = Scenes.PickupLayer;
		p.AddComponent<BoxCollider>().size = Vector3.one * 0.4f;
		p.AddComponent<PowerPickup>().powerUp = power;
	}

	/// <summary>A stone block (a wall on the ground layer) right of the squirrel, its pickup at x -1.</summary>
	static PowerObjectStoneScript Stone(float haloDistance)
	{
		GameObject s = Scenes.Sprite("PowerObjStone", new Vector3(1, -0.6f, 0), "PowerObject");
		s.layer = Scenes.TerrainLayer;
		s.AddComponent<BoxCollider>().size = Vector3.one * 0.4f;
		PowerObjectStoneScript script = s.AddComponent<PowerObjectStoneScript>();
		script.PathName = "ObjectAnims/Stone";
		script.HaloAnimation = Halo();
		script.haloDistance = haloDistance;
		Pickup(s, -1);
		return script;
	}

	/// <summary>A plant at x on the default layer; its pieces are 0.3 high when grown (a 10-unit plane scaled 0.03, turned flat
	/// like the sprites) on the ground layer, made at z -100, out of view, until their first frame pushes them 100 forward.</summary>
	static void Plant(float x, int pieces)
	{
		GameObject piece = Host.MakePrefab("PlantPieceObj");
		piece.transform.position = new Vector3(0, 0, -100);
		piece.transform.eulerAngles = new Vector3(270, 0, 0);
		piece.transform.localScale = Vector3.one * 0.03f;
		piece.layer = Scenes.TerrainLayer;
		piece.tag = "PowerObject";
		piece.AddComponent<BoxCollider>().size = Vector3.one * 10;
		piece.AddComponent<PlantPieceScript>();
		piece.AddComponent<PlantPiecePowerScript>().HaloAnimation = Halo();
		GameObject p = Scenes.Obj("PowerObjPlant", new Vector3(x, -0.75f, 0), "PowerObject");
		p.AddComponent<Renderer>();
		p.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.4f, 1);
		PowerObjectPlantScript plant = p.AddComponent<PowerObjectPlantScript>();
		plant.PathName = "ObjectAnims/Plant";
		plant.numberOfPlantPieces = pieces;
		plant.PlantPiece = piece;
		plant.HaloAnimation = Halo();
		Pickup(p, 1);
	}

	/// <summary>A bush with a back and a front leaf (rest angle 10) that the squirrel can brush.</summary>
	static void Bush(float x)
	{
		GameObject bush = Scenes.Obj("Bush", new Vector3(x, -0.6f, 0), "plant");
		Scenes.Trigger<BoxCollider>(bush).size = new Vector3(0.2f, 1, 1);
		foreach (string name in new[] { "backleaf", "frontleaf" })
		{
			GameObject leaf = Scenes.Obj(name, bush.transform.position);
			leaf.AddComponent<Renderer>();
			leaf.transform.parent = bush.transform;
			leaf.transform.localEulerAngles = new Vector3(0, 10, 0);
		}
		PlantControl control = bush.AddComponent<PlantControl>();
		control.pushTime = control.goBackTime = 30;
	}

	static void Click(string pickup)
	{
		Play.Click(Play.OnScreen(GameObject.Find(pickup).transform.position));
	}

	/// <summary>Taps the ground at x, plays the frames and gives the distance run.</summary>
	static float Run(float x, int frames)
	{
		float from = Player.transform.position.x;
		Play.Click(Play.OnScreen(new Vector3(x, -0.65f, 0)));
		Play.Frames(frames);
		return Mathf.Abs(Player.transform.position.x - from);
	}

	static GameObject Particle(GameObject target, Vector3 at, Form form)
	{
		GameObject p = (GameObject)Object.Instantiate(Move.ParticleObj, at, Quaternion.identity);
		p.GetComponent<PowerParticleScript>().target = target;
		p.GetComponent<PowerParticleScript>().form = form;
		return p;
	}

	static GameObject[] Pieces()
	{
		return GameObject.FindGameObjectsWithTag("PowerObject").Where(g => g.name == "PlantPieceObj(Clone)").ToArray();
	}

	// P1: the stone opens and animates, the squirrel turns to stone, runs slower, gets warning rings and turns back.
	[Fact]
	public void StonePickupInsideTheHaloTurnsSquirrelToStoneForAWhile()
	{
		Load(() => Stone(1.5f));
		GameObject stone = GameObject.Find("PowerObjStone");
		Renderer look = stone.GetComponent<Renderer>();
		float normal = Run(-2, 20);
		Click("PickupPowerObjStone");
		Assert.False(GameObject.Find("PickupPowerObjStone").GetComponent<Renderer>().enabled);
		Assert.Equal(0, stone.layer);
		Assert.True(stone.GetComponent<Collider>().isTrigger);
		Assert.Equal(Anim.MorphStone, Animation);
		Play.Seconds(0.6f);
		Assert.Equal(Form.Stone, Move.charForm);
		Assert.Equal("04", look.material.mainTexture.name);
		Assert.True(Run(-2, 20) < normal);
		Play.Seconds(4);
		Assert.Equal(Form.Stone, Move.charForm);
		Assert.NotNull(Player.transform.FindChild("powerUpRings(Clone)"));
		string frames = "04";
		for (int f = 0; f < 100; f++)
		{
			Play.Frames(1);
			string name = look.material.mainTexture.name;
			frames += frames.EndsWith(name) ? "" : name;
		}
		Assert.Equal(Form.Normal, Move.charForm);
		Assert.Equal(8, stone.layer);
		Assert.Equal("04030201", frames);
	}

	// P1/P8 rule: outside the halo the click changes nothing and the halo stays lit.
	[Fact]
	public void StonePickupOutsideTheHaloDoesNothing()
	{
		Load(() => Stone(0.5f));
		Click("PickupPowerObjStone");
		Play.Seconds(2);
		Assert.True(GameObject.Find("PickupPowerObjStone").GetComponent<Renderer>().enabled);
		Assert.Equal(8, GameObject.Find("PowerObjStone").layer);
		Assert.False(GameObject.Find("PowerObjStone").GetComponent<Collider>().isTrigger);
		Assert.Equal(Form.Normal, Move.charForm);
		Assert.Equal(1, GameObject.Find("Halo(Clone)").GetComponent<Renderer>().material.color.a);
	}

	// P2: pieces grow one above another, each after the last stands, the squirrel riding up; warnings before the last four;
	// Deactivate takes them down from the top, the squirrel riding down.
	[Fact]
	public void PlantPickupGrowsAPlantTheSquirrelRidesUpAndDown()
	{
		Load(() => Plant(0, 6));
		Click("PickupPowerObjPlant");
		Assert.Equal(Form.Plant, Move.charForm);
		Assert.Equal(Anim.PlantMorph, Animation);
		Assert.NotNull(GameObject.Find("PowerIconObj(Clone)"));
		GameObject[] pieces = Pieces();
		HashSet<GameObject> rings = new HashSet<GameObject>();
		for (int f = 0; f < 400 && Move.charForm == Form.Plant; f++)
		{
			Play.Frames(1);
			foreach (Transform t in Player.transform)
			{
				rings.Add(t.gameObject);
			}
			GameObject[] now = Pieces();
			if (now.Length > pieces.Length)
			{
				Assert.All(pieces, p => Assert.True(p.GetComponent<PlantPieceScript>().FullyGrown));
				Assert.Equal(System.Math.Max(0, pieces.Length - 1), rings.Count);
				Assert.Equal(now.Length < 6 ? Anim.PlantIdle : Anim.PlantMorphReverse, Animation);
			}
			pieces = now;
		}
		Assert.Equal(6, pieces.Length);
		Play.Seconds(1);
		for (int k = 1; k < 6; k++)
		{
			Assert.Equal(0.3f, pieces[k].transform.position.y - pieces[k - 1].transform.position.y, 3);
		}
		Assert.Equal(pieces[5].GetComponent<Collider>().bounds.max.y + 0.35f, Player.transform.position.y, 2);
		GameObject.Find("PowerObjPlant").GetComponent<PowerObjectPlantScript>().Deactivate();
		Play.Seconds(1);
		Assert.True(pieces[5].transform.localScale.z < 0.02f);
		for (int f = 0; f < 700 && pieces[0]; f++)
		{
			Play.Frames(1);
			for (int k = 1; k < 6; k++)
			{
				Assert.True(!pieces[k] || pieces[k - 1].transform.localScale.z == 0.03f);
			}
		}
		Assert.Empty(Pieces());
		Assert.Equal(-0.65f, Player.transform.position.y, 2);
	}

	// P2 rules: no plant for a squirrel outside its collider or not in normal form; a piece hands Activate and Deactivate to its plant,
	// whose grow frames (here fewer than its idle frames) then play.
	[Fact]
	public void PlantNeedsSquirrelInsideInNormalFormAndPiecesActForIt()
	{
		Load(() =>
		{
			Plant(0.8f, 6);
			GameObject.Find("PowerObjPlant").GetComponent<PowerObjectPlantScript>().PathName = "TestAnims/ShortGrowPlant";
		});
		PowerObjectPlantScript plant = GameObject.Find("PowerObjPlant").GetComponent<PowerObjectPlantScript>();
		Click("PickupPowerObjPlant");
		Assert.False(plant.activated);
		Run(0.8f, 100);
		Move.charForm = Form.Stone;
		Click("PickupPowerObjPlant");
		Assert.False(plant.activated);
		Assert.Empty(Pieces());
		Move.charForm = Form.Normal;
		Click("PickupPowerObjPlant");
		Assert.True(plant.activated);
		PlantPiecePowerScript piece = Pieces()[0].GetComponent<PlantPiecePowerScript>();
		Assert.Same(plant.gameObject, piece.parentPlant);
		piece.Deactivate();
		Play.Frames(1);
		Assert.False(plant.activated);
		Assert.False(piece.GetComponent<PlantPieceScript>().GrowingUp);
		piece.Activate();
		Assert.True(plant.activated);
		Assert.True(piece.GetComponent<PlantPieceScript>().GrowingUp);
		Play.Seconds(0.5f);
	}

	// P3: water: the squirrel swims (sphere collider) after the held pointer under the surface, and walks again when the rings run out.
	[Fact]
	public void WaterPickupMakesSquirrelSwimUntilTheRingsRunOut()
	{
		Load(() =>
		{
			TideScript tide = GameObject.Find("TideObj").GetComponent<TideScript>();
			tide.fixedHeightTide = true;
			tide.fixedHeight = 1;
			GameObject water = Scenes.Obj("PowerObjWater", new Vector3(0, -0.6f, 0));
			water.AddComponent<PowerObjectWaterScript>().HaloAnimation = Halo();
			Pickup(water, 0.5f);
		});
		Click("PickupPowerObjWater");
		Assert.Equal(Form.Swimming, Move.charForm);
		Assert.IsType<SphereCollider>(Player.GetComponent<Collider>());
		Play.Seconds(0.7f);
		Assert.Equal(Anim.Swimming, Animation);
		Vector3 goal = new Vector3(1.5f, 0.3f, -0.01f);
		float far = Vector3.Distance(Player.transform.position, goal);
		Play.Press(Play.OnScreen(goal));
		Play.Seconds(1);
		Play.Release();
		Assert.True(Vector3.Distance(Player.transform.position, goal) < far - 0.5f);
		Scenes.Trigger<BoxCollider>(Scenes.Obj("ReverseWaterPowerUp", GameObject.Find("CameraPathController").transform.position));
		Play.Frames(1);
		Assert.Equal(5, Move.rings);
		Play.Seconds(3);
		Assert.Equal(Form.Swimming, Move.charForm);
		Play.Seconds(0.5f);
		Assert.Equal(0, Move.rings);
		Assert.Equal(Form.Normal, Move.charForm);
		Assert.IsType<CapsuleCollider>(Player.GetComponent<Collider>());
	}

	// P4: the plant's power icon lasts 5 s, then removes itself and closes PowerObjStone.
	[Fact]
	public void PowerIconLastsFiveSecondsThenClosesTheStone()
	{
		Load(() =>
		{
			Plant(0, 6);
			Stone(1);
		});
		PowerObjectStoneScript stone = GameObject.Find("PowerObjStone").GetComponent<PowerObjectStoneScript>();
		stone.Activate();
		Click("PickupPowerObjPlant");
		GameObject icon = GameObject.Find("PowerIconObj(Clone)");
		Play.Seconds(4.9f);
		Assert.True(icon);
		Assert.True(stone.activated);
		Play.Seconds(0.2f);
		Assert.False(icon);
		Assert.False(stone.activated);
		Assert.Equal(8, stone.gameObject.layer);
	}

	// P5: a stone particle homes in on the squirrel, turns it to stone and is gone.
	[Fact]
	public void ParticleFliesToTheSquirrelAndGivesItsForm()
	{
		Load(() => { });
		GameObject particle = Particle(Player, new Vector3(2, 1, 0), Form.Stone);
		float far = Vector3.Distance(particle.transform.position, Player.transform.position);
		Play.Seconds(0.5f);
		Assert.True(Vector3.Distance(particle.transform.position, Player.transform.position) < far);
		for (int f = 0; f < 300 && particle; f++)
		{
			Play.Frames(1);
		}
		Assert.False(particle);
		Assert.Equal(Anim.MorphStone, Animation);
		Assert.Equal(Form.Stone, Move.charForm);
	}

	// P5 rules: a particle closes an open power object, dies with its target, and unmorphs a flying squirrel first.
	[Fact]
	public void ParticleClosesPowerObjectDiesWithTargetAndUnmorphsAFlyer()
	{
		Load(() => Stone(1));
		GameObject mark = Scenes.Obj("Mark", new Vector3(2, 1, 0));
		GameObject lost = Particle(mark, new Vector3(-2, 1, 0), Form.Stone);
		Play.Frames(1);
		GameObject gfx = GameObject.Find("ParticleGfx");
		Object.Destroy(mark);
		Play.Frames(3);
		Assert.False(lost);
		Assert.False(gfx);
		PowerObjectStoneScript stone = GameObject.Find("PowerObjStone").GetComponent<PowerObjectStoneScript>();
		stone.Activate();
		GameObject toStone = Particle(stone.gameObject, new Vector3(1, 0, 0), Form.Stone);
		Player.GetComponent<PlayerAnimationScript>().ChangeAnim(Anim.Fly);
		GameObject toPlayer = Particle(Player, Player.transform.position + new Vector3(-0.6f, 0.3f, 0), Form.Plant);
		for (int f = 0; f < 200 && toPlayer; f++)
		{
			Play.Frames(1);
		}
		Assert.Equal(Anim.ReverseMorph, Animation);
		Assert.Equal(Form.Plant, Move.charForm);
		for (int f = 0; f < 200 && toStone; f++)
		{
			Play.Frames(1);
		}
		Assert.False(stone.activated);
		Assert.Equal(8, stone.gameObject.layer);
	}

	// P6: a warning ring fades in from 0.4 to 1, out to 0.1, grows every frame and is removed.
	[Fact]
	public void WarningRingFadesInAndOutGrowingThenGoes()
	{
		Load(() => Plant(0, 3));
		Play.Press(Play.OnScreen(GameObject.Find("PickupPowerObjPlant").transform.position));
		Transform ring = Player.transform.FindChild("powerUpRings(Clone)");
		Play.Release();
		Material look = ring.GetComponent<Renderer>().material;
		List<float> alpha = new List<float> { look.color.a };
		while (ring && alpha.Count < 100)
		{
			float size = ring.localScale.x;
			Play.Frames(1);
			alpha.Add(look.color.a);
			Assert.True(!ring || ring.localScale.x > size);
		}
		Assert.False(ring);
		Assert.Equal(0.4f, alpha[0], 3);
		Assert.Equal(1f, alpha.Max(), 3);
		Assert.Equal(0.1f, alpha[alpha.Count - 1], 3);
		Assert.InRange(alpha.Count, 60, 64);
	}

	// P7: brushed from the left, the back leaf swings down and the front leaf up, both come back; the stone taken heals the bush.
	[Fact]
	public void BushLeavesSwingAwayAndBackAndTheStoneHealsIt()
	{
		Load(() =>
		{
			Bush(1);
			GameObject.Find("Stone0").transform.position = new Vector3(2, -0.6f, 0);
		});
		float[] swing = Swing(2.3f);
		Assert.InRange(swing[0], -22.5f, -7.5f);
		Assert.InRange(swing[1], 7.5f, 22.5f);
		Assert.False(GameObject.Find("Bush").GetComponent<PlantControl>().goingHealthy);
		float blend = GameObject.Find("backleaf").GetComponent<Renderer>().material.GetFloat("_Blend");
		Assert.InRange(blend, 1.01f, 1.25f);
		Play.Seconds(1);
		Assert.Equal(blend, GameObject.Find("frontleaf").GetComponent<Renderer>().material.GetFloat("_Blend"));
	}

	// P7 rule: brushed from the right, the leaves swing the other way.
	[Fact]
	public void BushBrushedFromTheRightSwingsTheOtherWay()
	{
		Load(() => Bush(-1));
		float[] swing = Swing(-2);
		Assert.InRange(swing[0], 7.5f, 22.5f);
		Assert.InRange(swing[1], -22.5f, -7.5f);
	}

	/// <summary>Runs the squirrel to x for 4 s; gives the back and front leaves' widest swings from rest, checking both end at rest.</summary>
	static float[] Swing(float x)
	{
		Transform[] leaves = { GameObject.Find("backleaf").transform, GameObject.Find("frontleaf").transform };
		float[] widest = new float[2];
		Run(x, 0);
		for (int f = 0; f < 200; f++)
		{
			Play.Frames(1);
			for (int i = 0; i < 2; i++)
			{
				float d = Mathf.DeltaAngle(10, leaves[i].localEulerAngles.y);
				widest[i] = Mathf.Abs(d) > Mathf.Abs(widest[i]) ? d : widest[i];
			}
		}
		Assert.All(leaves, l => Assert.Equal(0, Mathf.DeltaAngle(10, l.localEulerAngles.y), 2));
		return widest;
	}

	// P8: the halo stands at the power object's point, turned flat and scaled; clicked inside, it fades out.
	[Fact]
	public void HaloIsPlacedTurnedScaledAndFadesWhenClickedInside()
	{
		Load(() =>
		{
			PowerObjectStoneScript s = Stone(1.5f);
			s.yReposition = 0.5f;
			s.haloPointReposition = new Vector3(-0.4f, 0, 0);
			s.haloScale = 3;
		});
		Transform halo = GameObject.Find("Halo(Clone)").transform;
		Assert.Equal(0, Vector3.Distance(new Vector3(0.6f, -0.1f, 0), halo.position), 4);
		Assert.Equal(halo.position, GameObject.Find("PowerObjStone").GetComponent<PowerObjectStoneScript>().AreaOfHaloAndEffect);
		Assert.Equal(0, Quaternion.Angle(Quaternion.Euler(270, 0, 0), halo.rotation), 2);
		Assert.Equal(1.5f, halo.localScale.x, 4);
		Click("PickupPowerObjStone");
		Play.Seconds(1.6f);
		Assert.Equal(0, halo.GetComponent<Renderer>().material.color.a);
	}
}
