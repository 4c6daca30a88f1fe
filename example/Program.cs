// Plays the game as a person would: the title, the intro, level select, level 1 from its first tap
// to its flag, and the finish screen's results.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Screen.width = 960;
		Screen.height = 640;
		Scenes.RegisterAll();
		Play.SceneLoaded = name => Console.WriteLine("== scene " + name + " (build index " + Application.loadedLevel + ")");
		Application.LoadLevel("MenuScene");
		Play.Frames(1);

		// The title fades in; after its 3 s input delay a click fades to white and loads the intro.
		Play.Seconds(3.1f);
		Play.Click(new Vector2(480, 320));
		Until("IntroScene", 5);

		// The intro: after its fade-in, each click moves the camera to the next point; after the last, back to the menu.
		Play.Seconds(3.1f);
		for (int i = 0; i < 4 && Application.loadedLevelName == "IntroScene"; i++)
		{
			Play.Click(new Vector2(480, 400));
			Play.Seconds(2.1f);
		}
		Until("MenuScene", 5);

		// Level select: after 3 s, a click on level 1's icon shows its loading screen and loads it 4 s later.
		Play.Seconds(3.1f);
		Play.Click(new Vector2(198, 640 - 352));
		Until("Level1", 6);

		// Level 1: taps ahead of the squirrel until it has passed the flag and run out of view.
		for (int i = 0; i < 40 && Application.loadedLevelName == "Level1"; i++)
		{
			Play.Click(new Vector2(816, 200));
			Play.Seconds(1.5f);
		}
		Until("LevelFinishedScreen", 5);

		Play.Frames(2);
		string[] labels = GUI.drawn.Where(d => d.text != null && d.text.Contains("/")).Select(d => d.text).ToArray();
		Console.WriteLine("Results: stones " + labels[0] + ", shells " + labels[1]);
		return 0;
	}

	static void Until(string scene, float seconds)
	{
		for (float t = 0; t < seconds && Application.loadedLevelName != scene; t += Play.Step)
		{
			Play.Frames(1);
		}
		if (Application.loadedLevelName != scene)
		{
			throw new Exception("Expected " + scene + " but the game is in " + Application.loadedLevelName);
		}
	}
}
