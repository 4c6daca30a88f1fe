/*
 * Tests for the inventory components, run through the host. Each test calls Play, which resets the
 * host and rebuilds a fixed three-item list in the static db. It then registers and loads a scene
 * whose builder adds an InvDatabase holding that list and runs the test's own setup. After the
 * frames it runs, the test sends OnClick messages or calls methods, then checks equipped items,
 * slot contents or transforms.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// Play assigns this list to the database by reference, so tests can find rolled items in it
	/// with Assert.Same or Contains, or empty the database by clearing it.
	/// </summary>
	static List<InvBaseItem> db;
	static readonly InvBaseItem.Slot Weapon = InvBaseItem.Slot.Weapon;

	// Loads a scene with a database of items 0 Weapon 5-10, 1 Shield 1-3, 2 Body 20-30, plus what
	// build adds, and runs the load frame and the first frame.
	static void Play(Action build)
	{
		Host.Reset();
		db = new List<InvBaseItem> {
			new InvBaseItem { id = 0, name = "Sword", slot = Weapon, minItemLevel = 5, maxItemLevel = 10 },
			new InvBaseItem { id = 1, name = "Buckler", slot = InvBaseItem.Slot.Shield, minItemLevel = 1, maxItemLevel = 3 },
			new InvBaseItem { id = 2, name = "Mail", slot = InvBaseItem.Slot.Body, minItemLevel = 20, maxItemLevel = 30 } };
		// The database object is made before build runs, so it already exists when the test's
		// components are created.
		Host.RegisterScene("Inventory", () => { new GameObject("Database").AddComponent<InvDatabase>().items = db; build(); });
		Application.LoadLevel("Inventory");
		Host.Frame(0.02f);
		Host.Frame(0.02f);
	}

	static InvGameItem[] Held(InvEquipment eq)
	{
		// Asks the equipment for every Slot value and drops the empty ones. A hero with a weapon
		// and body armour equipped gives 2.
		return Enum.GetValues(typeof(InvBaseItem.Slot)).Cast<InvBaseItem.Slot>().Select(eq.GetItem).Where(i => i != null).ToArray();
	}

	static void AssertRolled(InvGameItem gi, InvBaseItem bi)
	{
		Assert.Same(bi, gi.baseItem);
		// InRange is inclusive: quality as an int must lie in 0..11, and a rolled Sword's level
		// must lie in 5..10.
		Assert.InRange((int)gi.quality, 0, 11);
		Assert.InRange(gi.itemLevel, bi.minItemLevel, bi.maxItemLevel);
	}

	// N1
	[Fact]
	public void EquipItemsEquipsListedIdsAndRemovesItself()
	{
		GameObject hero = null;
		Play(() => (hero = new GameObject("Hero")).AddComponent<EquipItems>().itemIDs = new[] { 0, 2 });
		// No InvEquipment is added in the build, so this line expects EquipItems to have added
		// one.
		InvEquipment eq = hero.GetComponent<InvEquipment>();
		AssertRolled(eq.GetItem(Weapon), db[0]);
		AssertRolled(eq.GetItem(InvBaseItem.Slot.Body), db[2]);
		Assert.Equal(2, Held(eq).Length);
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipItemsWarnsOnUnknownIdAndEquipsNothing()
	{
		GameObject hero = null;
		// Console output is captured because the stub's Debug.LogWarning writes "Warning: " plus
		// the message to the console. The finally block restores the console even if Play throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Play(() => { hero = new GameObject("Hero"); hero.AddComponent<InvEquipment>(); hero.AddComponent<EquipItems>().itemIDs = new[] { 99 }; });
		}
		finally { Console.SetOut(console); }
		Assert.Contains("Warning: Can't resolve the item ID of 99", log.ToString());
		Assert.Empty(Held(hero.GetComponent<InvEquipment>()));
	}

	// N2
	[Fact]
	public void EquipRandomItemClickEquipsADatabaseItem()
	{
		InvEquipment eq = null;
		Play(() => { eq = new GameObject("Hero").AddComponent<InvEquipment>(); new GameObject("Button").AddComponent<EquipRandomItem>().equipment = eq; });
		GameObject.Find("Button").SendMessage("OnClick");
		InvGameItem gi = Assert.Single(Held(eq));
		Assert.Contains(gi.baseItem, db);
		AssertRolled(gi, gi.baseItem);
		Assert.Same(gi, eq.GetItem(gi.baseItem.slot));
	}

	[Fact]
	public void EquipRandomItemDoesNothingWithoutEquipmentOrItems()
	{
		InvEquipment eq = null;
		EquipRandomItem button = null;
		Play(() => { eq = new GameObject("Hero").AddComponent<InvEquipment>(); button = new GameObject("Button").AddComponent<EquipRandomItem>(); });
		// The first click has no equipment set. The second has equipment, but db was cleared, and
		// that empties the database's own list.
		button.SendMessage("OnClick");
		Assert.Empty(Held(eq));
		button.equipment = eq;
		db.Clear();
		button.SendMessage("OnClick");
		Assert.Empty(Held(eq));
	}

	// N3
	[Fact]
	public void SlotsShowTheirItemAndSwapOnClick()
	{
		// The base item is null because these items are only compared by reference.
		InvGameItem worn = new InvGameItem(0, null), stored = new InvGameItem(1, null);
		UIEquipmentSlot eSlot = null;
		UIStorageSlot sSlot = null;
		Play(() =>
		{
			InvEquipment eq = new GameObject("Hero").AddComponent<InvEquipment>();
			eq.Replace(Weapon, worn);
			UIItemStorage bag = new GameObject("Bag").AddComponent<UIItemStorage>();
			bag.Replace(2, stored);
			eSlot = new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>();
			eSlot.equipment = eq;
			eSlot.slot = Weapon;
			sSlot = new GameObject("BagSlot").AddComponent<UIStorageSlot>();
			sSlot.storage = bag;
			sSlot.slot = 2;
		});
		Assert.Same(worn, eSlot.shownItem);
		Assert.Same(stored, sSlot.shownItem);

		InvGameItem inHand = new InvGameItem(0, null);
		// draggedItem is static and shared by every slot. The weapon-slot click puts inHand in the
		// slot and hands back worn. The bag click then stores worn in slot 2 and hands back
		// stored.
		UIItemSlot.draggedItem = inHand;
		eSlot.SendMessage("OnClick");
		Assert.Same(inHand, eSlot.equipment.GetItem(Weapon));
		Assert.Same(worn, UIItemSlot.draggedItem);

		sSlot.SendMessage("OnClick");
		Assert.Same(worn, sSlot.storage.GetItem(2));
		Assert.Same(stored, UIItemSlot.draggedItem);
		// A frame runs before shownItem is checked, so the slots are expected to refresh it during
		// a frame, not on the click.
		Host.Frame(0.02f);
		Assert.Same(inHand, eSlot.shownItem);
		Assert.Same(worn, sSlot.shownItem);
	}

	[Fact]
	public void SlotsWithoutEquipmentOrStorageShowNothingAndHandTheItemBack()
	{
		Play(() => { new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>(); new GameObject("BagSlot").AddComponent<UIStorageSlot>(); });
		InvGameItem inHand = new InvGameItem(0, null);
		foreach (string name in new[] { "WeaponSlot", "BagSlot" })
		{
			UIItemSlot.draggedItem = inHand;
			GameObject.Find(name).SendMessage("OnClick");
			Assert.Same(inHand, UIItemSlot.draggedItem);
			Assert.Null(GameObject.Find(name).GetComponent<UIItemSlot>().shownItem);
		}
	}

	// N4
	[Fact]
	public void AttachPutsOneChildAtThePointUnscaled()
	{
		InvAttachmentPoint point = null;
		Play(() =>
		{
			point = new GameObject("Hand").AddComponent<InvAttachmentPoint>();
			point.transform.position = new Vector3(1, 2, 3);
			point.transform.rotation = Quaternion.Euler(0, 90, 30);
			point.transform.localScale = new Vector3(2, 3, 4);
		});
		GameObject child = point.Attach(Host.MakePrefab("Sword"));
		Host.Frame(0.02f);
		Assert.Equal(1, point.transform.childCount);
		Assert.Same(point.transform, child.transform.parent);
		Assert.Equal(Vector3.zero, child.transform.localPosition);
		Assert.Equal(Quaternion.identity, child.transform.localRotation);
		// Even though the point is turned and scaled by (2,3,4), the child's local position,
		// rotation and scale stay at identity.
		Assert.Equal(Vector3.one, child.transform.localScale);
	}

	[Fact]
	public void AttachKeepsTheChildForTheSamePrefabReplacesItForAnotherAndRemovesItForNull()
	{
		InvAttachmentPoint point = null;
		Play(() => point = new GameObject("Hand").AddComponent<InvAttachmentPoint>());
		GameObject sword = Host.MakePrefab("Sword");
		GameObject first = point.Attach(sword);
		// Attaching the same prefab again returns the existing child instead of making another.
		Assert.Same(first, point.Attach(sword));
		GameObject second = point.Attach(Host.MakePrefab("Axe"));
		Host.Frame(0.02f);
		// This compares with == rather than Assert.Null, so UnityEngine.Object equality counts a
		// destroyed object as null even though the reference is still set.
		Assert.True(first == null);
		// Enumerating a Transform yields its children, so there must be exactly one child, the
		// axe.
		Assert.Same(second.transform, point.transform.Cast<Transform>().Single());
		point.Attach(null);
		Host.Frame(0.02f);
		Assert.Equal(0, point.transform.childCount);
	}

	// N5: source camera at (0,0,-10), size 5, 1024x768 (aspect 4/3): x = wx/(40/3)+0.5, y = wy/10+0.5.
	// Top-left (-4,3) -> (0.2,0.8), bottom-right (2,-1) -> (0.65,0.4): rect (0.2,0.4,0.45,0.4), size 2*0.4.
	[Fact]
	public void ViewportFitsItsCameraToTheAnchors()
	{
		Camera cam = null;
		Screen.width = 1024;
		Screen.height = 768;
		Play(() =>
		{
			Camera source = new GameObject("Source").AddComponent<Camera>();
			source.transform.position = new Vector3(0, 0, -10);
			cam = new GameObject("Viewport").AddComponent<Camera>();
			UIViewport vp = cam.gameObject.AddComponent<UIViewport>();
			vp.sourceCamera = source;
			vp.fullSize = 2;
			(vp.topLeft = new GameObject("TopLeft").transform).position = new Vector3(-4, 3, 0);
			(vp.bottomRight = new GameObject("BottomRight").transform).position = new Vector3(2, -1, 0);
		});
		// The rect's y comes from the bottom-right anchor, because viewport y counts up from the
		// bottom.
		Assert.Equal(0.2f, cam.rect.x, 4);
		Assert.Equal(0.4f, cam.rect.y, 4);
		Assert.Equal(0.45f, cam.rect.width, 4);
		Assert.Equal(0.4f, cam.rect.height, 4);
		Assert.Equal(0.8f, cam.orthographicSize, 4);
	}

	// N6
	[Fact]
	public void TiledSpriteIsTiled()
	{
		Play(() => new GameObject("Tiles").AddComponent<UITiledSprite>());
		// The tiled sprite is found as a UISprite, and its type must read Tiled.
		Assert.Equal(UISprite.Type.Tiled, GameObject.Find("Tiles").GetComponent<UISprite>().type);
	}
}
