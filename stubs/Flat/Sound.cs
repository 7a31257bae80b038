// Stand-in for Flat's sounds: named effects and looping music from WAV files (Content/Sounds),
// loaded with SoundEffect.FromFile; music follows MediaPlayer.IsMuted as the game sets it.
using System.Collections.Generic;
using System.IO;
using Flat.Interfaces;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Flat.Interfaces
{
	public interface ISound
	{
		void Play ();
	}
}

namespace Flat.Sound
{
	public class SoundManager
	{
		readonly Dictionary<string, ISound> sounds = new Dictionary<string, ISound> ();

		/// <summary>The first sound added under a name stays.</summary>
		public void Add (ISound sound, string name)
		{
			if (!sounds.ContainsKey (name))
				sounds [name] = sound;
		}

		public ISound Get (string name) => sounds [name];

		/// <summary>Pauses the playing music.</summary>
		public void Pause ()
		{
			foreach (var sound in sounds.Values)
				if (sound is SimpleMusic music && music.IsPlaying && !music.IsPaused)
					music.Pause ();
		}

		public void Resume ()
		{
			foreach (var sound in sounds.Values)
				if (sound is SimpleMusic music && music.IsPaused)
					music.Resume ();
		}
	}

	public class SimpleSoundEffect : ISound
	{
		readonly string name;
		SoundEffect effect;

		public SimpleSoundEffect (string name)
		{
			this.name = name;
		}

		internal static SoundEffect Open (string name) => SoundEffect.FromFile (Path.Combine (System.AppContext.BaseDirectory, Engine.Content.RootDirectory, "Sounds", name + ".wav"));

		public void Play ()
		{
			(effect ??= Open (name)).Play ();
		}
	}

	public class SimpleMusic : ISound
	{
		readonly string name;
		readonly bool loop;
		SoundEffectInstance instance;

		public SimpleMusic (string name, bool loop)
		{
			this.name = name;
			this.loop = loop;
		}

		public bool IsPlaying => instance != null && instance.State != SoundState.Stopped;
		public bool IsPaused => instance != null && instance.State == SoundState.Paused;

		public void Play ()
		{
			instance ??= SimpleSoundEffect.Open (name).CreateInstance ();
			instance.IsLooped = loop;
			instance.Volume = MediaPlayer.IsMuted ? 0 : 1;
			instance.Play ();
		}

		public void Pause () => instance?.Pause ();

		public void Resume ()
		{
			if (instance == null)
				return;
			instance.Volume = MediaPlayer.IsMuted ? 0 : 1;
			instance.Resume ();
		}
	}
}
