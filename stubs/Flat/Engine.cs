// Stand-in for the Flat engine on MonoGame: the members the game calls and nothing more. The
// statics the game reads, a 480x320-style logical screen scaled to the back buffer, and a Run that
// returns at once as MonoGame's does on Android (the launcher runs the real loop on Engine.Game).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Flat.Input;
using Flat.Physics;
using Flat.Screens;
using Flat.Sound;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flat
{
	public class Engine : Game
	{
		internal static readonly List<Assembly> StageObjectAssemblies = new List<Assembly> ();

		public static Game Game { get; set; }
		public static new ContentManager Content { get; private set; }
		public static ResourceManager ResourcesManager { get; set; }
		public static GraphicsDeviceManager DeviceManager { get; private set; }
		public static new GraphicsDevice GraphicsDevice => Game.GraphicsDevice;
		public static SpriteBatch SpriteBatch { get; private set; }
		public static ScreenManager Screens { get; private set; }
		public static SoundManager Sounds { get; private set; }
		public static InputManager Input { get; private set; }
		public static PlayerManager Players { get; private set; }
		public static StoryEventManager StoryEvents { get; private set; }
		public static PhysicsManager Physics { get; private set; }
		public static CameraManager Cameras { get; private set; }
		public static bool Paused { get; set; }
		public static int ScreenWidth { get; set; } = 480;
		public static int ScreenHeight { get; set; } = 320;
		public static int PlayerViewWidth { get; set; }
		public static int PlayerViewHeight { get; set; }

		/// <summary>Logical screen to back buffer.</summary>
		public static Vector2 Scale => new Vector2 (GraphicsDevice.Viewport.Width / (float) ScreenWidth, GraphicsDevice.Viewport.Height / (float) ScreenHeight);

		public Engine ()
		{
			DeviceManager = new GraphicsDeviceManager (this);
			base.Content = Content = new FlatContentManager (Services, "Content");
			Screens = new ScreenManager ();
			Sounds = new SoundManager ();
			Input = new InputManager ();
			Players = new PlayerManager ();
			StoryEvents = new StoryEventManager ();
			Physics = new PhysicsManager ();
			Cameras = new CameraManager ();
			IsMouseVisible = true;
		}

		/// <summary>Classes of map entities are looked up by type name in these assemblies.</summary>
		public static void AddStageObjectAssembly (Assembly assembly)
		{
			if (!StageObjectAssemblies.Contains (assembly))
				StageObjectAssemblies.Add (assembly);
		}

		internal static Type FindType (string name)
		{
			foreach (var assembly in StageObjectAssemblies)
				foreach (var type in assembly.GetTypes ())
					if (type.FullName == name || type.Name == name)
						return type;
			throw new InvalidOperationException ("No stage object type " + name);
		}

		/// <summary>As on Android, where the game view runs the loop: returns at once.</summary>
		public new void Run ()
		{
		}

		/// <summary>The window stands for the device's whole screen, so it is never made full screen.</summary>
		protected override void Initialize ()
		{
			DeviceManager.IsFullScreen = false;
			DeviceManager.ApplyChanges ();
			base.Initialize ();
		}

		protected override void LoadContent ()
		{
			SpriteBatch = new SpriteBatch (GraphicsDevice);
			base.LoadContent ();
		}

		protected override void Update (GameTime gameTime)
		{
			// Answers of activities opened for a result reach the game's activity between frames.
			Android.App.ActivityLauncher.Answer ();
			Input.Update (IsActive);
			Screens.Update (gameTime);
			base.Update (gameTime);
		}

		protected override void Draw (GameTime gameTime)
		{
			GraphicsDevice.Clear (Color.Black);
			Screens.Draw (gameTime);
			base.Draw (gameTime);
		}
	}

	/// <summary>Built content from the pipeline; the story XML is read here as a file.</summary>
	class FlatContentManager : ContentManager
	{
		public FlatContentManager (IServiceProvider services, string root) : base (services, root)
		{
		}

		public override T Load<T> (string assetName)
		{
			if (typeof (T) == typeof (StoryEventCollection))
				return (T) (object) StoryEventCollection.Read (TitleContainer.OpenStream (System.IO.Path.Combine (RootDirectory, assetName + ".xml")));
			return base.Load<T> (assetName);
		}
	}
}
