/*
 * Keeps one persistent audio object alive across scene loads. It exposes play and stop calls for
 * menu music, gameplay music and one-shot effects. isSound gates every play call. The PlayMusic
 * setter also mutes or unmutes each source in one step.
 */
using System.Collections.Generic;
using UnityEngine;


public class SoundManager:MonoBehaviour
{	

	public static SoundManager instance;
	public bool isSound;
	public bool isGameSound;
	public bool isMenuSound;
	public List<AudioClip> gameclips;

	public AudioSource fakeaudioSource;
	public AudioSource menuaudio;
	public AudioSource gameplaybackground;

	public AudioSource tapSource;
	public AudioSource playsource;
	public AudioSource crashSource;
	public string currentLevelname=null;

	public bool PlayMusic
	{
		get{return isSound;}
		set{
			isSound=value;
			// In scene 1 the menu music stays muted whichever way the setting goes.
			gameplaybackground.mute=!isSound;
			if(Application.loadedLevel==1)
				menuaudio.mute=true;
			else
				menuaudio.mute=!isSound;
			tapSource.mute=!isSound;
			playsource.mute=!isSound;
			crashSource.mute=!isSound;

		}
	}

	void Awake()
	{
		if(instance==null)
		{
			// Only the first instance is kept across scene loads. It gets an extra AudioSource,
			// which also lets it pass the check in Start.
			instance=this;
			DontDestroyOnLoad(gameObject);
			fakeaudioSource=gameObject.AddComponent<AudioSource>();
		} 
	}
	
	void Start()
	{

		if(GetComponent<AudioSource>()==null)
		{
			// A later copy with no AudioSource of its own destroys itself here.
			GameObject.Destroy(gameObject);
		}
	}	
	
	public void StopMenuBackground()
	{
		if(menuaudio!=null && menuaudio.isPlaying)
		{
			menuaudio.Stop();	
		}
	}
	
	public void PlayMenuBackGround()
	{

		if(isSound)
		{	
			if(!menuaudio.isPlaying)
			{
				menuaudio.Play();
			}
		}
		else if(menuaudio.isPlaying && menuaudio!=null)
		{
			menuaudio.Stop();
		}
	}
	
	public void GamePlayBackGround()
	{
		if(isSound)
		{
			if(!gameplaybackground.isPlaying)
			{
				gameplaybackground.Play();
			}
		}
		else if(gameplaybackground!=null)
		{
				gameplaybackground.Stop();
		}
	}
	
	public void StopGamePlayBackGround()
	{
		if(gameplaybackground.isPlaying)
		{
			gameplaybackground.Stop();
		}
	}
	
	public void PlayButton()
	{
		if(isSound)
		{
			// Stopping first makes each tap restart the clip from the beginning.
			tapSource.Stop();
			tapSource.Play();
		}
	}

	public void PlayButtonTapSound()
	{
		if(isSound)
		{
			playsource.Stop();
			playsource.Play();
		}
	}
	
	public void PlayCollisionSound()
	{
		if(isSound)
		{
			crashSource.Stop();
			crashSource.Play();
		}
	}
	
	public void PlayTapSound()
	{
		if(isSound)
		
		{
		
		}
	}
}
