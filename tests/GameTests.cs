/*
 * Starts the game the way Android would and drives it one frame at a time for xUnit tests,
 * injecting taps and key presses and reading the screen stack, the Settings and the captured
 * output. GameFixture clears isolated storage, then runs the activity through Create, Start and
 * Resume, and keeps the text printed during that launch in Log. Every class in the "Game"
 * collection shares one fixture, so the same game instance carries over from test to test. The
 * test classes shown call Home in their constructors to bring the game back to the main menu on
 * reset progress. Input goes through the InputManager.ReadKeyboard and ReadMouse delegates, each
 * held for one frame and cleared on the next. Private fields are read by reflection.
 */
using System;
using System.Linq;
using Android.App;
using Flat;
using Flat.Input;
using Flat.Interfaces;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPixelQuest;
using Xunit;

namespace Tests
{
	/// <summary>The game, started as its Main starts it, driven a frame at a time.</summary>
	public class GameFixture
	{
		/// <summary>
		/// Removing the user store before the first launch means no save from an earlier run is
		/// loaded, so the launch sees the first-run defaults that the launch test checks.
		/// </summary>
		public GameFixture ()
		{
			System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication ().Remove ();
			// Output returns the text written while Launch runs, so Log holds everything the first
			// launch printed, such as the session start.
			Log = TalvivikTests.Output (Launch);
		}

		public SuperPixelQuest.Activity Activity { get; private set; }
		/// <summary>
		/// Log holds only the latest launch, because Relaunch overwrites it.
		/// </summary>
		public string Log { get; private set; }

		/// <summary>Games left by Relaunch, kept from the finalizers that would pull their windows from under the new one.</summary>
		readonly System.Collections.Generic.List<Game> left = new System.Collections.Generic.List<Game> ();

		/// <summary>
		/// Leaves the game as Main does when the window closes, and starts it again. The old game
		/// stays undisposed: disposing it would close the audio the process shares.
		/// </summary>
		public void Relaunch ()
		{
			// The current game is stored before Launch replaces Engine.Game, so it is still
			// referenced after the new game takes over.
			left.Add (Engine.Game);
			Log = TalvivikTests.Output (() => {
				// Pause and then Stop on the old activity come before the new launch, all inside
				// Output, so Log shows the old session ending before the new one starts; the
				// rating test matches exactly that order.
				ActivityLauncher.Pause (Activity);
				ActivityLauncher.Stop (Activity);
				Launch ();
			});
		}

		/// <summary>
		/// Activity is assigned before the lifecycle calls so tests can later Pause and Resume the
		/// same instance; Create, Start and Resume follow Android's order.
		/// </summary>
		void Launch ()
		{
			Activity = new SuperPixelQuest.Activity ();
			ActivityLauncher.Create (Activity);
			ActivityLauncher.Start (Activity);
			ActivityLauncher.Resume (Activity);
		}

		/// <summary>
		/// Hero is read through Engine on each access, so after a relaunch or a new stage it gives
		/// the current player rather than a stale one.
		/// </summary>
		public static IPlayer Hero => Engine.Players.CurrentPlayer;

		/// <summary>
		/// Joins the act name and the event name with a colon; act "R" with event "0" gives "R:0",
		/// which tests compare against.
		/// </summary>
		public static string Level => Engine.StoryEvents.CurrentAct.Name + ":" + Engine.StoryEvents.CurrentEvent.Name;

		/// <summary>
		/// Each RunOneFrame call is one game tick, so passing 40 here runs 40 update steps.
		/// </summary>
		public void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Game.RunOneFrame ();
		}

		/// <summary>
		/// Only the last screen in the manager's list counts. Top&lt;T&gt;() is null when the list
		/// is empty or when the top screen is some other type, even if a T lies below it.
		/// </summary>
		public T Top<T> () where T : GameScreen => Engine.Screens.GetScreens ().LastOrDefault () as T;

		/// <summary>
		/// The condition is checked before every frame, and the loop ends as soon as it holds. If
		/// it never holds, the frame limit stops the loop and one last check gives the result. The
		/// condition can run up to frames + 1 times, so a condition with side effects acts that
		/// many times.
		/// </summary>
		public bool RunUntil (Func<bool> condition, int frames = 600)
		{
			for (int i = 0; i < frames && !condition (); i++)
				Frames (1);
			return condition ();
		}

