// Stands in for Unity audio as plain holders: play/stop/volume/loop are recorded, nothing is heard.
namespace UnityEngine
{
	/// <summary>Blank art: a name and a length, set by the host.</summary>
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		float endTime;

		/// <summary>A clip that does not loop counts as playing for its length.</summary>
		public bool isPlaying { get { return playing && (loop || clip.length <= 0f || Time.time < endTime); } }
		public void Play() { playing = clip != null; endTime = Time.time + (clip != null ? clip.length : 0f); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour { }
}
