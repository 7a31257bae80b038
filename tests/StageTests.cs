/*
 * Plays real stages through GameFixture and checks the hero's movement, deaths, ads, level and
 * world completion, achievements, enemies, blocks and trials. Both classes belong to the shared
 * "Game" collection and call Home before each test. PlayTests also marks worlds R, G and B
 * complete so their stages can be opened. Tests choose a stage by world and tile index, find map
 * objects with Objects<T>, and read private lists such as drops and bullets by reflection. Their
 * assertions cover positions and velocities (Y grows downward, so a smaller Y is higher), Settings
 * values, and lines from the captured output.
 */
using System;
using System.Collections;
using System.Linq;
using Flat;
using Flat.Input;
using Flat.Objects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperPixelQuest;
using Xunit;

namespace Tests
{
	/// <summary>Stages played on the shared maps: Run (R:0, R:3...), Hurty (R:1, R:4...) and Wall (R:2, R:5...).</summary>
	[Collection ("Game")]
	public class StageTests
	{
		readonly GameFixture game;

		public StageTests (GameFixture game)
		{
			this.game = game;
			game.Home ();
		}

		/// <summary>Jumps with Z held for the frames given; how high the hero rose.</summary>
		float Jump (int held)
		{
			// Starts with top equal to the ground Y. Because Y grows downward, the smallest Y seen
			// is the peak, and ground - top is the height reached.
			float ground = GameFixture.Hero.Position.Y, top = ground;
			InputManager.ReadKeyboard = () => new KeyboardState (Keys.Z);
			// The loop runs at least held + 1 frames, even while Y still equals the ground at the
			// start. After that it runs until the hero is back at the starting Y, or stops at 150
			// frames if he lands at another height. With held = 1, Z is down for frame 0 and
			// released before frame 1.
			for (int i = 0; i < 150 && (i <= held || GameFixture.Hero.Position.Y != ground); i++) {
				if (i == held)
					InputManager.ReadKeyboard = () => new KeyboardState ();
				game.Frames (1);
				top = Math.Min (top, GameFixture.Hero.Position.Y);
			}
			return ground - top;
		}

