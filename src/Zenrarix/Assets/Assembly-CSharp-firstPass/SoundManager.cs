/*
 * Stores the music and sound switches in PlayerPrefs as ints; a missing key counts as on, as does
 * any value above 0. Awake and MusicSwitch set the music source's mute from the stored value.
 * Sounds are instead checked in PlaySound on every call.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundManager : MonoBehaviour
{
	public  AudioSource music;
	public  AudioSource sounds;

	public virtual  void  Awake ()
	{
		music.mute = !GetMusicEnabled();
	}
	
	
	public virtual  bool  GetMusicEnabled ()
	{
		return !PlayerPrefs.HasKey("MusicEnabled") || PlayerPrefs.GetInt("MusicEnabled") > 0;
	}
	
	
	public virtual  bool  GetSoundsEnabled ()
	{
		return !PlayerPrefs.HasKey("SoundEnabled") || PlayerPrefs.GetInt("SoundEnabled") > 0;
	}
	
	
	public virtual  void  MusicSwitch ()
	{
		PlayerPrefs.SetInt("MusicEnabled", GetMusicEnabled() ? 0 : 1);
		music.mute = !GetMusicEnabled();
	}
	
	
	public virtual  void  SoundsSwitch ()
	{
		PlayerPrefs.SetInt("SoundEnabled", GetSoundsEnabled() ? 0 : 1);
	}
	
	
	public virtual  void  PlaySound ( AudioClip clip  )
	{
		if (GetSoundsEnabled()) sounds.PlayOneShot(clip);
	}
}
