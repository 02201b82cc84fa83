/*
 * Builds the game's scene in code and wires each created object into the public fields of
 * UI_MainMenu and UI_Ingame. Every object is made by Add, which records it in objects in creation
 * order. Text, Button and Bar add a TextMesh, UI_Button or UI_ProgressBar on top of it. Positions
 * are local, so a child sits at its parent's world position plus its offset times the parent's
 * scale.
 */
using System.Collections.Generic;
using UnityEngine;

// The MiniGame2 scene, built in code as Unity would load it. The screen is 10 x 6 world units,
// 100 pixels each, centred on the camera; each button is one unit square.
public class MiniGame2
{
	/// <summary>
	/// Holds every object made by Add, in creation order. Player walks this list for lifecycle
	/// calls and for its report, so this order sets the order of those calls.
	/// </summary>
	public List<GameObject> objects = new List<GameObject>();
	public UI_MainMenu menu;
	public UI_Ingame hud;

	public MiniGame2 ()
	{
		// Set first because clicks are mapped through Camera.main. A size of 3 over the 600-pixel
		// screen height gives 0.01 units per pixel around the centre (500, 300), so a click at
		// (100, 400) lands on (-4, 1), the Play button.
		Camera.main = Add("Main Camera", null, 0, 0).AddComponent<Camera>();
		Camera.main.transform.localPosition = new Vector3(0, 0, -10);
		Camera.main.orthographicSize = 3;

		GameObject sound = Add("SoundManager", null, 0, 0);
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.music = sound.AddComponent<AudioSource>();
		soundManager.sounds = sound.AddComponent<AudioSource>();
		AudioClip click = new AudioClip { name = "click" };

		GameObject menuObject = Add("Menu", null, 0, 0);
		menu = menuObject.AddComponent<UI_MainMenu>();
		menu.soundManager = soundManager;
		menu.sound_Click = click;
		menu.gameLogic = Add("GameLogic", null, 0, 0).AddComponent<GameLogic>();
		menu.menuEnemySpawner = Add("EnemySpawner", null, 0, 0, "enemies").AddComponent<EnemySpawner>();
		menu.record = Text("Record", menuObject, 0, 2.5f, "");
		menu.exitButton = Button("Exit", menuObject, -4, 2.5f, "exit");
		menu.playButton = Button("Play", menuObject, -4, 1, "play");
		menu.musicButton = Button("Music", menuObject, -4, -0.5f, "music_on", "music_off");
		menu.soundButton = Button("Sound", menuObject, -4, -2, "sound_on", "sound_off");
		menu.instructionButton = Button("Instructions", menuObject, -2.5f, 2.5f, "instructions");
		// Help and Info are textured children of Menu at the screen centre. Back is a child of
		// Info, so it can be shown and pressed only while Info is active in the hierarchy.
		menu.helpWindow = Add("Help", menuObject, 0, 0, "help");
		menu.helpWindow.AddComponent<UI_HelpWindow>();
		menu.infoWindow = Add("Info", menuObject, 0, 0, "info");
		menu.backButton = Button("Back", menu.infoWindow, -2.5f, 1, "back");

		GameObject hudObject = Add("HUD", null, 0, 0);
		hud = hudObject.AddComponent<UI_Ingame>();
		hud.soundManager = soundManager;
		hud.sound_Click = click;
		hud.sound_Win = new AudioClip { name = "win" };
		hud.sound_Lose = new AudioClip { name = "lose" };
		hud.sound_Record = new AudioClip { name = "record" };
		// Size 10 makes the overlay 10 x 10 units, larger than the 10 x 6 screen.
		hud.overlay = (MeshRenderer)Add("Overlay", hudObject, 0, 0, "overlay", 10).GetComponent(typeof(MeshRenderer));
		hud.loading = Text("Loading", hudObject, 0, 0, "LOADING...");
		hud.scoreUI = Text("Score", hudObject, -2, 2.5f, "0");
		hud.timeUI = Text("Time", hudObject, 0, 2.5f, "0");
		hud.GameOverUI = Text("GameOver", hudObject, 0, 1.5f, "GAME OVER");
		// Each game-over value is a TextMesh one unit right of an untextured row object under the
		// GameOver text. It therefore shows only along with that text, and the report names it by
		// a path such as HUD/GameOver/Total/Value.
		hud.GO_ScoreValue_UI = Text("Value", Add("Score", hud.GameOverUI.gameObject, 0, -1), 1, 0, "0");
		hud.GO_LifeBonusValue_UI = Text("Value", Add("LifeBonus", hud.GameOverUI.gameObject, 0, -2), 1, 0, "0");
		hud.GO_TimeBonusValue_UI = Text("Value", Add("TimeBonus", hud.GameOverUI.gameObject, 0, -3), 1, 0, "0");
		hud.GO_TotalScoreValue_UI = Text("Value", Add("Total", hud.GameOverUI.gameObject, 0, -4), 1, 0, "0");
		hud.recordText = Add("RecordText", hudObject, 0, 0).AddComponent<Simple3DTextAnimator>();
		hud.failsUI = Bar("Fails", hudObject, 4, "fail", 0);
		hud.lifesUI = Bar("Lives", hudObject, -4, "life", 5);
		hud.resumeButton = Button("Resume", hudObject, -1, 0, "resume");
		hud.restartButton = Button("Restart", hudObject, 1, 0, "restart");
		hud.musicButton = Button("Music", hudObject, -1, -1.5f, "music_on", "music_off");
		hud.soundButton = Button("Sound", hudObject, 1, -1.5f, "sound_on", "sound_off");
		hud.exitButton = Button("Exit", hudObject, 2.5f, 2.5f, "exit");
		hud.pauseButton = Button("Pause", hudObject, 3.5f, 2.5f, "pause");
		hud.AdsObjectReset = Add("Ads", hudObject, 0, -2.5f, "ads");
		hud.AdsObjectReset.SetActive(false);
	}

	/// <summary>
	/// A texture name adds a MeshRenderer whose texture carries that name. Without one there is no
	/// renderer, so the report lists the object only if it gets a TextMesh. Size scales x and y
	/// only.
	/// </summary>
	GameObject Add (string name, GameObject parent, float x, float y, string texture = null, float size = 1)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		o.transform.localScale = new Vector3(size, size, 1);
		if (texture != null) o.AddComponent<MeshRenderer>().material.mainTexture = new Texture { name = texture };
		objects.Add(o);
		return o;
	}

	TextMesh Text (string name, GameObject parent, float x, float y, string text)
	{
		TextMesh mesh = Add(name, parent, x, y).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	UI_Button Button (string name, GameObject parent, float x, float y, string texture, string off = null)
	{
		UI_Button button = Add(name, parent, x, y, texture).AddComponent<UI_Button>();
		if (off != null) button.secondTexture = new Texture { name = off };
		return button;
	}

	UI_ProgressBar Bar (string name, GameObject parent, float x, string texture, int maxValue)
	{
		// All bars sit at height 1.8 with scale 0.3; only x differs.
		UI_ProgressBar bar = Add(name, parent, x, 1.8f, texture, 0.3f).AddComponent<UI_ProgressBar>();
		bar.currentValue = 1;
		bar.maxValue = maxValue;
		return bar;
	}
}
