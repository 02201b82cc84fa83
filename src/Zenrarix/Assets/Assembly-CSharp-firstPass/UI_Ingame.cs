/*
 * Drives the in-game HUD, the pause menu and the end-of-game window. Update reads taps and the
 * Escape key each frame, and play is frozen or resumed through Time.timeScale. Callers push
 * numbers in through SetInitStats and SetStats; SetStats also fills in the end-window bonus texts
 * that ShowEndWindow later reveals. The restart and exit buttons save a higher score to the
 * TopScore pref and reload MiniGame2. The WentHome pref tells UI_MainMenu whether to show itself
 * (1) or start play at once (0).
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class UI_Ingame : MonoBehaviour
{
	public  float UI_LayerOffset;
	public  MeshRenderer overlay;
	public  TextMesh loading;
	public  TextMesh scoreUI;
	public  TextMesh timeUI;
	public  TextMesh GameOverUI;
	public  TextMesh GO_ScoreValue_UI;
	public  TextMesh GO_LifeBonusValue_UI;
	public  TextMesh GO_TimeBonusValue_UI;
	public  TextMesh GO_TotalScoreValue_UI;
	public  Simple3DTextAnimator recordText;
	public  UI_ProgressBar failsUI;
	public  UI_ProgressBar lifesUI;
	public  UI_Button pauseButton;
	public  UI_Button resumeButton;
	public  UI_Button restartButton;
	public  UI_Button musicButton;
	public  UI_Button soundButton;
	public  UI_Button exitButton;
	public  SoundManager soundManager;
	public  AudioClip sound_Record;
	public  AudioClip sound_Lose;
	public  AudioClip sound_Win;
	public  AudioClip sound_Click;
	public  bool visible;
	public  GameObject AdsObjectReset;
	
	/// <summary>
	/// Set when Escape has opened or toggled the pause menu, so the next Escape takes the resume
	/// path; the pause and resume buttons clear it.
	/// </summary>
	private  bool hardwareBackButtonPressed;
	/// <summary>
	/// Set only by ShowEndWindow; it blocks resume and the music and sound toggles, and turns
	/// Escape into an exit.
	/// </summary>
	private  bool gameOver;
	private  bool disabledResume;
	/// <summary>
	/// Last score and life count shown, so SetStats pulses the HUD only when a value actually
	/// changed.
	/// </summary>
	private  int oldScore;
	private  int oldLifes;
	/// <summary>
	/// Best score, refreshed from the TopScore pref right before each comparison.
	/// </summary>
	private  int currentRecord;
	private  bool recordBeaten;

	public virtual  void  Awake ()
	{
		// Hiding the menu here also puts the time scale back to 1 before the first frame.
		ShowPauseMenu(false);
	}
	
	public virtual  void  OnApplicationQuit ()
	{
		// Marking WentHome means the next launch opens on the main menu rather than straight into
		// play.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetInt("WentHome", 1);
	}
	
	public virtual  IEnumerator  Start ()
	{
		GameOverUI.gameObject.SetActive(false);
		
		if (loading.gameObject.activeSelf) loading.gameObject.SetActive(false);
		
		// The textures are swapped when the stored setting is off, so the icons start out matching
		// the saved state.
		if (!soundManager.GetMusicEnabled()) musicButton.SwapTextures();
		if (!soundManager.GetSoundsEnabled()) soundButton.SwapTextures();
		
		yield return new WaitForEndOfFrame();
		
		if (PlayerPrefs.HasKey("TopScore")) currentRecord = PlayerPrefs.GetInt("TopScore");	
		
		ShowPauseMenu(false);
	}
	
	public virtual  void  Update ()
	{
		// C# binds each else to the nearest open if: the first else belongs to the
		// hardwareBackButtonPressed test, the second to the gameOver test. So during play, Escape
		// toggles the pause menu, and the Escape after that takes the resume path. Once the end
		// window is up, Escape leaves to the menu.
		if (Input.GetKeyDown(KeyCode.Escape)) if (!gameOver) if (!hardwareBackButtonPressed)
		{
			soundManager.PlaySound(sound_Click);
			pauseButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
			// A time scale above zero means play is running, so the menu opens; otherwise it
			// closes.
			if (Time.timeScale > 0) ShowPauseMenu(true);
			
			else ShowPauseMenu(false);
			
			hardwareBackButtonPressed = true;
		}
		else 
		{
			if (!disabledResume) soundManager.PlaySound(sound_Click);
			resumeButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
			ShowPauseMenu(false);	
			
			hardwareBackButtonPressed = false;
		}
		else
		{
			soundManager.PlaySound(sound_Click);
			exitButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
			loading.gameObject.SetActive(true);
			
			// Time scale is global and carries into the loaded scene, and the end window left it
			// at zero.
			Time.timeScale = 1;
			PlayerPrefs.SetInt("WentHome", 1);
			Application.LoadLevel("MiniGame2");
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			// The z value is a distance in front of the camera, so pos lands on the UI plane used
			// by the IsPressed tests.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, UI_LayerOffset));
			
			if (pauseButton.IsPressed(pos))
			{
				soundManager.PlaySound(sound_Click);
				pauseButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
				if (Time.timeScale > 0) ShowPauseMenu(true);
				
				else ShowPauseMenu(false);
				
				// Clearing the flag makes the next Escape toggle again from the current time
				// scale.
				hardwareBackButtonPressed = false;
			}
			
			// Menu buttons respond only while time is stopped, which covers both the pause menu
			// and the end window. A click that has just opened the pause menu also reaches this
			// block, with the same position.
			if (Time.timeScale == 0)
			{
				if (!disabledResume && resumeButton.IsPressed(pos) && !gameOver)
				{
					soundManager.PlaySound(sound_Click);
					resumeButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
					ShowPauseMenu(false);
					
					hardwareBackButtonPressed = false;
				}
				
				if (restartButton.IsPressed(pos))
				{
					if (PlayerPrefs.HasKey("TopScore")) currentRecord = PlayerPrefs.GetInt("TopScore");	
					
				// scoreUI only holds text written from an int by the stat setters, so the parse
				// yields the current score; for example, 340 against a record of 300 saves 340.
				int score = int.Parse(scoreUI.text);
				
				if (score > currentRecord)
				{
					PlayerPrefs.SetInt("TopScore", score);	
					PlayerPrefs.Save();
					
					currentRecord = score;
				}
				AdsObjectReset.SetActive(true);
					
					soundManager.PlaySound(sound_Click);
					restartButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
					loading.gameObject.SetActive(true);
					ShowPauseMenu(false);
					Time.timeScale = 1;
					// WentHome 0 makes UI_MainMenu enable the game logic right after the reload,
					// skipping the main menu.
					PlayerPrefs.SetInt("WentHome", 0);
					Application.LoadLevel("MiniGame2");	
				}
				

		         // The music and sound toggles are ignored once the game has ended.
		         if (musicButton.IsPressed(pos) && !gameOver)
		            {
					soundManager.PlaySound(sound_Click);
					musicButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
					soundManager.MusicSwitch();		            	
		            }
                    
            
		        if (soundButton.IsPressed(pos) && !gameOver)
		            {
			        soundManager.PlaySound(sound_Click);
			        soundButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
			        soundManager.SoundsSwitch();
		            }
                    
		
		
				if (exitButton.IsPressed(pos))
				{
				
		
					soundManager.PlaySound(sound_Click);
					exitButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
					loading.gameObject.SetActive(true);
					Time.timeScale = 1;
					
					if (PlayerPrefs.HasKey("TopScore")) currentRecord = PlayerPrefs.GetInt("TopScore");	
					
					int score = int.Parse(scoreUI.text);
					
					if (score > currentRecord)
					{
						PlayerPrefs.SetInt("TopScore", score);	
						PlayerPrefs.Save();
						
						currentRecord = score;
					}
					// WentHome 1 makes the reloaded scene open on the main menu.
					PlayerPrefs.SetInt("WentHome", 1);
					Application.LoadLevel("MiniGame2");					
				}
			}
		}
	}

	
	/// <summary>
	/// Freezes time and shows the overlay with the exit and restart buttons but not the pause
	/// button. The in-game HUD is swapped for the game-over panel.
	/// </summary>
	public virtual  void  ShowEndWindow ( bool win  )
	{	
		gameOver = true;
		
		Time.timeScale = 0;		
		
		overlay.enabled = true;
		exitButton.GetMeshRenderer().enabled = true;
		pauseButton.GetMeshRenderer().enabled = false;
		restartButton.GetMeshRenderer().enabled = true;
		
		scoreUI.SendMessage("SetScalerActive", false, SendMessageOptions.DontRequireReceiver);
		lifesUI.SendMessage("SetScalerActive", false, SendMessageOptions.DontRequireReceiver);
		
		failsUI.gameObject.SetActive(false);
		lifesUI.gameObject.SetActive(false);
		scoreUI.gameObject.SetActive(false);
		timeUI.gameObject.SetActive(false);
		GameOverUI.gameObject.SetActive(true);
		
		// On a loss only the base score row stays visible, and restart moves to its parent's local
		// origin.
		if (win == false)
		{
			GO_TimeBonusValue_UI.gameObject.SetActive(false);
			GO_TimeBonusValue_UI.transform.parent.gameObject.SetActive(false);
			
			GO_LifeBonusValue_UI.gameObject.SetActive(false);
			GO_LifeBonusValue_UI.transform.parent.gameObject.SetActive(false);
			
			GO_TotalScoreValue_UI.gameObject.SetActive(false);
			GO_TotalScoreValue_UI.transform.parent.gameObject.SetActive(false);
			
			
			restartButton.gameObject.transform.localPosition = Vector3.zero;	
		}
		else
		{
			soundManager.PlaySound(sound_Win);
			
			GameOverUI.text = "YOU WON!";
			// On a win, restart takes the exit button's scale and sits one unit to the right of
			// the pause button's position.
			restartButton.gameObject.transform.localScale = exitButton.gameObject.transform.localScale;
			
			restartButton.gameObject.transform.localPosition = pauseButton.gameObject.transform.localPosition;
			
			Vector3 restartPosition = restartButton.gameObject.transform.localPosition;
			restartPosition.x += 1;
			restartButton.gameObject.transform.localPosition = restartPosition;	
		}
		
		// The text is what SetStats last wrote (newTime times 10); a zero or negative bonus hides
		// its row.
		if (int.Parse(GO_TimeBonusValue_UI.text) <= 0)
			GO_TimeBonusValue_UI.transform.parent.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Time scale is tied to the menu: 0 while visible, 1 while hidden. The parameter hides the
	/// public field of the same name, which is left unchanged.
	/// </summary>
	public virtual  void  ShowPauseMenu ( bool visible  )
	{
		overlay.enabled = visible;
		
		if (!disabledResume) resumeButton.GetMeshRenderer().enabled = visible;		
		
		restartButton.GetMeshRenderer().enabled = visible;
		musicButton.GetMeshRenderer().enabled =visible;
		soundButton.GetMeshRenderer().enabled = visible;
		exitButton.GetMeshRenderer().enabled =visible;
		
		if (visible) Time.timeScale = 0;
		else Time.timeScale = 1;
	}
	
	
	public virtual  void  SetInitStats ( int initScore , int initFails , int initTime , int initLifes  )
	{
		// With a fail limit, the bar's maximum is set and the bar is shifted left by (initFails -
		// 1) of its world widths, and that spot becomes its anchor. For example, 3 fails at width
		// 0.5 move it 1.0 to the left. Without a limit the bar is hidden.
		if (initFails > 0)
		{
			failsUI.maxValue = initFails;
			Vector3 failsPosition = failsUI.gameObject.transform.localPosition;
			failsPosition.x -= (initFails - 1) * failsUI.gameObject.transform.lossyScale.x;
			failsUI.gameObject.transform.localPosition = failsPosition;
			failsUI.SetInitialPosition(failsUI.gameObject.transform.localPosition);
		}
		else failsUI.gameObject.SetActive(false);
		
		// A time of zero or less means there is no timer, so the time text is hidden.
		if (initTime <= 0) timeUI.gameObject.SetActive(false);

		lifesUI.SetValue(initLifes);

		if (scoreUI) scoreUI.text = initScore.ToString();
		
		// Seeding the change tracking keeps the first SetStats from pulsing unchanged values.
		oldLifes = initLifes;
		oldScore = initScore;
	}
	
	
	public virtual  void  SetStats ( int newScore , int newFails , int newTime , int newLifes  )
	{
		if (newTime > 0) timeUI.text = newTime.ToString();
		else timeUI.gameObject.SetActive(false);
		
		lifesUI.SetValue(newLifes);
		// Scale is sent only when the life count moved since the last call.
		if (oldLifes != newLifes) lifesUI.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
		
		failsUI.SetValue(newFails);
		
		scoreUI.text = newScore.ToString();
		if (oldScore != newScore) scoreUI.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
		
		GO_ScoreValue_UI.text = newScore.ToString();
		// End-window bonuses are time left times 10, plus one point per life. For example, score
		// 120 with 15 time and 3 lives gives a time bonus of 150 and a total of 273. With no time
		// left the total is 120 + 3 = 123.
		GO_TimeBonusValue_UI.text = (newTime*10).ToString();
		GO_LifeBonusValue_UI.text = newLifes.ToString();
		
		if (newTime > 0)
			GO_TotalScoreValue_UI.text = (newScore + (newTime * 10) + newLifes).ToString();
		else
			GO_TotalScoreValue_UI.text = (newScore + newLifes).ToString();
		
		// These values are remembered for the next change check.
		oldLifes = newLifes; oldScore = newScore;
	}
	
	
	public virtual  void  OnEnable ()
	{
		// Each time the component is enabled, the menu is hidden and time resumes at scale 1.
		ShowPauseMenu(false);
	}
	
	
	public virtual  void  Main () {}


}
