using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrontEndTests
{
	static readonly Vector2 Middle = new Vector2(480, 320);

	/// <summary>A fresh player; before sets prefs and statics; the scene loads, starts and runs for seconds.</summary>
	static void Open(string scene, Action before, float seconds)
	{
		Game.Reset();
		if (before != null)
		{
			before();
		}
		Application.LoadLevel(scene);
		Play.Frames(2);
		Play.Seconds(seconds);
	}

	/// <summary>The menu of a player past the title, after its 3 s input delay.</summary>
	static void OpenMenu(Action before)
	{
		Open("MenuScene", () =>
		{
			MenuScript.hasPlayedMainScreen = true;
			if (before != null)
			{
				before();
			}
		}, 3.1f);
	}

	/// <summary>LevelFinishedScreen after level 2 with these results.</summary>
	static void Finish(int stones, int stonesTotal, int shells, int shellsTotal)
	{
		Open("LevelFinishedScreen", () =>
		{
			LevelFinnished.stonesCollected = stones;
			LevelFinnished.stonesTotal = stonesTotal;
			LevelFinnished.shellsCollected = shells;
			LevelFinnished.shellsTotal = shellsTotal;
			MenuScript.currentLoadingLevel = 3;
			MenuScript.hasPlayedMainScreen = true;
		}, 0);
	}

	static GUIDrawn[] Drawn(string texture)
	{
		return GUI.drawn.Where(d => d.texture != null && d.texture.name == texture).ToArray();
	}

	static bool Shows(string texture)
	{
		return Drawn(texture).Length > 0;
	}

	static void Click(string texture)
	{
		Play.ClickGui(Drawn(texture)[0].rect);
	}

	static string[] Labels()
	{
		return GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToArray();
	}

	static GUIDrawn[] Icons()
	{
		return GUI.drawn.Where(d => d.texture != null && d.texture.name.StartsWith("LevelIcon")).ToArray();
	}

	// E1: the spawner makes the persistent object once, and it survives scene loads.
	[Fact]
	public void PersistantObjectSpawnerMakesOneObjectThatSurvivesLoads()
	{
		Open("MenuScene", null, 0);
		Assert.Null(GameObject.Find("PersistantObjectSpawner"));
		Application.LoadLevel("EndScene");
		Play.Frames(2);
		Assert.NotNull(GameObject.Find("PersistantGameObject(Clone)"));
		Application.LoadLevel("MenuScene");
		Play.Frames(2);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "PersistantGameObject(Clone)");
	}

	// E2: the title fades in over 5 s, clicks in the first 3 s are ignored, a click after fades to the intro;
	// on the next showing level select opens without the title.
	[Fact]
	public void TitleFadesInAndAClickAfterItsDelayLeadsToTheIntro()
	{
		Open("MenuScene", null, 2.5f);
		Material fade = GameObject.Find("iTween Camera Fade").renderer.material;
		Assert.Equal("TitleImage", fade.mainTexture.name);
		Assert.InRange(fade.color.a, 0.45f, 0.55f);
		Play.Click(Middle);
		Play.Seconds(2.6f);
		Assert.Equal(1f, fade.color.a);
		Assert.False(MenuScript.hasPlayedMainScreen);

		Play.Click(Middle);
		Assert.True(MenuScript.hasPlayedMainScreen);
		Play.Seconds(1.9f);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Play.Seconds(0.2f);
		Assert.Equal("IntroScene", Application.loadedLevelName);

		Application.LoadLevel("MenuScene");
		Play.Seconds(3.1f);
		Assert.Null(GameObject.Find("iTween Camera Fade"));
		Assert.True(Shows("LevelIcon"));
	}

	// E3: icons and scores from PlayerPrefs, locked ones grey and dead, arrows page up to the last level, the sixth level loads after 4 s.
	[Fact]
	public void LevelSelectShowsProgressPagesAndLoadsAnUnlockedLevel()
	{
		OpenMenu(() =>
		{
			PlayerPrefs.SetInt("Level1", 1);
			PlayerPrefs.SetInt("Level2", 1);
			PlayerPrefs.SetInt("Level6", 1);
			PlayerPrefs.SetInt("Level1Highscore", 2);
			PlayerPrefs.SetInt("Level1ShellCount", 3);
		});
		Assert.Equal(new[] { "2 / 3", "1.", "2.", "3.", "4." }, Labels());
		Assert.Equal(Color.white, Icons()[1].color);
		Assert.Equal(Color.grey, Icons()[2].color);
		Play.ClickGui(Icons()[2].rect);
		Assert.True(Shows("LevelIcon"));
		Assert.Equal(0, MenuScript.currentLoadingLevel);

		Click("Next");
		Assert.Equal(new[] { "2.", "3.", "4.", "5." }, Labels());
		Click("Next");
		Assert.Equal(new[] { "3.", "4.", "5.", "6." }, Labels());
		Click("Back");
		Assert.Equal(new[] { "2.", "3.", "4.", "5." }, Labels());
		Click("Next");
		Play.ClickGui(Icons()[3].rect);
		Assert.True(Shows("Loading0"));
		Play.Seconds(3.9f);
		Assert.Equal(0, Application.loadedLevel);
		Play.Seconds(0.2f);
		Assert.Equal("Level6", Application.loadedLevelName);
		Assert.Equal(7, Application.loadedLevel);
	}

	// E4: sound off and on (the icon stays in place), Reset Game, Credits and back, Back to level select.
	[Fact]
	public void OptionsToggleSoundResetProgressShowCreditsAndGoBack()
	{
		OpenMenu(() => PlayerPrefs.SetInt("Level2", 1));
		Click("OptionButton");
		Rect icon = Drawn("SoundIcon")[0].rect;
		Click("SoundIcon");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("Sound Off", Labels());
		Assert.Equal(icon, Drawn("SoundIcon")[0].rect);
		Click("SoundIcon");
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.Contains("Sound On", Labels());

		Click("ResetIcon");
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
		Click("CreditsIcon");
		Assert.True(Shows("Credits"));
		Play.Click(Middle);
		Click("Back");
		Assert.Equal(Color.grey, Icons()[1].color);
	}

	// E5: the introduction until learnedOfPearls, then the pearls earned (the last level, all shells taken, has none);
	// a pearl opens its picture.
	[Fact]
	public void PearlGalleryIntroducesPearlsThenShowsThoseEarned()
	{
		OpenMenu(null);
		Click("PearlButton");
		Assert.True(Shows("PearlIntroduction"));
		Play.Click(Middle);
		Assert.True(Shows("LevelIcon"));

		PlayerPrefs.SetInt("learnedOfPearls", 1);
		PlayerPrefs.SetInt("Level1Highscore", 1);
		PlayerPrefs.SetInt("Level1ShellCount", 2);
		PlayerPrefs.SetInt("Level2Highscore", 2);
		PlayerPrefs.SetInt("Level2ShellCount", 2);
		PlayerPrefs.SetInt("Level6Highscore", 2);
		PlayerPrefs.SetInt("Level6ShellCount", 2);
		Application.LoadLevel("MenuScene");
		Play.Seconds(3.1f);
		Click("PearlButton");
		Assert.False(Shows("Pearl0"));
		Click("Pearl1");
		Assert.True(Shows("PearlPicture1"));
		Play.Click(Middle);
		Click("Back");
		Assert.True(Shows("LevelIcon"));
	}

	// E6: key R shows loading; isLoadingFromLevelComplete opens the menu loading that level after 6 s.
	[Fact]
	public void MenuLoadsTheLevelChosenOnTheFinishScreen()
	{
		OpenMenu(null);
		Input.SetKey(KeyCode.R, true);
		Play.Frames(1);
		Assert.True(Shows("Loading0"));

		OpenMenu(() => MenuScript.isLoadingFromLevelComplete = 4);
		Assert.True(Shows("Loading3"));
		Play.Seconds(2.7f);
		Assert.Equal(0, Application.loadedLevel);
		Play.Seconds(0.3f);
		Assert.Equal(4, Application.loadedLevel);
	}

	// E7: white fade-in, the prompt blinks, clicks visit Cam1, Cam2, Cam3, then a fade and the menu.
	[Fact]
	public void IntroStepsThroughThePointsByNameThenLoadsTheMenu()
	{
		Open("IntroScene", null, 0);
		Assert.InRange(GameObject.Find("iTween Camera Fade").renderer.material.color.a, 0.9f, 1f);
		GUIText prompt = GameObject.Find("TapText").GetComponent<GUIText>();
		Transform cam = Camera.main.transform;
		Play.Seconds(2.1f);
		Assert.False(prompt.enabled);
		Play.Seconds(2f);
		Assert.True(prompt.enabled);
		foreach (float y in new[] { -2f, -4f, -6f })
		{
			Play.Click(Middle);
			Play.Seconds(1.6f);
			Assert.Equal(y, cam.position.y, 3);
		}
		Play.Click(Middle);
		Play.Seconds(1.9f);
		Assert.Equal("IntroScene", Application.loadedLevelName);
		Play.Seconds(0.2f);
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	// E7 rule: the prompt skips to the menu at once, but only on the first launch; later it is off screen.
	[Fact]
	public void IntroPromptSkipsToTheMenuOnlyOnTheFirstLaunch()
	{
		Open("IntroScene", null, 0);
		Vector2 prompt = GameObject.Find("TapText").GetComponent<GUIText>().GetScreenRect().center;
		Play.Click(prompt);
		Assert.Equal("MenuScene", Application.loadedLevelName);

		Application.LoadLevel("IntroScene");
		Play.Seconds(3.2f);
		Play.Click(prompt);
		Play.Seconds(1.6f);
		Assert.Equal("IntroScene", Application.loadedLevelName);
		Assert.Equal(-2f, Camera.main.transform.position.y, 3);
	}

	// E8: the level loads beside the loading screen, which leaves after 5 s.
	[Fact]
	public void LoadingScreenLoadsTheLevelAdditivelyAndRemovesItself()
	{
		Open("Loading", () =>
		{
			Host.RegisterScene("Loading", () => Scenes.Obj("LoadingScreen", Vector3.zero).AddComponent<LoadingScreen>());
			MenuScript.currentLoadingLevel = 2;
		}, 0.02f);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.NotNull(GameObject.Find("LoadingScreen"));
		Play.Seconds(4.8f);
		Assert.NotNull(GameObject.Find("LoadingScreen"));
		Play.Seconds(0.3f);
		Assert.Null(GameObject.Find("LoadingScreen"));
		Assert.NotNull(GameObject.Find("Player"));
	}

	// E9: the results of a level won with all stones and shells; NEXT opens the menu loading the next level.
	[Fact]
	public void LevelFinishedShowsTheResultsAndNextLoadsTheNextLevel()
	{
		Finish(3, 3, 2, 2);
		Assert.True(Shows("headerTextWin"));
		Assert.Equal(3, Drawn("stoneIcon").Length);
		Assert.Equal(new[] { "3/3", "2/2" }, Labels().Where(t => t.Contains("/")));
		Click("nextIcon");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(4, MenuScript.currentLoadingLevel);
	}

	// E9 rules: without all stones the lose header and a grey, dead NEXT; without all shells no pearl view; MENU.
	[Fact]
	public void LevelFinishedWithoutAllStonesOrShellsOffersNoNextAndNoPearl()
	{
		Finish(2, 3, 1, 2);
		Assert.True(Shows("headerTextLose"));
		Assert.Equal(new[] { "stoneIcon", "stoneIcon", "stoneMissedIcon" }, GUI.drawn.Where(d => d.text == null && d.texture.name.StartsWith("stone")).Select(d => d.texture.name));
		Assert.Equal(Color.grey, Drawn("nextIcon")[0].color);
		Click("nextIcon");
		Click("pearlNotOpenIcon");
		Assert.Equal("LevelFinishedScreen", Application.loadedLevelName);
		Assert.False(Shows("collectedAPearlBackground"));
		Click("menuIcon");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	// E9: RESTART reloads the level; the pearl view goes back, or on to the collection.
	[Fact]
	public void LevelFinishedRestartsAndItsPearlViewLeadsToTheCollection()
	{
		Finish(1, 3, 2, 2);
		Click("restartIcon");
		Assert.Equal(3, Application.loadedLevel);

		Finish(3, 3, 2, 2);
		Click("pearlIcon");
		Assert.True(Shows("collectedAPearlBackground"));
		Click("back");
		Assert.True(Shows("nextIcon"));
		Click("pearlIcon");
		Click("gotoPearlMenuScreen");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Play.Seconds(3.1f);
		Assert.True(Shows("PearlIntroduction"));
	}

	// E10 and issue 6: the final flag touched with 1 of 2 stones and 0 of 1 shells; after the countdown
	// LastLevelFinished shows those results, and a click loads the end.
	[Fact]
	public void LastLevelFinishedShowsTheFinalLevelsResultsThenTheEnd()
	{
		Open("Final", () => Host.RegisterScene("Final", () =>
		{
			Scenes.Level(6, 2);
			GameObject.Find("Shell1").active = false;
			GameObject.Find("Shell0").transform.position = new Vector3(2.5f, 3, 0);
			GameObject.Find("Stone1").transform.position = new Vector3(5.5f, 3, 0);
		}), 0);
		for (int i = 0; i < 40 && Application.loadedLevelName == "Final"; i++)
		{
			Play.Click(new Vector2(816, 200));
			Play.Seconds(1.5f);
		}
		Assert.Equal("LastLevelFinished", Application.loadedLevelName);
		Assert.True(Shows("headerTextLose"));
		Assert.Equal(new[] { "1/2", "0/1" }, Labels());
		Play.Click(Middle);
		Assert.Equal("EndScene", Application.loadedLevelName);
	}

	// E11: the end image at screen height; a click in the first 0.4 s is ignored, one after loads the menu.
	[Fact]
	public void EndSceneShowsTheEndImageAndAClickAfterAMomentLoadsTheMenu()
	{
		Open("EndScene", null, 0);
		Rect image = Drawn("EndImage")[0].rect;
		Assert.Equal(640f, image.height);
		Assert.Equal(640f * 1600 / 900, image.width, 2);
		Play.Click(Middle);
		Assert.Equal("EndScene", Application.loadedLevelName);
		Play.Seconds(0.4f);
		Play.Click(Middle);
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}
}
