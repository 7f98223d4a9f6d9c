/*
 * Plays the game's music and sound effects through one persistent AudioSource, and the first
 * instance outlives scene loads while later copies destroy themselves. Awake applies the saved
 * mute flag and Start fills the clip tables from Resources. IsMuted switches the source's volume
 * between 0 and 1, which covers music and effects alike because both use the same source.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class AudioService : MonoBehaviour {
	public GameObject muteButton;
	/// <summary>
	/// Filled in Start, so PlaySound and PlayBackgroundMusic need this object's Start to have run
	/// first.
	/// </summary>
	protected Dictionary<Sounds, AudioClip> sounds;
	protected Dictionary<Songs, AudioClip> songs;
	private AudioSource audioSource;
	private Songs currentSong;
	private bool isMuted;
	public static AudioService instance;

	void Start () {
		LoadSounds();
	}

	private void Awake()
	{
		if (instance == null)
		{
			DontDestroyOnLoad(gameObject);
			audioSource = GetComponent<AudioSource>();
			IsMuted = DataManager.gameSettings.isMuted;
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void InitButtonsClickSound()
	{
		// Each call adds another listener, so calling it twice for the same buttons plays the
		// click twice.
		Button[] buttons = FindObjectsOfType(typeof(Button)) as Button[];
		foreach (Button button in buttons)
		{
			button.onClick.AddListener(PlayButtonClick);
		}
	}

	public void InitButtonsClickSoundForGameObject(GameObject gameObject)
	{
		Button[] buttons = gameObject.GetComponentsInChildren<Button>();
		foreach (Button button in buttons)
		{
			button.onClick.AddListener(PlayButtonClick);
		}
	}

	private void PlayButtonClick() 
	{
		AudioService.instance.PlaySound(Sounds.CLICK);
	}

	private void LoadSounds()
	{
		songs = new Dictionary<Songs, AudioClip>{
			{ Songs.MAIN_THEME, Resources.Load<AudioClip>("Music/Village_Consort") },
			{ Songs.LEVELS_THEME, Resources.Load<AudioClip>("Music/Mountain_Emperor") }
		};

		sounds = new Dictionary<Sounds, AudioClip>{
			{ Sounds.EAT, Resources.Load<AudioClip>("Sounds/eat") },
			{ Sounds.BOUNCE, Resources.Load<AudioClip>("Sounds/bounce") },
			{ Sounds.PUNCH, Resources.Load<AudioClip>("Sounds/punch") },
			{ Sounds.GAME_OVER, Resources.Load<AudioClip>("Sounds/gameover") },
			{ Sounds.LEVEL_COMPLETE, Resources.Load<AudioClip>("Sounds/applause") },
			{ Sounds.CLICK, Resources.Load<AudioClip>("Sounds/click") }
		};
	}

	public void PlayBackgroundMusic(Songs song)
	{
		// Asking for the song that is already playing leaves it running instead of restarting it.
		if (song == currentSong) 
		{
			return;
		}
		AudioClip clip;
		songs.TryGetValue(song, out clip);
		currentSong = song;
		audioSource.loop = true;
		audioSource.clip = clip;
		audioSource.Play();
	}

	public void StopAllSounds()
	{
		// Clearing currentSong lets the next PlayBackgroundMusic call start even the same song
		// again.
		currentSong = Songs.NONE;
		audioSource.Stop();
	}

	public void PlaySound(Sounds soundType)
	{
		AudioClip clip;
		sounds.TryGetValue(soundType, out clip);
		audioSource.PlayOneShot(clip);
	}

	private void HandleMute()
	{
		if (IsMuted){
			audioSource.volume = 0;
		}
		else
		{
			audioSource.volume = 1;
		}
	}

	public bool IsMuted
	{
		get
		{
			return isMuted;
		}
		set
		{
			this.isMuted = value;
			HandleMute();
		}
	}
}