		[Fact]
		public void AHeldJumpGoesHigherThanATap ()
		{
			game.Play (0);
			// Waiting until x 48 puts the hero on open ground before the tap jump. That jump must
			// clear 40, and a 20-frame hold must go more than 10 higher.
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X >= 48));
			float tap = Jump (1);
			Assert.True (tap > 40);
			Assert.True (Jump (20) > tap + 10);
		}

		[Fact]
		public void TheHeroSticksToAWallAndJumpsOffToTheOther ()
		{
			game.Play (2);
			// On the Wall map, the jump at x 258 should carry the hero to x 304, where a
			// horizontal velocity of 0 means he is stuck to the wall.
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X >= 258));
			game.Press (Keys.Z);
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X == 304 && GameFixture.Hero.Velocity.X == 0, 60));
			float y = GameFixture.Hero.Position.Y;
			// Press runs two frames, after which the hero must already be moving left and higher
			// than where he stuck. He must reach the other wall at x 256 still above that height.
			game.Press (Keys.Z);
			Assert.True (GameFixture.Hero.Velocity.X < 0 && GameFixture.Hero.Position.Y < y);
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X == 256, 60));
			Assert.True (GameFixture.Hero.Position.Y < y);
		}

		[Fact]
		public void ThePauseButtonAndEscapeStopTheHeroAndOfferResumeOptionsWithoutResetAndWorld ()
		{
			game.Play (0);
			game.Frames (30);
			// PauseButton is a MenuEntry, so Tap presses its center. The hero's x must then stay
			// the same for 10 frames.
			game.Tap (PixelStage.PauseButton);
			var pause = game.Top<PauseScreen> ();
			var x = GameFixture.Hero.Position.X;
			game.Frames (10);
			Assert.Equal (x, GameFixture.Hero.Position.X);
			game.Tap (game.Entry (pause, 1));
			// Options opened from the pause screen has four entries; the main menu's options has a
			// reset entry at index 3, which this list is expected to lack.
			Assert.Equal (4, game.Entries (game.Top<OptionsScreen> ()).Count);
			game.Press (Keys.Escape);
			// Entry 0 resumes, and Escape opens the pause screen again. Entry 2 there leaves for
			// the level select.
			game.Tap (game.Entry (pause, 0));
			Assert.False (Engine.Paused);
			game.Frames (10);
			Assert.True (GameFixture.Hero.Position.X > x);
			game.Press (Keys.Escape);
			game.Tap (game.Entry (game.Top<PauseScreen> (), 2));
			game.WaitFor<LevelSelectScreen> ();
		}

		[Fact]
		public void AHurtyBlockKillsCountsTheDeathAndRestartsTheStage ()
		{
			// On the Hurty map with no input, the hero runs into the hurty block and dies.
			game.Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.Contains ("TalvivikAgent: logEvent Death", output);
			// Home zeroed the session deaths and reset the save, so each count here is exactly 1
			// after the single death.
			Assert.Equal (1, Settings.SessionData.Deaths);
			Assert.Equal (1, Settings.GetLevelDeathCount ("R:1"));
			game.TapToStart ();
			game.JumpToTheExit ();
			Assert.Equal (1, GameFixture.Hero.DeathsThisStage);
			Assert.Equal (1, Settings.TotalDeaths);
		}

		[Fact]
		public void EveryFifthDeathShowsAnAdUnlessAnAdFreeDeathIsLeft ()
		{
			// With four session deaths already, this death is the fifth. A LastAdShown of MinValue
			// means no recent ad holds the ad back, and no ad-free deaths are left.
			Settings.SessionData.Deaths = 4;
			Settings.LastAdShown = DateTime.MinValue;
			Settings.DisableAdsCount = 0;
			game.Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathAdScreen> ());
			output += TalvivikTests.Output (() => game.WaitFor<PixelStage> ());
			Assert.Contains ("TalvivikAds: displayAd Death Ad", output);
			// The ad must stamp LastAdShown with the current time, so it falls within the last
			// minute.
			Assert.True (DateTime.Now - Settings.LastAdShown < TimeSpan.FromMinutes (1));

			// This death is the tenth, but the one ad-free death left replaces the ad with the
			// plain death screen and uses up the count.
			Settings.SessionData.Deaths = 9;
			Settings.LastAdShown = DateTime.MinValue;
			Settings.DisableAdsCount = 1;
			game.TapToStart ();
			game.WaitFor<DeathScreen> ();
			Assert.Equal (0, Settings.DisableAdsCount);

			Device.TalvivikSdk.NoFill = true;
			try {
				Settings.SessionData.Deaths = 14;
				game.TapToStart ();
				game.WaitFor<DeathAdScreen> ();
				// The ad screen's private _text array is read, and its first line must become the
				// no-ad message.
				var text = (string []) GameFixture.Field (game.Top<DeathAdScreen> (), "_text");
				Assert.True (game.RunUntil (() => text [0] == "Lucky you! No ad found."));
				game.WaitFor<PixelStage> ();
			} finally {
				Device.TalvivikSdk.NoFill = false;
			}
		}

		[Fact]
		public void TheTenthDeathOnAStageOffersTheSkipPromptOnce ()
		{
			// The prompt flag is cleared so the prompt can appear in this test.
			Settings.SkippedLevelPrompt = false;
			game.Play (1);
			// Setting the stage's deaths to 9 makes the coming death the tenth.
			GameFixture.Hero.DeathsThisStage = 9;
			game.WaitFor<DeathScreen> ();
			game.WaitFor<SkipScreen> ();
			Assert.True (Settings.SkippedLevelPrompt);
			Assert.True (Engine.Paused);
			// The skip prompt pauses the engine, and entry 0 dismisses it and unpauses.
			game.Tap (game.Entry (game.Top<SkipScreen> (), 0));
			Assert.False (Engine.Paused);
			// Another tenth death must not bring the prompt back, because SkippedLevelPrompt is
			// now true. The five frames give a prompt time to appear if it were going to.
			GameFixture.Hero.DeathsThisStage = 9;
			game.TapToStart ();
			game.WaitFor<DeathScreen> ();
			game.WaitFor<PixelStage> ();
			game.Frames (5);
			Assert.Null (game.Top<SkipScreen> ());
		}

		[Fact]
		public void TheExitRecordsTheLevelAndItsPopupSharesShowsTheLeaderboardAndGoesNext ()
		{
			// The Run map needs no input: the hero runs into the exit with no deaths.
			game.Play (0);
			var output = TalvivikTests.Output (() => game.WaitFor<LevelCompleteScreen> ());
			Assert.True (Settings.GetCompleted ("R:0"));
			Assert.Equal (1, Settings.CompletedLevels);
			Assert.Equal (0, Settings.GetLevelDeathCount ("R:0"));
			Assert.Contains ("TalvivikAgent: logEvent Level_Completed {Name=R:0, Deaths=0}", output);
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_AA", output);
			var popup = game.Top<LevelCompleteScreen> ();
			output = TalvivikTests.Output (() => {
				// Entry 2 shares, shown as a tweet intent with URL-encoded text. Entry 3 opens the
				// stage's leaderboard, and entry 0 goes on to the next stage, R:1.
				game.Tap (game.Entry (popup, 2));
				game.Tap (game.Entry (popup, 3));
			});
			Assert.Contains ("StartActivity: android.intent.action.VIEW https://twitter.com/intent/tweet?source=webclient&text=I%20beat%20R0%20without%20dying!%20http%3A%2F%2Fbit.ly", output);
			Assert.Contains ("SHOW_LEADERBOARD YOUR_PLAY_GAMES_ID_Cw", output);
			game.Tap (game.Entry (popup, 0));
			game.WaitFor<PixelStage> ();
			Assert.Equal ("R:1", GameFixture.Level);
		}

		[Fact]
		public void NextBeforeALockedBossSaysTheHeroIsNotStrongEnough ()
		{
			// Tile 13 has the Hurty layout (13 = 1 + 3 × 4 in the R:1, R:4... run), so
			// JumpToTheExit finishes it. With fewer than ten levels done, Next from its popup
			// leads to the locked boss.
			game.Play (13);
			game.JumpToTheExit ();
			game.Tap (game.Entry (game.Top<LevelCompleteScreen> (), 0));
			game.WaitFor<UnlockBossScreen> ();
		}

		[Fact]
		public void BeatingTheRedBossCompletesTheWorldAndOpensGreen ()
		{
			// Ten completed levels unlock the boss on tile 14, which completes with no input.
			Settings.WorldRCompletedLevels = 10;
			game.Play (14);
			var output = TalvivikTests.Output (() => game.WaitFor<LevelCompleteScreen> ());
			Assert.True (Settings.WorldRComplete);
			Assert.Contains ("TalvivikAgent: logEvent World_Completed {Name=R, Deaths=0}", output);
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_AQ", output);
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_Bg", output);
			Assert.Contains ("Play Games: submit score 0 to YOUR_PLAY_GAMES_ID_Cw", output);
			// Next after the boss tells the story of act G. World 1 (G) is then expected to open
			// its level select instead of being refused.
			game.Tap (game.Entry (game.Top<LevelCompleteScreen> (), 0));
			game.WaitFor<StoryTextScreen> ();
			Assert.Equal ("G", Engine.StoryEvents.CurrentAct.Name);
			Engine.Screens.AddScreen (new WorldSelectScreen ());
			game.Tap (game.Entry (game.Top<WorldSelectScreen> (), 1));
			Assert.NotNull (game.Top<LevelSelectScreen> ());
		}

		[Fact]
		public void TheLastWorldEndsWithTheFinalChoiceAndTheFinalScreen ()
		{
			// World index 3 opens only once B is complete. This stage has the hurty layout, so
			// JumpToTheExit ends it.
			Settings.WorldBComplete = true;
			game.Play (4, 3);
			// One stage death makes the submitted score 1.
			GameFixture.Hero.DeathsThisStage = 1;
			Assert.Contains ("Play Games: submit score 1 to YOUR_PLAY_GAMES_ID_EA", TalvivikTests.Output (game.JumpToTheExit));
			Assert.True (Settings.WorldAComplete);
			game.Tap (game.Entry (game.Top<LevelCompleteScreen> (), 0));
			game.WaitFor<FinalChoiceScreen> ();
			game.Tap (game.Entry (game.Top<FinalChoiceScreen> (), 0));
			game.WaitFor<FinalScreen> ();
			Assert.Equal (ColorChoice.Red, SuperPixelQuest.SuperPixelQuest.FinalChoice);
			// Each check taps (100, 100), which takes two frames, until the story screen is on
			// top. Up to 301 taps are allowed.
			Assert.True (game.RunUntil (() => {
				game.TapAt (new Vector2 (100, 100));
				return game.Top<StoryTextScreen> () != null;
			}, 300));
			Assert.Equal ("TRIALS", Engine.StoryEvents.CurrentAct.Name);
			// Loading the settings again resubmits the saved score for this leaderboard.
			Assert.Contains ("Play Games: submit score 1 to YOUR_PLAY_GAMES_ID_EA", TalvivikTests.Output (Settings.Load));
		}

		[Fact]
		public void UnlocksWaitForPlayGamesAndAreSentAgainOnTheNextLoad ()
		{
			var client = SuperPixelQuest.SuperPixelQuest.GooglePlayClient;
			// With Play Games disconnected, the unlock earned by this death has to wait. It is
			// expected in AchievementsUnlocked, not in the output.
			client.Disconnect ();
			Settings.TotalDeaths = 1000;
			game.Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.DoesNotContain ("unlock achievement", output);
			Assert.Contains ("4f663cc2563d8a74c6000062", Settings.AchievementsUnlocked);
			client.Connect ();
			// After reconnecting, a Save and then a Load must send the stored unlock.
			Settings.Save ();
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_BA", TalvivikTests.Output (Settings.Load));
		}

		[Fact]
		public void TheBannerShowsForASecondAtAThousandDeaths ()
		{
			// A starting total of 1000 deaths earns this unlock on the next death.
			Settings.TotalDeaths = 1000;
			game.Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_BA", output);
			Assert.True (SuperPixelQuest.SuperPixelQuest.AchievementUnlocked);
			// The banner flag must be down again 70 frames after the unlock.
			game.Frames (70);
			Assert.False (SuperPixelQuest.SuperPixelQuest.AchievementUnlocked);
			// At 10000 deaths, the next death brings the other unlock, and the one already earned
			// is not sent again.
			Settings.TotalDeaths = 10000;
			game.TapToStart ();
			output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_Cg", output);
			Assert.DoesNotContain ("YOUR_PLAY_GAMES_ID_BA", output);
		}
	}

	/// <summary>The enemies and blocks in play (G:0 Pixel, G:1 SmartPixel, G:2 FallyBlock, B:0 ShooteyPixel, B:1 PowerSource, 0:3 FinalPowerSource), and the trials.</summary>
	[Collection ("Game")]
	public class PlayTests
	{
		readonly GameFixture game;

		public PlayTests (GameFixture game)
		{
			this.game = game;
			game.Home ();
			// Runs after Home has reset the save, so the reset does not undo these flags. Worlds
			// G, B and index 3 can then be opened by tile.
			Settings.WorldRComplete = Settings.WorldGComplete = Settings.WorldBComplete = true;
		}

		[Fact]
		public void APixelPatrolsItsPatternAlongItsPath ()
		{
			game.Play (0, 1);
			var pixel = game.Objects<Pixel> ().Single ();
			// Each phase allows 90 frames: moving right, stopping between x 400 and 448, then
			// turning back left past the stop.
			Assert.True (game.RunUntil (() => pixel.Velocity.X > 0, 90));
			Assert.True (game.RunUntil (() => pixel.Velocity == Vector2.Zero, 90));
			var stop = pixel.Position.X;
			Assert.InRange (stop, 400, 448);
			Assert.True (game.RunUntil (() => pixel.Velocity.X < 0, 90));
			game.Frames (30);
			Assert.True (pixel.Position.X < stop);
		}

		[Fact]
		public void ADrippyBlockDripsEveryTwoSeconds ()
		{
			game.Play (0, 1);
			// The private _drops list is watched until it holds two drops. The first then moves to
			// smaller x each frame, and no third drop may come within the next 100 frames.
			var drops = (IList) GameFixture.Field (game.Objects<DrippyBlock> ().Single (), "_drops");
			Assert.True (game.RunUntil (() => drops.Count == 2, 150));
			var x = ((RainDrop) drops [0]).Position.X;
			game.Frames (1);
			Assert.True (((RainDrop) drops [0]).Position.X < x);
			Assert.False (game.RunUntil (() => drops.Count > 2, 100));
		}

		[Fact]
		public void ASmartPixelComesForTheHeroAndTurnsAfterHim ()
		{
			game.Play (1, 1);
			var smart = game.Objects<SmartPixel> ().Single ();
			// The smart pixel first heads left toward the hero, then turns right once the hero has
			// passed it.
			Assert.True (game.RunUntil (() => smart.Velocity != Vector2.Zero, 150));
			Assert.True (smart.Velocity.X < 0 && GameFixture.Hero.Position.X < smart.Position.X);
			Assert.True (game.RunUntil (() => smart.Velocity.X > 0, 150));
			Assert.True (GameFixture.Hero.Position.X > smart.Position.X);
			// Putting the pixel 19 below the hero (larger Y) must make it move upward, with a
			// negative Y velocity.
			smart.Position = GameFixture.Hero.Position + new Vector2 (0, 19);
			game.Frames (1);
			Assert.True (game.RunUntil (() => smart.Velocity != Vector2.Zero, 20));
			Assert.True (smart.Velocity.Y < 0);
		}

		[Fact]
		public void AShooteyPixelShootsAheadOfTheHeroAndABulletKills ()
		{
			game.Play (0, 2);
			var bullets = (IList) GameFixture.Field (game.Objects<ShooteyPixel> ().Single (), "_bullets");
			// The first bullet must move right, starting less than 40 ahead of the hero.
			Assert.True (game.RunUntil (() => bullets.Count == 1, 120));
			var first = (DrawableStageActor) bullets [0];
			Assert.True (first.Velocity.X > 0 && first.Position.X < GameFixture.Hero.Position.X + 40);
			// A spent bullet must leave both the _bullets list and the physics engine's private
			// bodies, each of which exposes its actor through a public Actor field. No death may
			// have happened by then, and a later bullet must kill.
			Assert.True (game.RunUntil (() => !bullets.Contains (first), 120));
			Assert.DoesNotContain (((IEnumerable) GameFixture.Field (Engine.Physics, "bodies")).Cast<object> (), b => b.GetType ().GetField ("Actor").GetValue (b) == first);
			Assert.Null (game.Top<DeathScreen> ());
			game.WaitFor<DeathScreen> ();
		}

		[Fact]
		public void AFallyBlockDropsAfterATouchEasyBlocksHoldAndThePitKills ()
		{
			game.Play (2, 1);
			var fally = game.Objects<FallyBlock> ().Single ();
			// After the hero passes x 320, the fally block must still be at Y 288 forty frames
			// later and start falling within 20 more.
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X > 320));
			game.Frames (40);
			Assert.Equal (288, fally.Position.Y);
			Assert.True (game.RunUntil (() => fally.Position.Y > 288, 20));
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X >= 500));
			// At x 500 the hero must stand at Y 272, held up by the easy blocks, before falling
			// into the pit.
			Assert.Equal (272, GameFixture.Hero.Position.Y);
			game.WaitFor<DeathScreen> ();
		}

		[Fact]
		public void APowerSourceTurnsTheHeroAndItsFourthTouchCompletesTheLevel ()
		{
			game.Play (1, 2);
			// The power source must turn the hero left between x 300 and 344, and the level must
			// still complete without input.
			Assert.True (game.RunUntil (() => GameFixture.Hero.Velocity.X < 0));
			Assert.InRange (GameFixture.Hero.Position.X, 300, 344);
			game.WaitFor<LevelCompleteScreen> ();
			Assert.True (Settings.GetCompleted ("B:1"));
		}

		[Fact]
		public void TheFinalPowerSourceLetsTheHeroThroughAndCountsTheTouch ()
		{
			game.Play (3, 3);
			var source = game.Objects<FinalPowerSource> ().Single ();
			Assert.True (game.RunUntil (() => GameFixture.Hero.Position.X > 400));
			Assert.True (GameFixture.Hero.Velocity.X > 0);
			// After the hero passes x 400 still moving right, the source's private _powerStatus
			// must be 1.
			Assert.Equal (1, GameFixture.Field (source, "_powerStatus"));
		}

		[Fact]
		public void ATrialIsDiedInCompletedWithItsFiguresRetriedAndUploadedAgainOnTheNextLaunch ()
		{
			// With the intro flag cleared, opening trials shows the intro dialog; one frame lets
			// it reach the top, and entry 0 dismisses it.
			Settings.TrialsIntroPrompt = false;
			Engine.Screens.AddScreen (new TrialsSelectScreen ());
			game.Frames (1);
			game.Tap (game.Entry (game.Top<TrialsIntroDialog> (), 0));
			game.Tap (game.Entry (game.Top<TrialsSelectScreen> (), 0));
			game.TapToStart ();
			game.WaitFor<DeathScreen> ();
			// The first run of trial 0 ends in a death, and the timer entry for "TRIALS:0" must be
			// there afterward.
			Assert.True (Settings.TrialsTimers.ContainsKey ("TRIALS:0"));
			game.TapToStart ();
			var output = TalvivikTests.Output (game.JumpToTheExit);
			var time = Settings.TrialsTime ["TRIALS:0"];
			Assert.Equal (((Player) GameFixture.Hero).StageTimer.ElapsedMilliseconds, time);
			Assert.Equal (0, Settings.TrialsCompleted ["TRIALS:0"]);
			Assert.Contains ("TalvivikAgent: logEvent Trial_Completed {Name=0, Deaths=1, Completed=0, Challenged=False}", output);
			Assert.Contains ("Play Games: submit score 1 to YOUR_PLAY_GAMES_ID_EQ", output);
			// Three scores are expected: the death count (1), the stored time, and the time plus
			// 1000.
			Assert.Contains ("Play Games: submit score " + time + " to YOUR_PLAY_GAMES_ID_Bg", output);
			Assert.Contains ("Play Games: submit score " + (time + 1000) + " to YOUR_PLAY_GAMES_ID_Eg", output);

			// Entry 0 replays the same trial. Leaving through pause entry 2 must return to the
			// trials list without the intro dialog.
			game.Tap (game.Entry (game.Top<LevelCompleteScreen> (), 0));
			game.WaitFor<PixelStage> ();
			Assert.Equal ("TRIALS:0", GameFixture.Level);
			game.Press (Keys.Escape);
			game.Tap (game.Entry (game.Top<PauseScreen> (), 2));
			game.WaitFor<TrialsSelectScreen> ();
			game.Frames (2);
			Assert.Null (game.Top<TrialsIntroDialog> ());

			// Fifty completed levels let tile 12 be tapped, and that trial must submit its stored
			// time.
			Settings.CompletedLevels = 50;
			game.Tap (game.Entry (game.Top<TrialsSelectScreen> (), 12));
			game.TapToStart ();
			output = TalvivikTests.Output (() => game.WaitFor<LevelCompleteScreen> ());
			Assert.Contains ("Play Games: submit score " + Settings.TrialsTime ["TRIALS:12"] + " to YOUR_PLAY_GAMES_ID_Ng", output);

			// With a later score upload pending, the first frame after the relaunch must resubmit
			// trial 0's time.
			Settings.UploadLaterScore = true;
			Settings.AppLaunches = 1;
			game.Relaunch ();
			Assert.Contains ("Play Games: submit score " + time + " to YOUR_PLAY_GAMES_ID_Bg", TalvivikTests.Output (() => game.Frames (1)));
			Assert.Equal (time, Settings.TrialsTime ["TRIALS:0"]);
			// The stored trial time must survive ResetGame and a save and load.
			Settings.ResetGame ();
			Settings.Save ();
			Settings.Load ();
			Assert.Equal (time, Settings.TrialsTime ["TRIALS:0"]);
		}
	}
}