		/// <summary>
		/// Fails the test when no T reaches the top within 600 frames.
		/// </summary>
		public void WaitFor<T> () where T : GameScreen => Assert.True (RunUntil (() => Top<T> () != null));

		/// <summary>The main menu on a fresh save, from wherever the last test left the game.</summary>
		public void Home ()
		{
			// Releasing all keys first keeps a key held by an earlier test from reaching the next
			// one.
			InputManager.ReadKeyboard = () => new KeyboardState ();
			// Waits until some screen is up and the top one is not a LoadingScreen, so the reset
			// below does not happen while a screen load is still under way.
			RunUntil (() => Top<GameScreen> () != null && !(Top<GameScreen> () is LoadingScreen));
			// ResetGame alone leaves these counters as they were, so the session death count and
			// the pending score upload are cleared by hand for each test.
			Settings.ResetGame ();
			Settings.SessionData.Deaths = 0;
			Settings.UploadLaterScore = false;
			// An existing main menu is kept as it is.
			if (Top<MainMenuScreen> () != null)
				return;
			// Any other stack is cleared and rebuilt as the three screens the launch test expects
			// (background, rain, main menu), loaded behind a TextLoadingScreen.
			foreach (var screen in Engine.Screens.GetScreens ())
				Engine.Screens.RemoveScreen (screen);
			Engine.Screens.Load (null, typeof (TextLoadingScreen), new BackgroundScreen ("MainMenu"), new RainEffectScreen (new Color (255, 231, 145)), new MainMenuScreen ());
			WaitFor<MainMenuScreen> ();
		}

		/// <summary>A finger down and up on the entry.</summary>
		public void Tap (MenuEntry entry) => TapAt (entry.Bounds.Center.ToVector2 ());

