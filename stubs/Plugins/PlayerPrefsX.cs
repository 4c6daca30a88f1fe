// Stand-in for the PlayerPrefsX plug-in: bools, bool arrays and Vector3 arrays kept in PlayerPrefs
// (bools as int 0/1, bool arrays as a string of '0'/'1', Vector3 arrays as "x,y,z;x,y,z" invariant).
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool[] GetBoolArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		bool[] a = new bool[s.Length];
		for (int i = 0; i < s.Length; i++) a[i] = s[i] == '1';
		return a;
	}

	/// <summary>
	/// The real PlayerPrefsX packs arrays into Base64 bytes; this stub stores plain text, so
	/// neither can read the other's saved values.
	/// </summary>
	public static void SetBoolArray(string key, bool[] values)
	{
		char[] c = new char[values.Length];
		for (int i = 0; i < values.Length; i++) c[i] = values[i] ? '1' : '0';
		PlayerPrefs.SetString(key, new string(c));
	}

	public static Vector3[] GetVector3Array(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		if (s.Length == 0) return new Vector3[0];
		string[] items = s.Split(';');
		Vector3[] a = new Vector3[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			string[] p = items[i].Split(',');
			a[i] = new Vector3(F(p[0]), F(p[1]), F(p[2]));
		}
		return a;
	}

	public static void SetVector3Array(string key, Vector3[] values)
	{
		string[] items = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			items[i] = S(values[i].x) + "," + S(values[i].y) + "," + S(values[i].z);
		}
		PlayerPrefs.SetString(key, string.Join(";", items));
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string S(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
}
