/*
 * Plays the game's music and sound effects from a pool of AudioSources added to this object in
 * Awake. Indices 0 and 1 crossfade background music, 2 to 4 take menu sounds in turn, and 5 onward
 * serve every other effect. Level sounds are looked up by enum in the inspector lists, and an
 * alternative list is checked first when enabled. PlayBackgroundMusic starts a new clip silent on
 * the other music source, and Update fades the old source out while raising the new one to
 * musicVolume. Init and the play methods index the pool, so they need Awake to have built it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public sealed class SoundsManager : MonoBehaviour
{		
	private static AudioSource audioSource = null;
	
	
	
	private AudioClip backgroundSound = null; // drag in the array the sounds in the order like backgroundSoundsEnum is defined
	public AudioClip[] backgroundSounds;
	
	#region Background Music Sounds
	/// <summary>
	/// Values index backgroundSounds directly, so that array needs an entry at each position used;
	/// NinkaRun3 maps to index 2.
	/// </summary>
	public enum BackgroundMusicSoundsEnum { NinjaRun1=0, NinjaRun2=1, NinkaRun3=2, NinjaRun4=3, NinjaRun5=4};

    #endregion
	
	#region Level Sounds
	public enum LevelSoundsEnum {ThrowShuriken=0,PlayerJump,Trip,WallFootSteps,
		WoodFootSteps,StoneFootSteps,RooftopFootSteps,WallSlide,WoodSlide,HitObstacle,
		PlayerFalling,TripDeath,VortexLoop,VortexGet,ShadowGet,ShadowLoop,GetTurbo,
		FireSpeedLoop,GetMegaStar, ButtonClickSound,MenuOpeningSound, ActiveWingsSound, PlayButtonSound,
		GameOver, CountDown,StarGet1,
		StarGet2, StarGet3, StarGet4, StarGet5, StarGet6, StarGet7,
		ResurrectionUsed, BreakVase, MileMarker, WallRunningLanding, None};

	
	[Serializable]
	public class InGameSounds
	{
		public LevelSoundsEnum soundID;
		public AudioClip soundClip;
	}
	/// <summary>
	/// Marks which of music sources 0 and 1 is current; PlayBackgroundMusic flips it on each
	/// crossfade.
	/// </summary>
	int currentAudioSourceIndex = 0;
	public AudioClip[] wallSteps;
	public AudioClip[] roofSteps;
	public AudioClip[] stoneSteps;
	public AudioClip[] woodSteps;
	
	
	public List<InGameSounds> inGameSounds;
	#region AlternativeSounds
	public List<InGameSounds> alternativeSounds;
	[HideInInspector]
	public bool willCheckAlternateSoundsFirst;
	#endregion
	
	AudioSource[] allAudioSources;
	List<AudioSource> pausedSources = new List<AudioSource>();
	public int numberOfAudioSources;
	/// <summary>
	/// Set while Update is fading out the previous music source.
	/// </summary>
	bool fadePlaySound;
	/// <summary>
	/// Next menu source to use, cycling through 2, 3 and 4.
	/// </summary>
	int menuSoundSourceIndex =2;
	/// <summary>
	/// First pool index for general effects; lower indices are reserved for music and menu sounds.
	/// </summary>
	int freeSoundSourcesStart = 5;
	public float musicVolume = 1f;
	public float menuSoundVolume = 1f;
	
	
	#endregion
	
	SoundsManager() { }

	private static SoundsManager instance = null;
	public static SoundsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SoundsManager)) as SoundsManager;
				if(instance != null)
				{
					AudioSource[] s = instance.GetComponents<AudioSource>();
					if(s.Length > 1)
						audioSource =  s[1];
				}
			}
			if(instance == null)
			{
				GameObject soundsMan = new GameObject("SoundsManager");
				instance = soundsMan.AddComponent(typeof(SoundsManager)) as SoundsManager;
				
				AudioSource[] s = soundsMan.GetComponents<AudioSource>();
				if(s.Length > 1)
				{
					audioSource =  s[1];
					Debug.Log("Audio Source Found");
				}
				
				
				Debug.Log("Could not locate SoundsManager object. \n SoundsManager was Generated Automatically.");
			}
			return instance;
		}
	}
	
	
	void Awake () 
	{
		// An extra copy destroys its own object, so only the first instance persists across scenes
		// and owns the pool.
		if (Instance != this){
			
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(transform.gameObject);

        // The pool size comes from the inspector, and every fixed index used below must fall
        // inside it.
        allAudioSources = new AudioSource[numberOfAudioSources];
        for (int i = 0; i < numberOfAudioSources; i++)
        {
            allAudioSources[i] = gameObject.AddComponent<AudioSource>();
            allAudioSources[i].playOnAwake = false;
        }
	}
    void Start()
    {

        // Saved volumes replace the inspector values once the scene starts.
        musicVolume = DataManager.Instance.MusicValue;
        soundEffectsVolume = DataManager.Instance.SoundValue;
        
    }
	private float _soundEffectsVolume = 1f; // if the changes to this value are made inside the script, dont use it directly. instead use the change the value using the property
	#region Sound Effects Source and Volume related Properties
	public float soundEffectsVolume
	{
		get{
			return _soundEffectsVolume;
		}
		set {
			// Menu sounds share the effect volume, so both change together.
			menuSoundVolume = _soundEffectsVolume = value;
			
			
		}
	}
	
	
	#endregion
	
	#region Background Music Source and Volume related Functions
	
	
	
	
	public void Init()
	{
		// Stops and clears the effect sources, then both music sources; menu sources 2 to 4 are
		// left as they are.
		for(int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)	
		{
			if(allAudioSources != null && allAudioSources[i] != null)
			{
				allAudioSources[i].Stop();	
				allAudioSources[i].clip = null;
			}
		}
		
		allAudioSources[0].Stop();	
		allAudioSources[0].clip = null;
		allAudioSources[1].Stop();	
		allAudioSources[1].clip = null;
		
		// Both music sources loop, and source 0 is preloaded with the first background clip; after
		// Init the crossfade starts from index 0.
		if(backgroundSounds.Length > 0)
        {
            backgroundSound = backgroundSounds[0];

            allAudioSources[0].playOnAwake = false;
            allAudioSources[0].clip = backgroundSound; // this line fixes a bug of the new play not working after 1 

            allAudioSources[0].loop = true;

            allAudioSources[1].playOnAwake = false;
            allAudioSources[1].loop = true;

        }
        currentAudioSourceIndex = 0;
		fadePlaySound = false;
		
	}
	
	
	
	public void PauseAllSoundEffects()
	{
		for(int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)	
		{
			// Idle sources lose their clip so that UnpauseAllSoundEffects, which calls Play on
			// every effect source, has nothing to start on them and only the paused sounds resume.
			if(!allAudioSources[i].isPlaying)
				allAudioSources[i].clip = null;
			allAudioSources[i].Pause();	
		}
	}
	
	public void UnpauseAllSoundEffects()
	{
		for(int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)	
		{
			allAudioSources[i].Play();
		}
	}
	
	public void PlayBackgroundMusic(BackgroundMusicSoundsEnum soundID)
	{
		if(backgroundSounds.Length > 0)
		{
			// The enum value is the array index, e.g. NinjaRun2 plays backgroundSounds[1].
			backgroundSound = backgroundSounds[(int)soundID];
			PlayBackgroundMusic();
		}
	}
	
	public void PlayBackgroundMusic()
	{
		if(backgroundSound == null && backgroundSounds.Length > 0)
		{
			backgroundSound = backgroundSounds[0];
		}
		
		if(backgroundSounds.Length > 0)
		{
			// If music is already playing, the new clip goes to the other source and fadePlaySound
			// hands the old one to Update to fade out.
			if(allAudioSources[currentAudioSourceIndex].isPlaying)
			{
				fadePlaySound = true;
				
				if(currentAudioSourceIndex == 0)
					currentAudioSourceIndex = 1;
				else
					currentAudioSourceIndex = 0;
				
				allAudioSources[currentAudioSourceIndex].volume = 0;
				allAudioSources[currentAudioSourceIndex].clip = backgroundSound;
				allAudioSources[currentAudioSourceIndex].loop = true;
				allAudioSources[currentAudioSourceIndex].Play();
				
			}
			else{
				
				// Starting at volume 0 lets Update ramp the clip in.
				allAudioSources[currentAudioSourceIndex].volume = 0;
				allAudioSources[currentAudioSourceIndex].clip = backgroundSound;
				allAudioSources[currentAudioSourceIndex].loop = true;
				allAudioSources[currentAudioSourceIndex].Play();
			}
		}
	}
	
	
	void Update()
	{
		if(fadePlaySound)
		{
			// The source that is not current is the outgoing one. Its volume drops by
			// Time.deltaTime each frame, so from 1 it reaches zero in about a second and the flag
			// clears. If it has already stopped, it is stopped and reset to musicVolume for the
			// next crossfade.
			if(currentAudioSourceIndex == 0)
			{
				if(allAudioSources[1].isPlaying)
				{
					allAudioSources[1].volume -= Time.deltaTime;
					if(allAudioSources[1].volume <= 0)
						fadePlaySound = false;
				}
				else{
					allAudioSources[1].Stop();
					allAudioSources[1].volume = musicVolume;
					fadePlaySound = false;
				}
				
			}
			else{
				
				if(allAudioSources[0].isPlaying)
				{
					allAudioSources[0].volume -= Time.deltaTime;
					if(allAudioSources[0].volume <= 0)
						fadePlaySound = false;
				}
				else{
					allAudioSources[0].Stop();
					allAudioSources[0].volume = musicVolume;
					fadePlaySound = false;
				}
			}
		}
		
		// The current music source rises by Time.deltaTime per frame toward musicVolume, e.g. from
		// 0 to 0.6 in about 0.6 seconds, and drops at once if musicVolume is lower.
		if(allAudioSources[currentAudioSourceIndex].volume < musicVolume)
			allAudioSources[currentAudioSourceIndex].volume += Time.deltaTime;
		else if (allAudioSources[currentAudioSourceIndex].volume > musicVolume) // for changing the audio volume from options dialog for BG music
			allAudioSources[currentAudioSourceIndex].volume = musicVolume;
	}
	
	public void PauseCurrentBGSound()
	{
		if(allAudioSources[currentAudioSourceIndex].isPlaying){
			allAudioSources[currentAudioSourceIndex].Pause();
		}
	}
	
	public void ResumeCurrentBGSound()
	{
		if(!allAudioSources[currentAudioSourceIndex].isPlaying){
			allAudioSources[currentAudioSourceIndex].Play();
		}
	}
	
	public void PauseAllSounds()
	{
		// Only sources that were playing are remembered, so PlayAllSounds resumes exactly those; a
		// repeat call adds nothing, because paused sources are not playing.
		foreach(AudioSource auds in allAudioSources)
		{
			if(auds.isPlaying)
				pausedSources.Add(auds);
			auds.Pause();
		}
	}
	public void PlayAllSounds()
	{
		foreach(AudioSource auds in pausedSources)
		{
			auds.Play();
		}
		pausedSources.Clear();
	}
	
	public void PlayMenuSoundEffects(LevelSoundsEnum soundID)
	{
		allAudioSources[menuSoundSourceIndex].clip = GetSoundClipFromID(soundID);
		allAudioSources[menuSoundSourceIndex].loop = false;
		allAudioSources[menuSoundSourceIndex].volume = menuSoundVolume;
		allAudioSources[menuSoundSourceIndex].Play();
		// Round robin over 2, 3 and 4: after 4 the index reaches freeSoundSourcesStart and wraps
		// to 2, so a fourth quick menu sound reuses the first source.
		menuSoundSourceIndex ++;
		
		if(menuSoundSourceIndex == freeSoundSourcesStart)
		{
			menuSoundSourceIndex = 2;
		}
		
	}
	#endregion
	
	public void PlaySoundEffect(LevelSoundsEnum soundID, bool loop = false)
	{
		PlaySound(soundID,soundEffectsVolume, loop);
	}
	
	
	public void PlayMusic(LevelSoundsEnum soundID, bool loop = true)
	{
		PlaySound(soundID, musicVolume, loop);
	}
	
	public void StopAllSounds()
	{
		foreach(AudioSource auds in allAudioSources)
		{
			auds.Stop();
		}
	}
	
	
	
	AudioClip GetSoundClipFromID(LevelSoundsEnum soundID)
	{
		
		InGameSounds aux;
		// The flag is read from the singleton, and the alternative list wins whenever it holds the
		// ID.
		if(SoundsManager.Instance != null && SoundsManager.Instance.willCheckAlternateSoundsFirst)
		{
			aux = alternativeSounds.Find(sound => sound.soundID == soundID);
			if(aux != null)
			{
				return aux.soundClip;
			}
		}
				
		// List.Find returns the first match, so with duplicate IDs the earliest entry is used; an
		// ID in neither list yields null, which PlaySound skips.
		aux = inGameSounds.Find(sound => sound.soundID == soundID);
		if(aux != null) // Means it is in this list
			return aux.soundClip;
		return null;
	}
	
	public void PlaySoundOnce(LevelSoundsEnum soundID, float volume)
	{
		// Plays with PlayOneShot through the component's audio property, outside the pool's
		// free-source search and overlap check.
		audio.PlayOneShot(GetSoundClipFromID(soundID), volume);
	}
	
	public void PlaySoundOnce(LevelSoundsEnum soundID)
	{
		// Plays at volume 1 whatever soundEffectsVolume is.
		PlaySoundOnce(soundID, 1);
	}
	
	public void PlaySound(LevelSoundsEnum soundID, float volume, bool loop)
	{
		PlaySound(GetSoundClipFromID(soundID),volume, loop);
	}
	
	public void PlaySound(LevelSoundsEnum soundID, bool loop)
	{ 
		PlaySound(GetSoundClipFromID(soundID),loop );
	}
	public void PlaySound(LevelSoundsEnum soundID)
	{ 
		PlaySound(GetSoundClipFromID(soundID));
	}
	
	public void PlaySound(AudioClip clip)
	{
		PlaySound(clip,false);
	}
	
	/// <summary>
	/// Clip overloads without a volume play at 1, not soundEffectsVolume.
	/// </summary>
	public void PlaySound(AudioClip clip, bool loop)
	{
		PlaySound(clip,1,loop);
	}
	
	public void PlaySoundWithRepeat(LevelSoundsEnum soundID)
	{
		// mustPlay set to true lets the same clip overlap itself.
		PlaySound(GetSoundClipFromID(soundID),soundEffectsVolume, false, true);
	}
	
	public void PlaySound(AudioClip clip, float volume, bool loop, bool mustPlay = false)
	{
		// Unless mustPlay is set, a clip already playing in an effect source is not started again.
		if(mustPlay == false){
			for(int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)	
			{
				if(allAudioSources[i].clip == clip && allAudioSources[i].isPlaying)
				{
					return;//don't overlap the same clip, instead return
				}
			}
		}
		// When every effect source is busy, or the clip is null, the request is dropped without
		// notice.
		AudioSource aus = FindFreeAudioSource();
		if(aus != null && clip != null)
		{
			aus.clip = clip;
			aus.loop = loop;
			aus.volume = volume;
			aus.Play();
		}
	}
	
	
	public void StopSound(LevelSoundsEnum soundID)
	{
		StopSound(GetSoundClipFromID(soundID));	
	}
	
	public void StopSound(AudioClip clip)
	{
		// Searches the whole pool, including the music and menu sources, and stops only the first
		// playing source with that clip.
		foreach(AudioSource auds in allAudioSources)
		{
			if(auds.isPlaying && auds.clip == clip)
			{
				auds.Stop();
				break;
			}
			
		}
	}
	
	AudioSource FindFreeAudioSource()
	{
		if(allAudioSources == null)
			return null;
		// Paused sources report isPlaying as false, so they count as free and can be taken over.
		int i = freeSoundSourcesStart;
		for(; i < allAudioSources.Length; i++)	//Leave 0,1 for BG Music sound, and 2,3,4 for menusound
		{
			if(!allAudioSources[i].isPlaying)
				break;
		}
		if(i<allAudioSources.Length)
		{
			return allAudioSources[i];
		}
		
		return null;
	}
	
	public void PlayFootStepSound(LevelSoundsEnum soundID)
	{
		// Returns early when wallSteps is empty. The integer Random.Range excludes its upper
		// bound, so the index runs from 0 to Length-1; mustPlay lets steps overlap, and any ID
		// other than the four surfaces plays nothing.
		if(wallSteps.Length == 0)
			return;
		
		switch(soundID)
		{
			case LevelSoundsEnum.WallFootSteps:
				PlaySound(wallSteps[UnityEngine.Random.Range(0, wallSteps.Length)],soundEffectsVolume, false, true);
				break;
			case LevelSoundsEnum.RooftopFootSteps:
				PlaySound(roofSteps[UnityEngine.Random.Range(0, roofSteps.Length)],soundEffectsVolume, false, true);
				break;
			case LevelSoundsEnum.StoneFootSteps:
				PlaySound(stoneSteps[UnityEngine.Random.Range(0, stoneSteps.Length)],soundEffectsVolume, false, true);
				break;
			case LevelSoundsEnum.WoodFootSteps:
				PlaySound(woodSteps[UnityEngine.Random.Range(0, woodSteps.Length)],soundEffectsVolume, false, true);
				break;
			
		}
	}
	
}