		public void TapAt (Vector2 point)
		{
			// Points are given in game units and multiplied by Engine.Scale to get screen pixels;
			// (100, 100) at scale 2 becomes (200, 200).
			var at = point * Engine.Scale;
			// The left button is down for one frame and up on the next, so the game sees a press
			// followed by a release at the same spot. A tap therefore costs two frames.
			InputManager.ReadMouse = () => new MouseState ((int) at.X, (int) at.Y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
			Frames (1);
			InputManager.ReadMouse = () => new MouseState ();
			Frames (1);
		}

		public void Press (Keys key)
		{
			// The key is held for exactly one frame and released on the next, the same
			// press-then-release pattern TapAt uses.
			InputManager.ReadKeyboard = () => new KeyboardState (key);
			Frames (1);
			InputManager.ReadKeyboard = () => new KeyboardState ();
			Frames (1);
		}

		/// <summary>World select, the world (R first), then the level tile.</summary>
		public void StartLevel (int tile, int world = 0)
		{
			// The world select screen is added straight on top of whatever is showing. Each tap
			// runs two frames, which must be enough for the next screen to be on top before Entry
			// reads it.
			Engine.Screens.AddScreen (new WorldSelectScreen ());
			// The world index is its entry position, 0 being R; the tile index is the level's
			// entry position on the level select.
			Tap (Entry (Top<WorldSelectScreen> (), world));
			Tap (Entry (Top<LevelSelectScreen> (), tile));
		}

		/// <summary>From the level tile to a running hero.</summary>
		public void Play (int tile, int world = 0)
		{
			StartLevel (tile, world);
			TapToStart ();
		}

		/// <summary>Once the stage is up and ready (half a second), Z starts it.</summary>
		public void TapToStart ()
		{
			// The 40 frames give the stage time to become ready; a Z pressed sooner is not relied
			// on to start it.
			WaitFor<PixelStage> ();
			Frames (40);
			Press (Keys.Z);
		}

		/// <summary>Hurty map: jumps the hurty block into the exit.</summary>
		public void JumpToTheExit ()
		{
			// Fits only the hurty layout: the jump is pressed once the hero reaches x 160, and the
			// stage must then end on the level complete screen.
			Assert.True (RunUntil (() => Hero.Position.X >= 160));
			Press (Keys.Z);
			WaitFor<LevelCompleteScreen> ();
		}

		/// <summary>The map objects of the stage on top.</summary>
		public System.Collections.Generic.IEnumerable<T> Objects<T> () => ((System.Collections.IEnumerable) Field (Top<Stage> (), "objects")).OfType<T> ();

		/// <summary>A private field of the owner, declared by its class or one it derives from.</summary>
		public static object Field (object owner, string name)
		{
			// Starts from the runtime type and walks up through base classes, because GetField
			// with NonPublic does not return private fields declared by a base class. If no class
			// in the chain declares the name, the walk reaches null and the next GetField call
			// throws.
			var type = owner.GetType ();
			while (type.GetField (name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
				type = type.BaseType;
			return type.GetField (name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue (owner);
		}

		/// <summary>
		/// Reads the menu's private _entries list, whose order is the on-screen order that tests
		/// index into.
		/// </summary>
		public System.Collections.IList Entries (GameScreen screen) => (System.Collections.IList) Field (screen, "_entries");

		/// <summary>
		/// An index outside the list throws, which fails the test.
		/// </summary>
		public MenuEntry Entry (GameScreen screen, int index) => (MenuEntry) Entries (screen) [index];
	}

	/// <summary>
	/// xUnit creates one GameFixture for every test class in the "Game" collection and runs those
	/// classes one after another, so tests never drive the single game at the same time.
	/// </summary>
	[CollectionDefinition ("Game")]
	public class GameCollection : ICollectionFixture<GameFixture>
	{
	}

	[Collection ("Game")]
	public class GameTests
	{
		readonly GameFixture game;

		/// <summary>
		/// xUnit builds a new instance for each test, so Home runs before every test here.
		/// </summary>
		public GameTests (GameFixture game)
		{
			this.game = game;
			game.Home ();
		}

		[Fact]
		public void TheFifthLaunchAsksForARatingAndYesOpensTheStore ()
		{
			// With four launches recorded, the relaunch is the fifth launch.
			Settings.AppLaunches = 4;
			game.Relaunch ();
			game.WaitFor<RateGameScreen> ();
			// Entry 0 of the rating prompt is the yes answer, and the marketplace call is expected
			// in its output.
			var output = TalvivikTests.Output (() => game.Tap (game.Entry (game.Top<RateGameScreen> (), 0)));
			Assert.Contains ("ShowMarketplace", output);
			game.WaitFor<MainMenuScreen> ();
			Assert.False (Settings.RateLater);
			// In .NET regular expressions, "." does not match a newline, so (.|\n)* lets the match
			// span the lines between the session end and the next session start.
			Assert.Matches ("onEndSession(.|\n)*onStartSession", game.Log);
		}

		[Fact]
		public void CreditsEscapeReturnsToTheMainMenu ()
		{
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 2));
			Assert.NotNull (game.Top<CreditsScreen> ());
			game.Press (Keys.Escape);
			Assert.NotNull (game.Top<MainMenuScreen> ());
		}

		[Fact]
		public void LeaderboardAndAchievementIconsConnectFirstThenShowTheirScreens ()
		{
			// After disconnecting, the first tap on entry 3 is expected only to connect. The
			// second tap on entry 3 and the tap on entry 4 then open the leaderboards and the
			// achievements, both with request code 0.
			SuperPixelQuest.SuperPixelQuest.GooglePlayClient.Disconnect ();
			var menu = game.Top<MainMenuScreen> ();
			var connecting = TalvivikTests.Output (() => game.Tap (game.Entry (menu, 3)));
			Assert.Contains ("Connected!", connecting);
			Assert.DoesNotContain ("SHOW_LEADERBOARDS", connecting);
			var output = TalvivikTests.Output (() => {
				game.Tap (game.Entry (menu, 3));
				game.Tap (game.Entry (menu, 4));
			});
			Assert.Contains ("StartActivityForResult (0): com.google.android.gms.games.SHOW_LEADERBOARDS", output);
			Assert.Contains ("StartActivityForResult (0): com.google.android.gms.games.SHOW_ACHIEVEMENTS", output);
		}

		[Fact]
		public void ACanceledSignInIsSavedAndNotAskedAgain ()
		{
			// While SignIn is "cancel", the first relaunch logs exactly one canceled sign-in and
			// stores DisableGooglePlay. The second relaunch reads that setting and makes no
			// attempt at all.
			Android.Gms.Common.Apis.GoogleApiClient.SignIn = "cancel";
			game.Relaunch ();
			// Log ends when the launch returns, so one more frame's output is added to cover
			// anything printed on the first frame.
			var first = game.Log + TalvivikTests.Output (() => game.Frames (1));
			Assert.Contains ("Not connected!", first);
			Assert.Single (System.Text.RegularExpressions.Regex.Matches (first, "sign-in canceled"));
			Assert.True (Settings.DisableGooglePlay);
			game.Relaunch ();
			var second = game.Log + TalvivikTests.Output (() => game.Frames (1));
			Assert.DoesNotContain ("Not connected!", second);
			Assert.DoesNotContain ("sign-in", second);
			Assert.True (Settings.DisableGooglePlay);
			Assert.False (SuperPixelQuest.SuperPixelQuest.GooglePlayClient.IsConnected);
			// The fixture's game lives on after this test, so the sign-in mode, the setting and
			// the connection are put back for later tests.
			Android.Gms.Common.Apis.GoogleApiClient.SignIn = null;
			Settings.DisableGooglePlay = false;
			SuperPixelQuest.SuperPixelQuest.GooglePlayClient.Connect ();
		}

		[Fact]
		public void ResetGameAsksFirstThenClearsProgress ()
		{
			// A nonzero death count shows when the reset takes effect. Opening the confirmation
			// (options entry 3) must leave it at 3, and only entry 0 of the confirmation clears
			// it.
			Settings.TotalDeaths = 3;
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 1));
			game.Tap (game.Entry (game.Top<OptionsScreen> (), 3));
			Assert.Equal (3, Settings.TotalDeaths);
			var output = TalvivikTests.Output (() => game.Tap (game.Entry (game.Top<ResetGameScreen> (), 0)));
			Assert.Contains ("TalvivikAgent: logEvent Reset_Game", output);
			Assert.Equal (0, Settings.TotalDeaths);
			Assert.True (Settings.GameReset);
		}

