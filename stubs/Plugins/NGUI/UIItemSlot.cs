// Stand-in for NGUI's inventory example UIItemSlot: a slot widget showing an observed item; a click
// swaps the item held by the pointer (draggedItem) with the slot's through Replace.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>The item held by the pointer (set by the host or a test).</summary>
	public static InvGameItem draggedItem;

	/// <summary>What the slot shows, refreshed each Update and after a click.</summary>
	public InvGameItem shownItem { get; private set; }

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	protected void OnClick()
	{
		draggedItem = Replace(draggedItem);
		shownItem = observedItem;
	}

	protected void Update()
	{
		shownItem = observedItem;
	}
}
