/*
 * On click, picks a random base item from the first database list and equips it with a random
 * quality and level. It does nothing if no equipment is assigned or the list is empty.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a button will let you add a random item to the list of items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Item database is assumed to be complete sequentially, as is the case with the example database
		var baseItems = InvDatabase.list[0].items;
		if (baseItems.Count == 0) return;

		// Item ID can be assumed to be the same as the index since they are sequential
		const int maxRarity = 12;
		// Gives an index from 0 to Count-1; for example, with 5 items it yields 0 to 4, so
		// baseItems[itemID] is always in range.
		int itemID = Random.Range(0, baseItems.Count);
		var item = baseItems[itemID];
		var gameItem = new InvGameItem(itemID, item);
		// Quality ranges from 0 to 11 because the integer Random.Range excludes maxRarity.
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxRarity);
		gameItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		equipment.Equip(gameItem);
	}
}
