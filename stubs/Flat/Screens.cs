// Stand-in for Flat's screen manager: a stack of screens, the top one taking input, screens under a
// full (not popup) screen hidden, and Load through a loading screen that stays up at least a moment.
using System;
using System.Collections.Generic;
using System.Linq;
using Flat.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flat.Screens
{
	public enum ScreenState
	{
		Active,
		Hidden,
	}

	public abstract class GameScreen
	{
		bool otherScreenHasFocus;

		public bool IsPopup { get; protected set; }
		public TimeSpan TransitionOnTime { get; protected set; }
		public TimeSpan TransitionOffTime { get; protected set; }
		public ScreenState ScreenState { get; private set; }
		public bool IsExiting { get; internal set; }
		public bool IsActive => !otherScreenHasFocus && ScreenState == ScreenState.Active;
		/// <summary>
		/// TransitionAlpha is fixed at 255 in this stub, so a screen is always fully opaque, and
		/// TransitionOnTime and TransitionOffTime have no effect.
		/// </summary>
		public byte TransitionAlpha => 255;

		public virtual void LoadContent () { }
		public virtual void UnloadContent () { }
		public virtual void HandleInput (InputManager input) { }
		public virtual void Draw (GameTime gameTime) { }

		public virtual void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			this.otherScreenHasFocus = otherScreenHasFocus;
			ScreenState = coveredByOtherScreen ? ScreenState.Hidden : ScreenState.Active;
		}

		public void ExitScreen ()
		{
			Engine.Screens.RemoveScreen (this);
		}
	}

	/// <summary>A tap or mouse click inside Bounds selects the entry.</summary>
	public abstract class MenuEntry
	{
		readonly Action selectAction;

		protected MenuEntry ()
		{
		}

		protected MenuEntry (Action selectAction)
		{
			this.selectAction = selectAction;
		}

		public Rectangle Bounds { get; set; }

		public abstract void Draw (GameTime gameTime, bool isSelected, byte alpha);

		public virtual void HandleInput ()
		{
			if (Engine.Input.IsTouchTap () && Bounds.Contains (Engine.Input.CurrentMultiTouchState [0].Position))
				Select ();
		}

		public virtual void Select ()
		{
			selectAction?.Invoke ();
		}
	}

	/// <summary>Shown while the screens before it go and the next ones load; stays up at least MinimumTime.</summary>
	public class LoadingScreen : GameScreen
	{
		public static readonly TimeSpan MinimumTime = TimeSpan.FromSeconds (1);

		internal GameScreen[] ScreensToLoad;
		TimeSpan shownAt = TimeSpan.MinValue;

		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			if (shownAt == TimeSpan.MinValue)
				shownAt = gameTime.TotalGameTime;
			if (IsExiting || gameTime.TotalGameTime - shownAt < MinimumTime)
				return;
			Engine.Screens.RemoveScreen (this);
			foreach (var screen in ScreensToLoad)
				Engine.Screens.AddScreen (screen);
			Engine.Screens.DoneLoading = true;
		}
	}

	/// <summary>A full-screen picture, Graphics/{name}, never covered.</summary>
	public class BackgroundScreen : GameScreen
	{
		readonly string name;
		Texture2D texture;

		public BackgroundScreen (string name)
		{
			this.name = name;
		}

		public override void LoadContent ()
		{
			texture = Engine.Content.Load<Texture2D> ("Graphics/" + name);
		}

		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, false);
		}

		public override void Draw (GameTime gameTime)
		{
			Engine.SpriteBatch.Draw (texture, new Rectangle (0, 0, Engine.ScreenWidth, Engine.ScreenHeight), Color.White);
		}
	}

	public class ScreenManager
	{
		readonly List<GameScreen> screens = new List<GameScreen> ();

		public bool DoneLoading { get; internal set; } = true;

		public GameScreen[] GetScreens () => screens.ToArray ();

		public void AddScreen (GameScreen screen)
		{
			screen.IsExiting = false;
			screen.LoadContent ();
			screens.Add (screen);
		}

		public void RemoveScreen (GameScreen screen)
		{
			if (!screens.Remove (screen))
				return;
			screen.IsExiting = true;
			screen.UnloadContent ();
		}

		/// <summary>Removes every screen, shows the loading screen, then adds the given screens.</summary>
		public void Load (PlayerIndex? controllingPlayer, Type loadingScreenType, params GameScreen[] screensToLoad)
		{
			// The controllingPlayer argument is ignored in this stub.
			foreach (var screen in GetScreens ())
				RemoveScreen (screen);
			var loading = (LoadingScreen) Activator.CreateInstance (loadingScreenType);
			loading.ScreensToLoad = screensToLoad;
			DoneLoading = false;
			AddScreen (loading);
		}

		/// <summary>Leaves the current stage: its players go.</summary>
		public void Exit ()
		{
			foreach (var player in Engine.Players.All)
				player.ExitStage ();
		}

		internal void Update (GameTime gameTime)
		{
			bool otherScreenHasFocus = !Engine.Game.IsActive;
			bool covered = false;
			var current = GetScreens ();
			for (int i = current.Length - 1; i >= 0; i--) {
				var screen = current [i];
				if (!screens.Contains (screen))
					continue;
				screen.Update (gameTime, otherScreenHasFocus, covered);
				if (!screen.IsExiting && screens.Contains (screen) && !otherScreenHasFocus) {
					screen.HandleInput (Engine.Input);
					otherScreenHasFocus = true;
				}
				if (!screen.IsPopup)
					covered = true;
			}
		}

		internal void Draw (GameTime gameTime)
		{
			var scale = Matrix.CreateScale (Engine.Scale.X, Engine.Scale.Y, 1);
			foreach (var screen in GetScreens ()) {
				if (screen.ScreenState == ScreenState.Hidden)
					continue;
				if (screen is Stage) {
					screen.Draw (gameTime);
					continue;
				}
				Engine.SpriteBatch.Begin (SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, scale);
				screen.Draw (gameTime);
				Engine.SpriteBatch.End ();
			}
		}
	}
}
