/*
 * Runs the main menu. On start it reads the WentHome pref to decide whether to show the menu or
 * hand control straight to gameLogic, and it shows the saved best score. Each tap is matched in an
 * else-if chain, so at most one button acts per click. Play, music, sound and exit are ignored
 * while the info window is open. Play shows the help window, and the game starts once that window
 * object is gone.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class UI_MainMenu : MonoBehaviour
{
	public  float UI_LayerOffsetZ;
	public  GameLogic gameLogic;
	public  EnemySpawner menuEnemySpawner;
	public  TextMesh record;
	public  UI_Button playButton;
	public  UI_Button musicButton;
	public  UI_Button soundButton;
	public  UI_Button exitButton;
	public  UI_Button instructionButton;
	public  UI_Button backButton;
	public  UI_Button moreAppsButton;
	public  GameObject helpWindow;
	public  GameObject infoWindow;
	public  SoundManager soundManager;
	public  AudioClip sound_Click;
	
	private  bool modesMenuVisible;
	
	public  IEnumerator  Start ()
	{
		infoWindow.active = false;
		
		if (!soundManager.GetMusicEnabled()) musicButton.SwapTextures();
		if (!soundManager.GetSoundsEnabled()) soundButton.SwapTextures();
		
		yield return new WaitForEndOfFrame();
		
		// With no key or with WentHome above zero, the menu stays up with the game logic off. With
		// WentHome 0 the game starts and this object is deactivated; the rest of this call still
		// runs.
		if (!PlayerPrefs.HasKey("WentHome")) gameLogic.enabled = false;
		else if (PlayerPrefs.GetInt("WentHome") > 0) gameLogic.enabled = false;
		else
		{
			gameLogic.enabled = true;
			menuEnemySpawner.gameObject.SetActive(false);
			
			gameObject.SetActive(false);	
		}
		
		if ((record) && (PlayerPrefs.HasKey("TopScore")))
		
		record.text = "BEST\nSCORE: " + PlayerPrefs.GetInt("TopScore").ToString();
		
		helpWindow.SetActive(false);
	}
	
	
	public virtual  void  Update ()
	{
		// Unity's overloaded test is true once the help window is destroyed or unassigned.
		if (!helpWindow)
		{
			gameObject.SetActive(false);
			gameLogic.enabled = true;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			// Subtracting the camera's z makes UI_LayerOffsetZ act as a world z rather than a
			// distance from the camera.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, UI_LayerOffsetZ - Camera.main.gameObject.transform.position.z));
			
			if (playButton.IsPressed(pos))
			{
				if (!infoWindow.activeInHierarchy)
				{
					soundManager.PlaySound(sound_Click);
					playButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
					menuEnemySpawner.gameObject.SetActive(false);
					
					// The list includes this object's own Transform, so the menu is deactivated
					// too and then reactivated on the next line so that Update keeps running.
					foreach (Transform t in GetComponentsInChildren(typeof(Transform)))
						t.gameObject.SetActive(false);
					
					gameObject.SetActive(true);
					helpWindow.SetActive(true);
				}
			}
				else if (musicButton.IsPressed(pos))
		     {
				if (!infoWindow.activeInHierarchy)
				{
					soundManager.MusicSwitch();
					soundManager.PlaySound(sound_Click);
					musicButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
				}
		        }
                    
                
		        else if (soundButton.IsPressed(pos))
		        {
					if (!infoWindow.activeInHierarchy)
					{
						soundManager.SoundsSwitch();
						soundManager.PlaySound(sound_Click);
						soundButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
					}
		        }
                    
    		
    		
				else if (exitButton.IsPressed(pos))
				{
					if (!infoWindow.activeInHierarchy)
					{
						soundManager.PlaySound(sound_Click);
						exitButton.SendMessage("Scale", SendMessageOptions.DontRequireReceiver);
						
						PlayerPrefs.SetInt("MusicEnabled", 1);
						PlayerPrefs.SetInt("SoundEnabled", 1);
						PlayerPrefs.Save();			
						
						Application.LoadLevel("MiniGamesScene");
					}
				}
				
				else if (instructionButton.IsPressed(pos))
				{
					soundManager.PlaySound(sound_Click);
					infoWindow.SetActive(true);
				}

				else if (backButton.IsPressed(pos))
				{
					soundManager.PlaySound(sound_Click);
					infoWindow.SetActive(false);
				}
		}
	}
	
	public virtual  void  Main () {}


}
