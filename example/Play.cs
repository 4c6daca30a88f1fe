// The player's side of the host: frames of 0.02 s and the pointer as a person moves it.
using UnityEngine;

public static class Play
{
	public const float Step = 0.02f;

	/// <summary>Called with the scene's name whenever a frame ends in a newly loaded scene.</summary>
	public static System.Action<string> SceneLoaded;

	static int lastLevel = -1;

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame(Step);
			if (Application.loadedLevel != lastLevel)
			{
				lastLevel = Application.loadedLevel;
				if (SceneLoaded != null) SceneLoaded(Application.loadedLevelName);
			}
		}
	}

	public static void Seconds(float seconds)
	{
		Frames(Mathf.CeilToInt(seconds / Step));
	}

	/// <summary>Presses at a screen point (y from the bottom) and holds for a frame.</summary>
	public static void Press(Vector2 screen)
	{
		Input.mousePosition = screen;
		Input.SetKey(KeyCode.Mouse0, true);
		Frames(1);
	}

	public static void Release()
	{
		Input.SetKey(KeyCode.Mouse0, false);
		Frames(1);
	}

	public static void Click(Vector2 screen)
	{
		Press(screen);
		Release();
	}

	/// <summary>Clicks the middle of a rect given in GUI coordinates (y from the top).</summary>
	public static void ClickGui(Rect rect)
	{
		Click(new Vector2(rect.center.x, Screen.height - rect.center.y));
	}

	/// <summary>Presses at one point, drags to another over a few frames and lets go there.</summary>
	public static void Swipe(Vector2 from, Vector2 to)
	{
		Press(from);
		for (int i = 1; i <= 3; i++)
		{
			Input.mousePosition = Vector3.Lerp(from, to, i / 3f);
			Frames(1);
		}
		Release();
	}

	/// <summary>Where a world point shows on the screen through the main camera.</summary>
	public static Vector2 OnScreen(Vector3 world)
	{
		return UnityEngine.Camera.main.WorldToScreenPoint(world);
	}
}
