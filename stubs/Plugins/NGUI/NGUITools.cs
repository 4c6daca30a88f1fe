// Stand-in for NGUI's NGUITools helpers: only RandomRange.
public static class NGUITools
{
	/// <summary>A random int from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}
}
