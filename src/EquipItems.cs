/*
 * On start, looks up each listed ID in InvDatabase and gives each found item a random quality and
 * level. It equips them on this object's InvEquipment, adding that component if it is missing, and
 * then removes itself.
 */
using UnityEngine;

/// <summary>
/// Simple script that will equip the items found in the inventory by ID.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			const int maxRarity = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(id, bi);
					// The integer Random.Range excludes its upper bound, so quality is 0 to 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, maxRarity);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this script, not the game object, and runs even when itemIDs is empty.
		Destroy(this);
	}
}
