// Stand-in for Unity's runtime services: Time, Screen, Input, PlayerPrefs (in memory), Debug (to the
// console), Application (scene loading at the end of the frame), Resources (files of the output
// folder's Resources/ as textures) and audio (state only: nothing is heard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float _timeScale = 1;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }

		internal static void Advance(float dt)
		{
			deltaTime = dt * _timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = time = timeSinceLevelLoad = 0;
			_timeScale = 1;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields the host may set. In Unity, Screen.width and height are read-only and
		/// report the real window.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum KeyCode { None, D, R, Mouse0, Mouse1, Mouse2, Joystick1Button0, Joystick1Button1 }

	/// <summary>The host sets mousePosition and holds keys with SetKey; Down and Up follow from frame to frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static Vector3 mousePosition;

		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld) held.Add(key); else held.Remove(key);
		}

		internal static void NextFrame()
		{
			down.Clear();
			up.Clear();
			down.UnionWith(held.Except(heldLastFrame));
			up.UnionWith(heldLastFrame.Except(held));
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(held);
		}

		internal static void Reset()
		{
			held.Clear();
			heldLastFrame.Clear();
			down.Clear();
			up.Clear();
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return heldLastFrame.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void DeleteAll() { values.Clear(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static bool isEditor;
		public static bool isPlaying = true;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static void LoadLevel(string name) { LoadLevel(Host.SceneIndex(name)); }

		public static void LoadLevel(int index)
		{
			Host.pendingLevel = index;
			Host.pendingAdditive = false;
		}

		public static void LoadLevelAdditive(int index)
		{
			Host.pendingLevel = index;
			Host.pendingAdditive = true;
		}
	}

	public static class Resources
	{
		/// <summary>Each file of Resources/path beside the program, as a Texture2D named after the file, in name order.</summary>
		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(dir))
			{
				return new Object[0];
			}
			return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).Select(f =>
			{
				byte[] head = new byte[24];
				using (FileStream s = File.OpenRead(f)) s.Read(head, 0, head.Length);
				// A PNG names its width and height in the IHDR chunk, big-endian at bytes 16 and 20.
				int w = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
				int h = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
				return (Object)new Texture2D(Math.Max(w, 1), Math.Max(h, 1)) { name = Path.GetFileNameWithoutExtension(f) };
			}).ToArray();
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// The clip is ignored and no state changes here. Unity plays the clip once through this
		/// source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			((AudioSource)clone).volume = volume;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
