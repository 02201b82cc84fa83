/*
 * Drives the whole scene through Player frames and checks the menu, the HUD, the sound settings
 * and the saved PlayerPrefs. Each test writes its preferences to a temp file, loads it and builds
 * a fresh Player, whose first empty frame runs Start. Clicks are screen pixels, mapped at 100
 * pixels per unit around the centre (500, 300). Tests run one at a time because Input, Time,
 * Camera.main, AudioSource.played and PlayerPrefs are static.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MiniGame2Tests
{
	/// <summary>
	/// xUnit builds one class instance per test, so each test gets a new temp file, which starts
	/// empty and so holds no preference.
	/// </summary>
	string prefs = Path.GetTempFileName();

	Player Start (string prefsText = null)
	{
		// With no text the file is left as it is, so a second Start in the same test reads what
		// Quit saved.
		if (prefsText != null) File.WriteAllText(prefs, prefsText);
		PlayerPrefs.Load(prefs);
		Player game = new Player();
		game.Frame("");
		return game;
	}

	static string Faces (UI_Button music, UI_Button sound) => music.GetMeshRenderer().material.mainTexture.name + " " + sound.GetMeshRenderer().material.mainTexture.name;

	[Fact]
	public void ButtonIsPressedOnlyInsideWhileShown ()
	{
		UI_Button play = Start().scene.menu.playButton;
		// Play spans x -4.5 to -3.5 and y 0.5 to 1.5, edges included. (-4.4, 1.4) is inside; y 1.6
		// is 0.6 from the centre, past the half-size of 0.5.
		Assert.True(play.IsPressed(new Vector3(-4.4f, 1.4f, 0)));
		Assert.False(play.IsPressed(new Vector3(-4, 1.6f, 0)));
		play.GetMeshRenderer().enabled = false;
		Assert.False(play.IsPressed(new Vector3(-4, 1, 0)));
		play.GetMeshRenderer().enabled = true;
		play.transform.parent.gameObject.SetActive(false);
		Assert.False(play.IsPressed(new Vector3(-4, 1, 0)));
	}

	[Fact]
	public void MenuOpensWithSettingsAndBestScore ()
	{
		UI_MainMenu menu = Start("TopScore=42\nMusicEnabled=0\nSoundEnabled=0").scene.menu;
		Assert.False(menu.infoWindow.activeSelf || menu.helpWindow.activeSelf || menu.gameLogic.enabled);
		Assert.True(menu.gameObject.activeSelf);
		Assert.Equal("BEST\nSCORE: 42", menu.record.text);
		Assert.Equal("music_off sound_off", Faces(menu.musicButton, menu.soundButton));

		menu = Start("WentHome=0").scene.menu;
		Assert.False(menu.gameObject.activeSelf || menu.menuEnemySpawner.gameObject.activeSelf);
		Assert.True(menu.gameLogic.enabled);
	}

	[Fact]
	public void PlayShowsHelpAndATapStartsTheGame ()
	{
		Player game = Start();
		UI_MainMenu menu = game.scene.menu;
		// Pixel (100, 400) is world (-4, 1), the Play button.
		Assert.Contains("sounds: click", game.Frame("click 100 400"));
		Assert.True(menu.helpWindow.activeInHierarchy);
		Assert.False(menu.menuEnemySpawner.gameObject.activeSelf || menu.playButton.gameObject.activeSelf);
		game.Frame("click 500 500");
		game.Frame("");
		Assert.False(menu.helpWindow || menu.gameObject.activeSelf);
		Assert.True(menu.gameLogic.enabled);
	}

	[Fact]
	public void MenuMusicAndSoundButtonsSwitchAndAreRemembered ()
	{
		Player game = Start();
		// (100, 250) is Music at (-4, -0.5) and (100, 100) is Sound at (-4, -2). Neither the Sound
		// click nor the Music click after it plays a sound, and a fourth Music click leaves both
		// switches off for Quit to save.
		Assert.Contains("sounds: click", game.Frame("click 100 250"));
		Assert.True(game.scene.menu.soundManager.music.mute);
		Assert.DoesNotContain("sounds", game.Frame("click 100 100") + game.Frame("click 100 250"));
		game.Frame("click 100 250");
		game.Quit();
		SoundManager sound = Start().scene.menu.soundManager;
		Assert.False(sound.GetSoundsEnabled() || sound.GetMusicEnabled());
	}

	[Fact]
	public void InfoWindowBlocksTheMenuUntilBack ()
	{
		Player game = Start();
		UI_MainMenu menu = game.scene.menu;
		// (250, 550) is Instructions at (-2.5, 2.5). The next four clicks hit Play, Music, Sound
		// and Exit and must change nothing while Info is open; (250, 400) is Back.
		game.Frame("click 250 550");
		foreach (string click in new[] { "click 100 400", "click 100 250", "click 100 100", "click 100 550" }) game.Frame(click);
		Assert.False(menu.helpWindow.activeSelf || game.ended || menu.soundManager.music.mute);
		Assert.True(menu.infoWindow.activeSelf && menu.soundManager.GetSoundsEnabled());
		game.Frame("click 250 400");
		Assert.False(menu.infoWindow.activeSelf);
	}

	[Fact]
	public void MenuExitResetsSettingsAndLeaves ()
	{
		Player game = Start("MusicEnabled=0\nSoundEnabled=0");
		Assert.Contains("LoadLevel MiniGamesScene", game.Frame("click 100 550"));
		Assert.True(game.ended);
		// Save writes one key=value line per stored int; exit leaves exactly these two lines, with
		// both switches on.
		Assert.Equal(new[] { "MusicEnabled=1", "SoundEnabled=1" }, File.ReadAllLines(prefs));
	}

	[Fact]
	public void MissedAndHiddenButtonsChangeNothing ()
	{
		Player game = Start();
		string screen = game.Frame("");
		// (500, 500) is (0, 2) and (400, 300) is (-1, 0), where the Resume button is placed; the
		// report must not change.
		Assert.Equal(screen, game.Frame("click 500 500"));
		Assert.Equal(screen, game.Frame("click 400 300"));
	}

	[Fact]
	public void HudOpensRunningWithSettings ()
	{
		UI_Ingame hud = Start("MusicEnabled=0\nSoundEnabled=0\nWentHome=0").scene.hud;
		Assert.False(hud.GameOverUI.gameObject.activeSelf || hud.loading.gameObject.activeSelf || hud.overlay.enabled || Time.timeScale == 0);
		Assert.Equal("music_off sound_off", Faces(hud.musicButton, hud.soundButton));
	}

	[Fact]
	public void StatsShowOnTheHudBarsAndGameOverValues ()
	{
		Player game = Start();
		UI_Ingame hud = game.scene.hud;
		Transform lives = hud.lifesUI.transform;
		game.Frame("init 5 3 0 3");
		// The fails bar moves from x 4 to 3.4, two of its 0.3 widths. Lives widen to 0.9, three
		// bar widths, while the left edge, x minus 0.45, stays at -4.15, where the original
		// 0.3-wide bar at -4 began.
		Assert.Equal(4 - 2 * 0.3f, hud.failsUI.transform.localPosition.x, 3);
		Assert.False(hud.timeUI.gameObject.activeSelf);
		Assert.Equal(0.9f, lives.localScale.x, 3);
		Assert.Equal(-4.15f, lives.localPosition.x - 0.45f, 3);
		Assert.Contains("HUD/Lives [life x3]", game.Frame("stats 50 2 30 9"));
		// The expected values add up as 50 + 300 + 9 = 359, with 300 being 30 times 10. After
		// stats 60 2 0 1 the total is 60 + 0 + 1 = 61.
		Assert.Equal(new[] { "50", "30", "300", "9", "359" }, new[] { hud.scoreUI.text, hud.timeUI.text,
			hud.GO_TimeBonusValue_UI.text, hud.GO_LifeBonusValue_UI.text, hud.GO_TotalScoreValue_UI.text });
		Assert.Equal(2, hud.failsUI.currentValue);
		hud.lifesUI.tiled = false;
		Assert.Contains("HUD/Lives [life]", game.Frame("stats 60 2 0 1"));
		Assert.Equal("61", hud.GO_TotalScoreValue_UI.text);
	}

	[Fact]
	public void PauseMenuOpensAndClosesByButtonEscapeAndResume ()
	{
		Player game = Start();
		UI_Ingame hud = game.scene.hud;
		// (850, 550) is Pause at (3.5, 2.5); (400, 300) is Resume at (-1, 0).
		foreach (string[] toggle in new[] { new[] { "click 850 550", "click 850 550" }, new[] { "escape", "escape" }, new[] { "click 850 550", "click 400 300" } })
		{
			game.Frame(toggle[0]);
			Assert.True(hud.overlay.enabled && hud.exitButton.GetMeshRenderer().enabled && Time.timeScale == 0);
			game.Frame(toggle[1]);
			Assert.False(hud.overlay.enabled || hud.exitButton.GetMeshRenderer().enabled || Time.timeScale == 0);
		}
	}

	[Fact]
	public void PauseMenuSwitchesSettingsUntilGameOver ()
	{
		Player game = Start();
		SoundManager sound = game.scene.hud.soundManager;
		game.Frame("click 850 550");
		// (400, 150) and (600, 150) are the HUD's Music and Sound at (-1, -1.5) and (1, -1.5).
		// After game over, the Music click must not switch the music back on.
		game.Frame("click 400 150");
		game.Frame("click 600 150");
		Assert.False(sound.GetMusicEnabled() || sound.GetSoundsEnabled());
		game.Frame("end lose");
		game.Frame("click 400 150");
		Assert.False(sound.GetMusicEnabled());
	}

	[Fact]
	public void RestartSavesTheRecordShowsAdsAndSkipsTheMenu ()
	{
		Player game = Start("TopScore=100");
		// A score of 120 beats the stored 100; (600, 300) is Restart at (1, 0).
		game.Frame("stats 120 0 10 3");
		game.Frame("click 850 550");
		string screen = game.Frame("click 600 300");
		Assert.Contains("HUD/Ads [ads]", screen);
		Assert.Contains("LoadLevel MiniGame2", screen);
		Assert.Equal(120, PlayerPrefs.GetInt("TopScore"));
		Assert.False(game.scene.menu.gameObject.activeSelf);
		Assert.True(game.scene.menu.gameLogic.enabled);
	}

	[Fact]
	public void ExitKeepsAHigherRecordAndOpensTheMenu ()
	{
		Player game = Start("TopScore=100\nWentHome=0");
		game.Frame("stats 50 0 10 3");
		game.Frame("end lose");
		// (750, 550) is Exit at (2.5, 2.5); the lower score of 50 leaves the best at 100.
		Assert.Contains("LoadLevel MiniGame2", game.Frame("click 750 550"));
		Assert.Equal("BEST\nSCORE: 100", game.scene.menu.record.text);
	}

	[Fact]
	public void EndWindowShowsWinOrLoseAndRestarts ()
	{
		Player game = Start();
		game.Frame("stats 50 0 0 2");
		string won = game.Frame("end win");
		Assert.Contains("HUD/GameOver: YOU WON!", won);
		Assert.Contains("HUD/GameOver/Total/Value: 52", won);
		Assert.Contains("sounds: win", won);
		Assert.DoesNotContain("TimeBonus", won);
		Assert.DoesNotContain("HUD/Score", won);
		Assert.Equal(0, Time.timeScale);
		// (950, 550) is world (4.5, 2.5) and (500, 300) is the centre, where MiniGame2 places no
		// button, yet both clicks restart from the end window. The win total of 52 is 50 plus 2.
		Assert.Contains("LoadLevel MiniGame2", game.Frame("click 950 550"));

		game.Frame("stats 50 0 10 2");
		string lost = game.Frame("end lose");
		Assert.Contains("HUD/GameOver: GAME OVER", lost);
		Assert.DoesNotContain("Bonus", lost);
		Assert.DoesNotContain("Total", lost);
		Assert.Contains("LoadLevel MiniGame2", game.Frame("click 500 300"));
	}

	[Fact]
	public void EscapeAfterGameOverGoesHome ()
	{
		Player game = Start("WentHome=0");
		game.Frame("end lose");
		Assert.Contains("LoadLevel MiniGame2", game.Frame("escape"));
		Assert.True(game.scene.menu.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void QuitOpensTheMenuNextTime ()
	{
		// Quit saves the preferences, and the next Start rebuilds the scene from the same file.
		Start("WentHome=0").Quit();
		Assert.True(Start().scene.menu.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
	}
}