		[Fact]
		public void LevelSelectLocksTheBossUntilTenLevelsAreDoneAndATileStartsItsStage ()
		{
			// At nine completed levels, tapping the boss tile (14) leaves the level select on top.
			// The two Escapes back out of the level select and the world select before the tenth
			// level unlocks the boss, R:B.
			Settings.WorldRCompletedLevels = 9;
			game.StartLevel (14);
			var levels = game.Top<LevelSelectScreen> ();
			Assert.NotNull (levels);
			game.Press (Keys.Escape);
			game.Press (Keys.Escape);
			Settings.WorldRCompletedLevels = 10;
			game.StartLevel (14);
			game.WaitFor<PixelStage> ();
			Assert.Equal ("R:B", GameFixture.Level);
		}

		[Fact]
		public void LeavingAStageSavesAndComingBackAddsOnePauseScreen ()
		{
			// The stage is opened without pressing Z, so the hero is not yet running when the
			// activity pauses.
			game.StartLevel (2);
			game.WaitFor<PixelStage> ();
			game.Frames (5);
			// The value is set after the stage is up, so it can only have been saved if the pause
			// below wrote it.
			Settings.WorldBCompletedLevels = 7;
			ActivityLauncher.Pause (game.Activity);
			Assert.True (Engine.Paused);
			// Two Resume calls in a row still have to leave exactly one pause screen on the stack.
			ActivityLauncher.Resume (game.Activity);
			ActivityLauncher.Resume (game.Activity);
			game.Frames (2);
			Assert.Single (Engine.Screens.GetScreens ().OfType<PauseScreen> ());
			// The value is zeroed in memory first, so reading 7 after Load proves it came from the
			// save made on pause.
			Settings.WorldBCompletedLevels = 0;
			Settings.Load ();
			Assert.Equal (7, Settings.WorldBCompletedLevels);
		}

		[Fact]
		public void LaunchStartsTheSessionConnectsAndShowsTheMainMenuOnFirstRunDefaults ()
		{
			// Log holds the latest launch, which may be the first launch or a relaunch from an
			// earlier test; either way it has to include the session start.
			Assert.Contains ("TalvivikAgent: onStartSession", game.Log);
			Assert.True (SuperPixelQuest.SuperPixelQuest.GooglePlayClient.IsConnected);
			Assert.Equal (15f, Settings.Speed);
			Assert.NotEqual (Guid.Empty, Settings.SessionData.SessionId);
			Assert.Equal (new [] { "BackgroundScreen", "RainEffectScreen", "MainMenuScreen" }, Engine.Screens.GetScreens ().Select (s => s.GetType ().Name));
		}

