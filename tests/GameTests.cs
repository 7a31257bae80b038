using System;
using System.Linq;
using Android.App;
using Flat;
using Flat.Input;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperPixelQuest;
using Xunit;

namespace Tests
{
	/// <summary>The game, started as its Main starts it, driven a frame at a time.</summary>
	public class GameFixture
	{
		public GameFixture ()
		{
			System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication ().Remove ();
			Activity = new SuperPixelQuest.Activity ();
			Log = TalvivikTests.Output (() => {
				ActivityLauncher.Create (Activity);
				ActivityLauncher.Start (Activity);
				ActivityLauncher.Resume (Activity);
			});
		}

		public SuperPixelQuest.Activity Activity { get; }
		public string Log { get; }

		public void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Game.RunOneFrame ();
		}

		public T Top<T> () where T : GameScreen => Engine.Screens.GetScreens ().LastOrDefault () as T;

		public void WaitFor<T> () where T : GameScreen
		{
			for (int i = 0; i < 600 && Top<T> () == null; i++)
				Frames (1);
			Assert.NotNull (Top<T> ());
		}

		/// <summary>A finger down and up on the entry.</summary>
		public void Tap (MenuEntry entry)
		{
			var at = entry.Bounds.Center.ToVector2 () * Engine.Scale;
			InputManager.ReadMouse = () => new MouseState ((int) at.X, (int) at.Y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
			Frames (1);
			InputManager.ReadMouse = () => new MouseState ();
			Frames (1);
		}

		public void Press (Keys key)
		{
			InputManager.ReadKeyboard = () => new KeyboardState (key);
			Frames (1);
			InputManager.ReadKeyboard = () => new KeyboardState ();
			Frames (1);
		}

		public MenuEntry Entry (GameScreen screen, int index)
		{
			var list = (System.Collections.IList) screen.GetType ().GetField ("_entries", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue (screen);
			return (MenuEntry) list [index];
		}
	}

	[CollectionDefinition ("Game")]
	public class GameCollection : ICollectionFixture<GameFixture>
	{
	}

	[Collection ("Game")]
	public class GameTests
	{
		readonly GameFixture game;

		public GameTests (GameFixture game)
		{
			this.game = game;
			game.WaitFor<MainMenuScreen> ();
		}

		[Fact]
		public void LaunchStartsTheSessionConnectsAndShowsTheMainMenuOnFirstRunDefaults ()
		{
			Assert.Contains ("TalvivikAgent: onStartSession", game.Log);
			Assert.True (SuperPixelQuest.SuperPixelQuest.GooglePlayClient.IsConnected);
			Assert.Equal (15f, Settings.Speed);
			Assert.Equal (new [] { "BackgroundScreen", "RainEffectScreen", "MainMenuScreen" }, Engine.Screens.GetScreens ().Select (s => s.GetType ().Name));
		}

		[Fact]
		public void OptionsToggleByTapAndEscapeSavesThem ()
		{
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 1));
			var options = game.Top<OptionsScreen> ();
			Assert.NotNull (options);
			bool effects = Settings.AreEffectsMuted;
			game.Tap (game.Entry (options, 1));
			Assert.Equal (!effects, Settings.AreEffectsMuted);
			game.Press (Keys.Escape);
			Assert.NotNull (game.Top<MainMenuScreen> ());
			Settings.AreEffectsMuted = effects;
			Settings.Load ();
			Assert.Equal (!effects, Settings.AreEffectsMuted);
			Assert.Equal (2, Settings.AppLaunches);
			Settings.AreEffectsMuted = effects;
			Settings.Save ();
		}

		[Fact]
		public void WorldSelectOpensOnlyRedUntilRedIsComplete ()
		{
			Settings.TotalDeaths = 1;
			Settings.CompletedLevels = 1;
			Engine.Screens.AddScreen (new WorldSelectScreen ());
			var worlds = game.Top<WorldSelectScreen> ();
			game.Tap (game.Entry (worlds, 1));
			Assert.Same (worlds, game.Top<GameScreen> ());
			game.Tap (game.Entry (worlds, 0));
			var levels = game.Top<LevelSelectScreen> ();
			Assert.NotNull (levels);
			game.Press (Keys.Escape);
			game.Press (Keys.Escape);
			Assert.NotNull (game.Top<MainMenuScreen> ());
			Settings.TotalDeaths = 0;
			Settings.CompletedLevels = 0;
		}

		[Fact]
		public void PageIconFallsBackToTheWebPageWhenNoAppTakesTheProfile ()
		{
			var output = TalvivikTests.Output (() => game.Tap (game.Entry (game.Top<MainMenuScreen> (), 5)));
			Assert.Contains ("StartActivity: android.intent.action.VIEW http://facebook.com/examplegamepage", output);
		}
	
		[Fact]
		public void NewGameTellsTheStoryThenStartsTheFirstStageWhichWaitsForZ ()
		{
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 0));
			game.WaitFor<StoryTextScreen> ();
			game.Frames (40);
			game.Press (Keys.Z);
			game.WaitFor<PixelStage> ();
			Assert.Equal ("R:0", Engine.StoryEvents.CurrentAct.Name + ":" + Engine.StoryEvents.CurrentEvent.Name);
			game.Frames (40);
			var hero = Engine.Players.CurrentPlayer.Position;
			game.Frames (20);
			Assert.Equal (hero, Engine.Players.CurrentPlayer.Position);
			game.Press (Keys.Z);
			game.Frames (60);
			Assert.True (Engine.Players.CurrentPlayer.Position.X > hero.X);
			game.Press (Keys.Escape);
			game.WaitFor<PauseScreen> ();
			game.Tap (game.Entry (game.Top<PauseScreen> (), 3));
			game.WaitFor<MainMenuScreen> ();
		}
	}
}
