// Stand-in for NGUI's inventory example InvEquipment: a component holding one item per slot.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return mItems[(int)slot];
	}

	/// <summary>Puts item (or null to clear) in the slot and returns what was there.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		return prev;
	}

	/// <summary>Puts item in its base item's slot and returns what was there; an item without a
	/// base item is not equipped and is handed back.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}
}
