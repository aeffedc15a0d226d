// Stand-in for Unity's audio: AudioSource and UnityEngine.Audio's mixer, groups and their exposed
// parameters. They keep their fields and play state; nothing is heard.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float time;
		public AudioMixerGroup outputAudioMixerGroup;

		/// <summary>Set by Play and cleared by Stop or Pause: a placeholder clip has no length, so it plays until stopped.</summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void PlayDelayed(float delay) { Play(); }

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		public void Pause() { isPlaying = false; }
	}
}

namespace UnityEngine.Audio
{
	/// <summary>A mixer: its groups, named by path ("Master/Bgm"), and its exposed parameters.</summary>
	public class AudioMixer : Object
	{
		readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

		/// <summary>For the host, in place of the mixer asset: the groups' paths, e.g. "Master", "Master/Bgm".</summary>
		public AudioMixer(string name, params string[] groupPaths)
		{
			this.name = name;
			foreach (string p in groupPaths) m_Groups.Add(new AudioMixerGroup(this, p));
		}

		/// <summary>The groups whose path holds subPath, in the mixer's order.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return m_Groups.Where(g => g.m_Path.Contains(subPath)).ToArray();
		}

		public bool SetFloat(string name, float value)
		{
			m_Values[name] = value;
			return true;
		}

		/// <summary>False (and 0) for a parameter that was never set.</summary>
		public bool GetFloat(string name, out float value)
		{
			return m_Values.TryGetValue(name, out value);
		}
	}

	public class AudioMixerGroup : Object
	{
		internal readonly string m_Path;

		internal AudioMixerGroup(AudioMixer mixer, string path)
		{
			audioMixer = mixer;
			m_Path = path;
			name = path.Substring(path.LastIndexOf('/') + 1);
		}

		public AudioMixer audioMixer { get; private set; }
	}
}
