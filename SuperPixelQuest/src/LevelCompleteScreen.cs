/*
 * Shows the popup that follows a finished stage and offers what to do next. LoadContent loads the
 * fonts and textures and builds the menu entries once. Draw then paints a dark backdrop, the
 * title, and one of two stat blocks, followed by every entry: trial stats (deaths, time, combined
 * score and an optional challenge) or a death tally. HandleInput handles the back key and forwards
 * input to each entry. Both layout and entries branch on whether the current act is named
 * "TRIALS", and the NEXT entry hands control back through Accepted.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Flat.Input;
using Flat.Screens;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Flat;
using Flat.Graphics;
using ISound = Flat.Interfaces.ISound;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace SuperPixelQuest
{
    public class LevelCompleteScreen : GameScreen
    {
        /// <summary>
        /// Backdrop colour shared by both Draw layouts.
        /// </summary>
        private Color _darkGrey = new Color(55, 55, 55);
        private SpriteFont _font;
        private SpriteFont _titleFont;
        /// <summary>
        /// Filled once in LoadContent; Draw and HandleInput walk it in insertion order.
        /// </summary>
        private List<MainMenuEntry> _entries = new List<MainMenuEntry>();
        private Texture2D _blank;
        private Texture2D _twitterLogo;
        private Texture2D _leaderboardLogo;
        /// <summary>
        /// Raised only by the NEXT entry of non-trial stages, just before this screen exits; it may
        /// be null, which that entry checks.
        /// </summary>
        public EventHandler Accepted;

        public LevelCompleteScreen()
        {
            IsPopup = true;
        }

        public override void Draw(GameTime gameTime)
        {
			Vector2 screenSize = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);

			string title = "COMPLETE";
			Vector2 titleSize = _titleFont.MeasureString (title);

			// The title is centred horizontally at y 5; its X also anchors the backdrop and every
			// stat line beneath it.
			Vector2 titlePos = new Vector2((screenSize.X - titleSize.X) / 2, 5);

			if (Engine.StoryEvents.CurrentAct.Name == "TRIALS") {
				// Trial deaths are this run's deaths plus the deaths already stored for the stage.
				string totalDeathsText = String.Format ("Deaths: {0}", Engine.Players.CurrentPlayer.DeathsThisStage + Engine.Players.CurrentPlayer.ExistingDeathsThisStage);
				Vector2 deathsPos = new Vector2 (titlePos.X, titlePos.Y + _font.LineSpacing + 5);

				string currentTimeText = String.Format ("Time: {0}", ((Player)Engine.Players.CurrentPlayer).StageTimer.ElapsedMilliseconds / 1000f);
				// Each later line steps down by LineSpacing minus 5, so the lines sit tighter than
				// the font's own line height.
				Vector2 timePos = new Vector2 (deathsPos.X, deathsPos.Y + _font.LineSpacing - 5);

				// The combined score is the elapsed time in seconds plus one second per death; for
				// example, 12.5 s with 3 deaths gives 15.5.
				float combined = ((Player)Engine.Players.CurrentPlayer).StageTimer.ElapsedMilliseconds / 1000f;
				for (int i = 0; i < Engine.Players.CurrentPlayer.DeathsThisStage + Engine.Players.CurrentPlayer.ExistingDeathsThisStage; i++) {
					combined++;
				}

				string combinedTimeText = String.Format ("Combined: {0}", combined);
				Vector2 combinedTimePos = new Vector2 (timePos.X, timePos.Y + _font.LineSpacing - 5);

				int backDrop = 25;
				// Backdrop width is the larger of the time and combined lines' widths and the title
				// width, with a 25 pixel margin on each side. It fills the full screen height.
				float backDropWidth = Math.Max (Math.Max (_font.MeasureString (currentTimeText).X, _font.MeasureString (combinedTimeText).X), titleSize.X);
				float backDropHeight = Engine.ScreenHeight;

                Rectangle r = new Rectangle((int)titlePos.X - backDrop, 0, (int)backDropWidth + (backDrop * 2), (int)backDropHeight);

				Engine.SpriteBatch.Draw (_blank, r, _darkGrey);

				Engine.SpriteBatch.DrawString(_titleFont, title, new Vector2(titlePos.X, 5), Color.White);

                Engine.SpriteBatch.DrawString(_font, totalDeathsText, deathsPos, Color.White);

				Engine.SpriteBatch.DrawString(_font, currentTimeText, timePos, Color.White);

				Engine.SpriteBatch.DrawString(_font, combinedTimeText, combinedTimePos, Color.White);

				// Challenge key is "TRIALS:" followed by the current event name.
				string eventStr = "TRIALS:" + Engine.StoryEvents.CurrentEvent.Name;

				// The challenge line is drawn only when a challenge is stored under that key; it
				// sits one tight line below the combined line.
				if (Settings.GetChallenged (eventStr)) {
					Settings.TrialChallenge challenge = Settings.TrialsChallenges [eventStr];

					// Death challenges show their score as is; any other type is stored in
					// milliseconds and shown in seconds, so 45000 shows as 45.
					double displayTime = challenge.score;

					if (challenge.type != Settings.TrialChallengeType.deaths) {
						displayTime = challenge.score / 1000f;
					}

					string challengeTextTime = String.Format ("Challenge: {0}", displayTime);
					Vector2 challengePos = new Vector2 (combinedTimePos.X, combinedTimePos.Y + _font.LineSpacing - 5);
					Engine.SpriteBatch.DrawString(_font, challengeTextTime, challengePos, Color.White);
				}
            } else 
			{
                string displayText = "Deaths";
				// Unlike the trial layout, the first line starts below the measured title height
				// rather than one font line below the title's top.
				Vector2 deathsPos = new Vector2(titlePos.X, titlePos.Y + titleSize.Y + 5);

                string prevDeaths = String.Format("Previous {0}", Engine.Players.CurrentPlayer.ExistingDeathsThisStage);
				Vector2 prevDeathsPos = new Vector2(deathsPos.X, deathsPos.Y + _font.LineSpacing - 5);

                string newDeaths = String.Format("New {0}", Engine.Players.CurrentPlayer.DeathsThisStage);
				Vector2 newDeathsSize = _font.MeasureString (newDeaths);
				Vector2 newDeathsPos = new Vector2(prevDeathsPos.X, prevDeathsPos.Y + _font.LineSpacing - 5);

				string totalDeaths = String.Format("Total: {0}", Engine.Players.CurrentPlayer.DeathsThisStage + Engine.Players.CurrentPlayer.ExistingDeathsThisStage);
				Vector2 totalDeathsPos = new Vector2(newDeathsPos.X, newDeathsPos.Y + _font.LineSpacing - 5);

				int backDrop = 15;
				// The backdrop width comes from the New line and the title only, with a 15 pixel
				// margin on each side.
				float backDropWidth = Math.Max (newDeathsSize.X, titleSize.X);
				float backDropHeight = Engine.ScreenHeight;

                Rectangle r = new Rectangle((int)titlePos.X - backDrop, 0, (int)backDropWidth + (backDrop * 2), (int)backDropHeight);

				Engine.SpriteBatch.Draw (_blank, r, _darkGrey);

				Engine.SpriteBatch.DrawString(_titleFont, title, new Vector2(titlePos.X, 5), Color.White);

                Engine.SpriteBatch.DrawString(_font, displayText, deathsPos, Color.White);

				Engine.SpriteBatch.DrawString(_font, prevDeaths, prevDeathsPos, Color.White);

				Engine.SpriteBatch.DrawString(_font, newDeaths, newDeathsPos, Color.White);

                Engine.SpriteBatch.DrawString(_font, totalDeaths, totalDeathsPos, Color.White);
            }

            // Entries are always drawn as selected and fade with the screen's TransitionAlpha.
            foreach (MainMenuEntry entry in _entries)
            {
                entry.Draw(gameTime, true, TransitionAlpha);
            }
        }

        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);

            PlayerIndex playerTest;

            // Escape or the first player's Back button leaves to the menus.
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.Back, Player.Get(0).Index, out playerTest))
            {
				Engine.Screens.Exit();

				// Every screen is removed, and then the main menu stack is loaded behind a
				// TextLoadingScreen, ending on world select.
				foreach (GameScreen screen in Engine.Screens.GetScreens())
				{
					Engine.Screens.RemoveScreen(screen);
				}

                Engine.Screens.Load(null, typeof(TextLoadingScreen), new BackgroundScreen("MainMenu"), new RainEffectScreen(new Color(255,231,145)), new MainMenuScreen(), new WorldSelectScreen());

                // The select sound plays only while effects are not muted.
                if (!Settings.AreEffectsMuted)
                {
                    Engine.Sounds.Get("Select").Play();
                }
            }

            foreach (MainMenuEntry entry in _entries)
            {
                entry.HandleInput();
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            _titleFont = FontTransporter.Load(Engine.Content, "Fonts/Title");

            _blank = Engine.Content.Load<Texture2D> ("Graphics/blank");

            _twitterLogo = Engine.Content.Load<Texture2D> ("Graphics/twitter");
            _leaderboardLogo = Engine.Content.Load<Texture2D> ("Graphics/leaderboard");

            // This titlePos is centred on both axes, unlike the y of 5 used in Draw; only its X
            // feeds the entry positions below.
            Vector2 screenSize = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);

            string title = "COMPLETE";
            Vector2 titleSize = _titleFont.MeasureString(title);
			Vector2 titlePos = (screenSize - titleSize) / 2;

            string deathsText = String.Format("Deaths: {0}", Engine.Players.CurrentPlayer.DeathsThisStage);
            Vector2 deathsSize = _font.MeasureString(deathsText);
			Vector2 deathsPos = new Vector2(titlePos.X, titlePos.Y + deathsSize.Y + 5);

			int backDrop = 15;
			float backDropWidth = Math.Max (deathsSize.X, titleSize.X);
			float backDropHeight = Engine.ScreenHeight;

			Rectangle r = new Rectangle((int)titlePos.X - backDrop, 0, (int)backDropWidth + (backDrop * 2), (int)backDropHeight);

			// Default row is 50 pixels above the bottom; NEXT lands at the backdrop's right edge
			// minus 125, i.e. titlePos.X plus the backdrop width plus 30, minus 125.
			Vector2 entryPos = new Vector2(deathsPos.X + r.Width - 125, Engine.ScreenHeight - 50);

            if (Engine.StoryEvents.CurrentAct.Name == "TRIALS")
            {
				// In trials, RETRY sits 225 pixels right of the title's left edge.
				entryPos = new Vector2(deathsPos.X + (225), Engine.ScreenHeight - 50);

                MainMenuEntry retry = new MainMenuEntry("RETRY", _font, delegate()
                {
                    // The same event restarts behind a loading screen, and this popup then exits.
                    Engine.StoryEvents.RestartEvent(typeof(TextLoadingScreen), PlayerIndex.One);

                    ExitScreen();
                }, Engine.Sounds.Get("Select"), ref entryPos);

                _entries.Add(retry);

				// Position is reset for each entry because the text constructor moves it down a
				// line.
				entryPos = new Vector2(deathsPos.X + 5, Engine.ScreenHeight - 50);

				MainMenuEntry menu = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Exit"), _font, delegate()
                {
					foreach (GameScreen screen in Engine.Screens.GetScreens())
                    {
						Engine.Screens.RemoveScreen(screen);
                    }

					// Exiting from a trial returns to the trials select screen instead of the
					// world select screen.
					Engine.Screens.Load(null, typeof(TextLoadingScreen), new BackgroundScreen("MainMenu"), new RainEffectScreen(new Color(255,231,145)), new MainMenuScreen(), new TrialsSelectScreen());
				}, Engine.Sounds.Get("Select"), ref entryPos);

				_entries.Add(menu);
            }
            else
            {
				MainMenuEntry nextMenuEntry = new MainMenuEntry("NEXT", _font, delegate()
                {
			
					// The listener, if any, runs before this screen exits.
					if (Accepted != null)
						Accepted(this, new EventArgs());

					ExitScreen();
                }, Engine.Sounds.Get("Select"), ref entryPos);

                _entries.Add(nextMenuEntry);

				entryPos = new Vector2(deathsPos.X + 5, Engine.ScreenHeight - 50);

				MainMenuEntry menu = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Exit"), _font, delegate()
				{
					foreach (GameScreen screen in Engine.Screens.GetScreens())
                    {
						Engine.Screens.RemoveScreen(screen);
					}

					// Exiting a world stage returns to the level select screen of the current act.
					Engine.Screens.Load(null, typeof(TextLoadingScreen), new BackgroundScreen("MainMenu"), new RainEffectScreen(new Color(255,231,145)), new MainMenuScreen(), new WorldSelectScreen(), new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name));
				}, Engine.Sounds.Get("Select"), ref entryPos);

				_entries.Add(menu);
            }

            // Twitter icon.
            entryPos = new Vector2(10, Engine.ScreenHeight - _font.LineSpacing - 100);
            // The share and leaderboard icons stack on the left, above the bottom row of text
            // entries.
            MainMenuEntry twitterIcon = new MainMenuEntry(_twitterLogo, delegate()
            {
				Intent sendIntent = new Intent ("android.intent.action.VIEW");

				int deaths = Engine.Players.CurrentPlayer.DeathsThisStage + Engine.Players.CurrentPlayer.ExistingDeathsThisStage;
				string buildString = string.Empty;

				if (deaths > 1) {
					buildString = String.Format ("I beat {0}{1} and only died {2} times! http://bit.ly/1lKgKnc", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name, deaths);
				} else if (deaths == 1) {
					buildString = String.Format ("I beat {0}{1} and only died 1 time! http://bit.ly/1lKgKnc", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name);
				} else {
					buildString = String.Format ("I beat {0}{1} without dying! http://bit.ly/1lKgKnc", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name);
				}

				// The message is URI encoded into the tweet web intent address and opened through
				// a VIEW intent on the game's activity.
				sendIntent.SetData (Android.Net.Uri.Parse ("https://twitter.com/intent/tweet?source=webclient&text=" + Android.Net.Uri.Encode (buildString)));
				Game.Activity.StartActivity (sendIntent);
			}, Engine.Sounds.Get("Select"), ref entryPos);

            _entries.Add(twitterIcon);

            // Leaderboard icon.
            entryPos = new Vector2(10, Engine.ScreenHeight - _font.LineSpacing - 35);
			MainMenuEntry leaderboardEntry = new MainMenuEntry(_leaderboardLogo, delegate()
            {
				// Trials open the "trial_<event>_combined" board; other acts open
				// "world_<lowercased act>_deaths".
				if (Engine.StoryEvents.CurrentAct.Name == "TRIALS") {
					Leaderboard.ShowLeaderboard ("trial_" + Engine.StoryEvents.CurrentEvent.Name + "_combined");
				} else {
					Leaderboard.ShowLeaderboard ("world_" + Engine.StoryEvents.CurrentAct.Name.ToLower() + "_deaths");
				}
			}, Engine.Sounds.Get("Select"), ref entryPos);

			_entries.Add (leaderboardEntry);
        }
    }
}
