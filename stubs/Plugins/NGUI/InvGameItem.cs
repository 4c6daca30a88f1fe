// Stand-in for NGUI's inventory example InvGameItem: one item made from a base item, with a quality
// and an item level.
public class InvGameItem
{
	public enum Quality { Broken, Poor, Plain, Common, Fine, Good, Choice, Rare, Superb, Epic, Mythic, Legendary }

	int mId;
	InvBaseItem mBaseItem;

	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mId = id;
		mBaseItem = bi;
	}

	public int id { get { return mId; } }

	/// <summary>The base item given, or else the one found by id in the databases.</summary>
	public InvBaseItem baseItem
	{
		get
		{
			if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(mId);
			return mBaseItem;
		}
	}
}
