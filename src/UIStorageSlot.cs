/*
 * Links a slot widget to one index of a UIItemStorage: it reads the item there and swaps items
 * through the storage.
 */
using UnityEngine;

/// <summary>
/// This script goes on the storage slot's background widget in the inventory system.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// With no storage assigned, the slot always shows as empty.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	// Item is requesting to be swapped with what's in this storage already
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
