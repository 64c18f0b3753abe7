// Stands in for Unity audio as plain holders: play/stop/volume/loop are recorded, nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time, minDistance = 1f, maxDistance = 500f, panLevel = 1f, pan;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float endTime;

		/// <summary>A clip that does not loop counts as playing for its length.</summary>
		public bool isPlaying { get { return playing && (loop || clip == null || clip.length <= 0f || Time.time < endTime); } }
		public void Play() { playing = clip != null; endTime = Time.time + (clip != null ? clip.length : 0f); }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
