/*
 * Links an inventory slot widget to one equipment slot: it reads the item held there and swaps new
 * items in through InvEquipment.
 */
using UnityEngine;

/// <summary>
/// This script goes on the equipment slot's background widget in the inventory system.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// With no equipment assigned, the slot always shows as empty.
	/// </summary>
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

        protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the offered item is handed straight back, so nothing is swapped.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
