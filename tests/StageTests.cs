using System;
using Com.Talvivik.Android;
using Flat;
using Flat.Input;
using Flat.Interfaces;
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

		static IPlayer Hero => Engine.Players.CurrentPlayer;

		static string Level => Engine.StoryEvents.CurrentAct.Name + ":" + Engine.StoryEvents.CurrentEvent.Name;

		/// <summary>From the level tile to a running hero.</summary>
		void Play (int tile, int world = 0)
		{
			game.StartLevel (tile, world);
			game.WaitFor<PixelStage> ();
			game.Frames (40);
			game.Press (Keys.Z);
		}

		/// <summary>Hurty map: jumps the hurty block into the exit.</summary>
		void JumpToTheExit ()
		{
			Assert.True (game.RunUntil (() => Hero.Position.X >= 160));
			game.Press (Keys.Z);
			game.WaitFor<LevelCompleteScreen> ();
		}

		/// <summary>Jumps with Z held for the frames given; how high the hero rose.</summary>
		float Jump (int held)
		{
			float ground = Hero.Position.Y, top = ground;
			InputManager.ReadKeyboard = () => new KeyboardState (Keys.Z);
			for (int i = 0; i < 150 && (i <= held || Hero.Position.Y != ground); i++) {
				if (i == held)
					InputManager.ReadKeyboard = () => new KeyboardState ();
				game.Frames (1);
				top = Math.Min (top, Hero.Position.Y);
			}
			return ground - top;
		}

		[Fact]
		public void AHeldJumpGoesHigherThanATap ()
		{
			Play (0);
			Assert.True (game.RunUntil (() => Hero.Position.X >= 48));
			float tap = Jump (1);
			Assert.True (tap > 40);
			Assert.True (Jump (20) > tap + 10);
		}

		[Fact]
		public void TheHeroSticksToAWallAndJumpsOffToTheOther ()
		{
			Play (2);
			Assert.True (game.RunUntil (() => Hero.Position.X >= 258));
			game.Press (Keys.Z);
			Assert.True (game.RunUntil (() => Hero.Position.X == 304 && Hero.Velocity.X == 0, 60));
			float y = Hero.Position.Y;
			game.Press (Keys.Z);
			Assert.True (Hero.Velocity.X < 0 && Hero.Position.Y < y);
			Assert.True (game.RunUntil (() => Hero.Position.X == 256, 60));
			Assert.True (Hero.Position.Y < y);
		}

		[Fact]
		public void ThePauseButtonAndEscapeStopTheHeroAndOfferResumeOptionsWithoutResetAndWorld ()
		{
			Play (0);
			game.Frames (30);
			game.Tap (PixelStage.PauseButton);
			var pause = game.Top<PauseScreen> ();
			var x = Hero.Position.X;
			game.Frames (10);
			Assert.Equal (x, Hero.Position.X);
			game.Tap (game.Entry (pause, 1));
			Assert.Equal (4, game.Entries (game.Top<OptionsScreen> ()).Count);
			game.Press (Keys.Escape);
			game.Tap (game.Entry (pause, 0));
			Assert.False (Engine.Paused);
			game.Frames (10);
			Assert.True (Hero.Position.X > x);
			game.Press (Keys.Escape);
			game.Tap (game.Entry (game.Top<PauseScreen> (), 2));
			game.WaitFor<LevelSelectScreen> ();
		}

		[Fact]
		public void AHurtyBlockKillsCountsTheDeathAndRestartsTheStage ()
		{
			Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.Contains ("TalvivikAgent: logEvent Death", output);
			Assert.Equal (1, Settings.SessionData.Deaths);
			Assert.Equal (1, Settings.GetLevelDeathCount ("R:1"));
			game.WaitFor<PixelStage> ();
			game.Frames (40);
			game.Press (Keys.Z);
			JumpToTheExit ();
			Assert.Equal (1, Hero.DeathsThisStage);
			Assert.Equal (1, Settings.TotalDeaths);
		}

		[Fact]
		public void EveryFifthDeathShowsAnAdUnlessAnAdFreeDeathIsLeft ()
		{
			Settings.SessionData.Deaths = 4;
			Settings.LastAdShown = DateTime.MinValue;
			Settings.DisableAdsCount = 0;
			Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathAdScreen> ());
			output += TalvivikTests.Output (() => game.WaitFor<PixelStage> ());
			Assert.Contains ("TalvivikAds: displayAd Death Ad", output);
			Assert.True (DateTime.Now - Settings.LastAdShown < TimeSpan.FromMinutes (1));

			Settings.SessionData.Deaths = 9;
			Settings.LastAdShown = DateTime.MinValue;
			Settings.DisableAdsCount = 1;
			game.Frames (40);
			game.Press (Keys.Z);
			game.WaitFor<DeathScreen> ();
			Assert.Equal (0, Settings.DisableAdsCount);
			game.WaitFor<PixelStage> ();

			Device.TalvivikSdk.NoFill = true;
			try {
				Settings.SessionData.Deaths = 14;
				game.Frames (40);
				game.Press (Keys.Z);
				game.WaitFor<DeathAdScreen> ();
				var text = (string []) typeof (DeathAdScreen).GetField ("_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue (game.Top<DeathAdScreen> ());
				Assert.True (game.RunUntil (() => text [0] == "Lucky you! No ad found."));
				game.WaitFor<PixelStage> ();
			} finally {
				Device.TalvivikSdk.NoFill = false;
			}
		}

		[Fact]
		public void TheTenthDeathOnAStageOffersTheSkipPromptOnce ()
		{
			Settings.SkippedLevelPrompt = false;
			Play (1);
			Hero.DeathsThisStage = 9;
			game.WaitFor<DeathScreen> ();
			game.WaitFor<SkipScreen> ();
			Assert.True (Settings.SkippedLevelPrompt);
			Assert.True (Engine.Paused);
			game.Tap (game.Entry (game.Top<SkipScreen> (), 0));
			Assert.False (Engine.Paused);
			Hero.DeathsThisStage = 9;
			game.Frames (40);
			game.Press (Keys.Z);
			game.WaitFor<DeathScreen> ();
			game.WaitFor<PixelStage> ();
			game.Frames (5);
			Assert.Null (game.Top<SkipScreen> ());
		}

		[Fact]
		public void TheExitRecordsTheLevelAndItsPopupSharesShowsTheLeaderboardAndGoesNext ()
		{
			Play (0);
			var output = TalvivikTests.Output (() => game.WaitFor<LevelCompleteScreen> ());
			Assert.True (Settings.GetCompleted ("R:0"));
			Assert.Equal (1, Settings.CompletedLevels);
			Assert.Equal (0, Settings.GetLevelDeathCount ("R:0"));
			Assert.Contains ("TalvivikAgent: logEvent Level_Completed {Name=R:0, Deaths=0}", output);
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_AA", output);
			var popup = game.Top<LevelCompleteScreen> ();
			output = TalvivikTests.Output (() => {
				game.Tap (game.Entry (popup, 2));
				game.Tap (game.Entry (popup, 3));
			});
			Assert.Contains ("StartActivity: android.intent.action.VIEW https://twitter.com/intent/tweet?source=webclient&text=I%20beat%20R0%20without%20dying!%20http%3A%2F%2Fbit.ly", output);
			Assert.Contains ("SHOW_LEADERBOARD YOUR_PLAY_GAMES_ID_Cw", output);
			game.Tap (game.Entry (popup, 0));
			game.WaitFor<PixelStage> ();
			Assert.Equal ("R:1", Level);
		}

		[Fact]
		public void NextBeforeALockedBossSaysTheHeroIsNotStrongEnough ()
		{
			Play (13);
			JumpToTheExit ();
			game.Tap (game.Entry (game.Top<LevelCompleteScreen> (), 0));
			game.WaitFor<UnlockBossScreen> ();
		}

		[Fact]
		public void BeatingTheRedBossCompletesTheWorldAndOpensGreen ()
		{
			Settings.WorldRCompletedLevels = 10;
			Play (14);
			var output = TalvivikTests.Output (() => game.WaitFor<LevelCompleteScreen> ());
			Assert.True (Settings.WorldRComplete);
			Assert.Contains ("TalvivikAgent: logEvent World_Completed {Name=R, Deaths=0}", output);
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_AQ", output);
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_Bg", output);
			Assert.Contains ("Play Games: submit score 0 to YOUR_PLAY_GAMES_ID_Cw", output);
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
			Settings.WorldBComplete = true;
			Play (4, 3);
			JumpToTheExit ();
			Assert.True (Settings.WorldAComplete);
			game.Tap (game.Entry (game.Top<LevelCompleteScreen> (), 0));
			game.WaitFor<FinalChoiceScreen> ();
			game.Tap (game.Entry (game.Top<FinalChoiceScreen> (), 0));
			game.WaitFor<FinalScreen> ();
			Assert.Equal (ColorChoice.Red, SuperPixelQuest.SuperPixelQuest.FinalChoice);
			Assert.True (game.RunUntil (() => {
				game.TapAt (new Vector2 (100, 100));
				return game.Top<StoryTextScreen> () != null;
			}, 300));
			Assert.Equal ("TRIALS", Engine.StoryEvents.CurrentAct.Name);
		}

		[Fact]
		public void TheBannerShowsForASecondAtAThousandDeaths ()
		{
			Settings.TotalDeaths = 1000;
			Play (1);
			var output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_BA", output);
			Assert.True (SuperPixelQuest.SuperPixelQuest.AchievementUnlocked);
			game.Frames (70);
			Assert.False (SuperPixelQuest.SuperPixelQuest.AchievementUnlocked);
			Settings.TotalDeaths = 10000;
			game.WaitFor<PixelStage> ();
			game.Frames (40);
			game.Press (Keys.Z);
			output = TalvivikTests.Output (() => game.WaitFor<DeathScreen> ());
			Assert.Contains ("Play Games: unlock achievement YOUR_PLAY_GAMES_ID_Cg", output);
			Assert.DoesNotContain ("YOUR_PLAY_GAMES_ID_BA", output);
		}
	}
}
