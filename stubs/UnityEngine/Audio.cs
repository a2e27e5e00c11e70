// Stand-in for the Unity engine (not Unity's code): audio sources, clips and the listener; nothing is heard.
using System;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds, from the WAV header.</summary>
		public float length { get; internal set; }

		/// <summary>Walks the RIFF chunks: length = data size / (rate * channels * bits / 8).</summary>
		internal static AudioClip FromWav(string name, string file)
		{
			byte[] b = File.ReadAllBytes(file);
			int rate = 0, channels = 0, bits = 0;
			long dataSize = -1;
			for (int pos = 12; pos + 8 <= b.Length;)
			{
				string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
				int size = BitConverter.ToInt32(b, pos + 4);
				if (id == "fmt " && pos + 24 <= b.Length)
				{
					channels = BitConverter.ToInt16(b, pos + 10);
					rate = BitConverter.ToInt32(b, pos + 12);
					bits = BitConverter.ToInt16(b, pos + 22);
				}
				else if (id == "data") { dataSize = Math.Min(size & 0xffffffffL, b.Length - pos - 8); break; }
				pos += 8 + size + (size & 1);
			}
			long bytesPerSecond = (long)rate * channels * bits / 8;
			float seconds = bytesPerSecond > 0 && dataSize > 0 ? (float)((double)dataSize / bytesPerSecond) : 0f;
			return new AudioClip { name = name, length = seconds };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		/// <summary>Seconds into the clip; advances by deltaTime each frame while playing.</summary>
		public float time;
		public bool isPlaying { get; private set; }

		/// <summary>Host view of PlayOneShot calls (they never change isPlaying).</summary>
		public int oneShotCount;
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		/// <summary>Starts from the current time (from 0 when that is past the clip's end).</summary>
		public void Play()
		{
			if (clip is null) return;
			if (time < 0 || time >= clip.length) time = 0;
			isPlaying = true;
		}
		public void Stop() { isPlaying = false; time = 0; }
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot is null) return;
			oneShotCount++;
			lastOneShot = oneShot;
			lastOneShotVolume = volumeScale;
		}

		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			if (clip is null || clip.length <= 0) { Stop(); return; }
			time += dt;
			if (time < clip.length) return;
			if (loop) time %= clip.length;
			else Stop();
		}
	}

	public class AudioListener : Behaviour { }
}