		[Fact]
		public void OptionsToggleByTapAndEscapeSavesThem ()
		{
			// Main menu entry 1 opens the options, where entries 0, 1 and 2 switch music muting,
			// effects muting and tap-to-start.
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 1));
			var options = game.Top<OptionsScreen> ();
			Assert.NotNull (options);
			int launches = Settings.AppLaunches;
			for (int i = 0; i < 3; i++)
				game.Tap (game.Entry (options, i));
			Assert.True (Settings.IsMusicMuted && Settings.AreEffectsMuted && Settings.DisableTapToStart);
			game.Press (Keys.Escape);
			Assert.NotNull (game.Top<MainMenuScreen> ());
			// The three flags are cleared in memory before Load, so seeing them true again proves
			// Escape saved them.
			Settings.IsMusicMuted = Settings.AreEffectsMuted = Settings.DisableTapToStart = false;
			Settings.Load ();
			Assert.True (Settings.IsMusicMuted && Settings.AreEffectsMuted && Settings.DisableTapToStart);
			Assert.Equal (launches + 1, Settings.AppLaunches);
			// The flags are cleared, the media player unmuted and the result saved, so later tests
			// in the shared game do not start muted.
			Settings.IsMusicMuted = Settings.AreEffectsMuted = Settings.DisableTapToStart = false;
			MediaPlayer.IsMuted = false;
			Settings.Save ();
		}

		[Fact]
		public void ContinueOpensWorldSelectWhereOnlyRedIsOpenUntilRedIsComplete ()
		{
			// One death and one completed level mark the save as started. Entry 0 is then expected
			// to open the world select rather than the story that a fresh save gets in the
			// new-game test.
			Settings.TotalDeaths = 1;
			Settings.CompletedLevels = 1;
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 2));
			game.Press (Keys.Escape);
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 0));
			var worlds = game.Top<WorldSelectScreen> ();
			// World 1 is still locked, so the tap must leave this same world select on top. World
			// 0 then opens its level select.
			game.Tap (game.Entry (worlds, 1));
			Assert.Same (worlds, game.Top<GameScreen> ());
			game.Tap (game.Entry (worlds, 0));
			Assert.NotNull (game.Top<LevelSelectScreen> ());
		}

		[Fact]
		public void PageIconFallsBackToTheWebPageWhenNoAppTakesTheProfile ()
		{
			// Entry 5 is the page icon. The expected output is a VIEW intent for the web address,
			// the result when no app takes the profile.
			var output = TalvivikTests.Output (() => game.Tap (game.Entry (game.Top<MainMenuScreen> (), 5)));
			Assert.Contains ("StartActivity: android.intent.action.VIEW http://facebook.com/examplegamepage", output);
		}
	
		[Fact]
		public void NewGameTellsTheStoryThenStartsTheFirstStageWhichWaitsForZ ()
		{
			// Home has reset the save, so entry 0 begins a new game with the story text.
			game.Tap (game.Entry (game.Top<MainMenuScreen> (), 0));
			game.WaitFor<StoryTextScreen> ();
			game.Frames (40);
			game.Press (Keys.Z);
			game.WaitFor<PixelStage> ();
			Assert.Equal ("R:0", GameFixture.Level);
			game.Frames (40);
			// The hero must not move in the 20 frames after the stage is ready until Z is pressed,
			// and then must be further right 60 frames later.
			var hero = GameFixture.Hero.Position;
			game.Frames (20);
			Assert.Equal (hero, GameFixture.Hero.Position);
			game.Press (Keys.Z);
			game.Frames (60);
			Assert.True (GameFixture.Hero.Position.X > hero.X);
			game.Press (Keys.Escape);
			game.WaitFor<PauseScreen> ();
			// Entry 3 of the pause screen leaves the stage for the main menu.
			game.Tap (game.Entry (game.Top<PauseScreen> (), 3));
			game.WaitFor<MainMenuScreen> ();
		}
	}
}
