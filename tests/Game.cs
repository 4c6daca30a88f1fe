using UnityEngine;

/// <summary>A fresh player for each test: the engine reset, the game's statics as at launch, the example's scenes registered.</summary>
public static class Game
{
	public static void Reset()
	{
		Host.Reset();
		Screen.width = 960;
		Screen.height = 640;
		MenuScript.hasPlayedMainScreen = false;
		MenuScript.comesFromIntroScene = false;
		MenuScript.goingToPearlScreen = false;
		MenuScript.soundIsOn = true;
		MenuScript.currentLoadingLevel = 0;
		MenuScript.currentNumberSkiesRemoved = 0;
		MenuScript.currentNumberShellsTaken = 0;
		MenuScript.isLoadingFromLevelComplete = 0;
		MenuScript.currentLevelCheckPoint = -1;
		CharMoveScript.isClimbing = false;
		FlagScript.startCountDown = false;
		LevelFinnished.stonesCollected = LevelFinnished.stonesTotal = LevelFinnished.shellsCollected = LevelFinnished.shellsTotal = 0;
		LastLevelFinished.stonesCollected = LastLevelFinished.stonesTotal = LastLevelFinished.shellsCollected = LastLevelFinished.shellsTotal = 0;
		Scenes.RegisterAll();
	}

	/// <summary>Resets, loads the scene and runs its first frame.</summary>
	public static void Load(string scene)
	{
		Reset();
		Application.LoadLevel(scene);
		Play.Frames(1);
	}
}
