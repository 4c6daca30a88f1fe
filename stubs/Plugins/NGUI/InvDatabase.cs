// Stand-in for NGUI's inventory example InvDatabase: a component holding base items; each one
// registers itself on Awake, and `list` gives those not destroyed.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mList = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get
		{
			mList.RemoveAll(d => d == null);
			return mList.ToArray();
		}
	}

	void Awake()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			if (db.items == null) continue;
			foreach (InvBaseItem item in db.items)
			{
				if (item != null && item.id == id) return item;
			}
		}
		return null;
	}
}
