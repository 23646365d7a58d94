// Stand-in for the Unity engine: audio. Nothing is heard; each AudioSource keeps a record of what it
// was asked to play and at what volume.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public struct PlayedClip
	{
		public AudioClip clip;
		public float volume;
		public bool oneShot;
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		[System.NonSerialized] bool playing;

		public AudioClip clip;
		public float pitch = 1;
		public bool loop;

		/// <summary>The host's record of Play and PlayOneShot calls.</summary>
		public readonly List<PlayedClip> played = new List<PlayedClip>();

		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			played.Add(new PlayedClip { clip = clip, volume = level });
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip clip) { played.Add(new PlayedClip { clip = clip, volume = level, oneShot = true }); }
	}

	public class AudioListener : Behaviour { }
}
