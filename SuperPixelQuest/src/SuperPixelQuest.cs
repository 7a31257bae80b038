/*
 * Is the game class. The constructor wires the Engine statics. Initialize sets a fixed 60 fps step
 * and landscape-only orientation, loads the story events and player, and shows the splash
 * immediately. LoadContent loads Settings, retries deferred uploads and sizes the virtual screen.
 * Update keeps the splash up for at least three seconds and until settings have loaded, then opens
 * either the rate prompt or the main menu. The static AddScore and LogDeaths record level results,
 * award achievements and set AchievementUnlocked, which Draw turns into a one-second banner.
 */
using Android.Gms.Common.Apis;
using Com.Talvivik.Android;
using Flat;
using Flat.StoryEvents;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPixelQuest
{
    public class SuperPixelQuest : Engine
    {
        #region Properties
        public static ColorChoice FinalChoice { get; set; }

        /// <summary>
        /// Set by LogDeaths and cleared by Draw once the banner has been shown for one second.
        /// </summary>
        public static bool AchievementUnlocked { get; set; }

        internal static IGoogleApiClient GooglePlayClient { get; set; }

        /// <summary>
        /// Static so that screens can subscribe to ad events; DeathAdScreen uses it this way.
        /// </summary>
        internal static AdHelper AdHelper { get; set; }
        #endregion

        /// <summary>
        /// True from Initialize until Update finishes the splash; while it is true, Draw paints the
        /// splash image.
        /// </summary>
        private bool _loading;

        private Texture2D _splashTexture;

        private Texture2D _achievement;

        /// <summary>
        /// MinValue is the sentinel for "first Update not yet seen".
        /// </summary>
        private System.TimeSpan _splashTime = System.TimeSpan.MinValue;

        private System.TimeSpan _splashTimeLimit = System.TimeSpan.FromSeconds(3);

        /// <summary>
        /// MinValue means no banner is currently timing; Draw sets it when a new unlock is first
        /// seen.
        /// </summary>
        private System.TimeSpan _achievementTimeStart = System.TimeSpan.MinValue;

        private System.TimeSpan _achievementTime = System.TimeSpan.FromSeconds(1);

        #region Constructors
        public SuperPixelQuest()
        {
            // Registered first; Initialize later sets the time step through Engine.Game.
            Engine.Game = this;

            Engine.ResourcesManager = Resources.ResourceManager;

            Engine.AddStageObjectAssembly(typeof(SuperPixelQuest).Assembly);

            Engine.AddStageObjectAssembly(typeof(Flat.Ogmo.OgmoLevel).Assembly);

            Engine.DeviceManager.IsFullScreen = true;
        }
        #endregion

        #region Overridden functions
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The first frame records when the splash started.
            if (_splashTime == System.TimeSpan.MinValue)
            {
                _splashTime = gameTime.TotalGameTime;
            }
            else if (_loading && Settings.IsLoaded && (gameTime.TotalGameTime - _splashTime) > _splashTimeLimit)
            {
                _loading = false;

                // The rate prompt appears on the fifth launch, and on launches 10, 15 and so on
                // only while RateLater is set; with RateLater false, launch 10 goes straight to
                // the menu.
                if (Settings.AppLaunches == 5 ||(Settings.AppLaunches % 5 == 0 && Settings.RateLater) )
                {
                    var rate = new RateGameScreen();
                    Engine.Screens.AddScreen(rate);
                }
                else
                {
                    // Loads the main menu behind a text loading screen, with a background and a
                    // warm-toned rain overlay.
                    Engine.Screens.Load(null, typeof(TextLoadingScreen), new BackgroundScreen("MainMenu"), new RainEffectScreen(new Color(255,231,145)), new MainMenuScreen());
                }
            }
        }

        /// <summary>
        /// Records a finished level under the key "world:level". points is stored as the level's
        /// death count and added to TotalDeaths; time is kept only for trials. Saving and the
        /// death-milestone check follow every call.
        /// </summary>
        public static void AddScore(string worldName, string levelName, int points, long time)
        {
            var levelNameKey = string.Format("{0}:{1}", worldName, levelName);

            // A level is recorded only the first time it is completed, except keys starting with
            // "T" (trials), which are recorded on every run.
            var checkLevel = !Settings.GetCompleted(levelNameKey) || levelNameKey.StartsWith("T");

            // At 50 completed levels no further deaths, completions or world counters are
            // recorded for levels other than trials, though the world-end checks below still run.
            if (checkLevel && (Settings.CompletedLevels < Settings.MaxLevels || levelNameKey.StartsWith("T")))
            {
                Settings.SetLevelDeathCount(levelNameKey, points);

                Settings.TotalDeaths += points;

                // Trials never raise CompletedLevels, and ordinary levels stop raising it at
                // MaxLevels.
                if (!levelNameKey.StartsWith("T") && Settings.CompletedLevels < Settings.MaxLevels)
                {
                    //we're not doing this mulitple times for trials
                    Settings.CompletedLevels++;
                }

                Settings.SetLevelCompleted(levelNameKey);

                //BOOM achievement!
                if (Settings.CompletedLevels == 1)
                {
                    // AchievementPending is set before every award call in this class.
                    Settings.AchievementPending = true;

                    //EASY PEASY ACHIEVEMENT
                    Achievements.AwardAchievement("4f663cfd563d8a74c600006d");
                }

                // Only worlds R, G and B have their own counters; any other world name, such as
                // "0", falls through.
                switch (worldName)
                {
                    case "R":
                        Settings.WorldRCompletedLevels++;
                        break;
                    case "G":
                        Settings.WorldGCompletedLevels++;
                        break;
                    case "B":
                        Settings.WorldBCompletedLevels++;
                        break;
                    default:
                        break;
                }

                if (levelNameKey.StartsWith("T"))
                {
                    // The time is overwritten on every recorded trial run, whether or not it is
                    // better.
                    Settings.TrialsTime[levelNameKey] = time;

                    // Substring(7) drops the seven-character "TRIALS:" prefix, so "TRIALS:5"
                    // uploads as "5".
                    Leaderboard.UploadTrialScores(levelNameKey.Substring(7), points, time);
                }
            }

            // This switch runs whether or not the level was recorded above, so replaying a final
            // level repeats the log event, awards and uploads. R, G and B end at level "B", world
            // "0" at level "4".
            switch (levelNameKey)
            {
                case "R:B":
                    Settings.WorldRComplete = true;

                    // A world death count of zero earns the extra deathless award below.
                    var worldDeaths = Settings.GetWorldDeathCount("R");
                    TalvivikAgent.LogEvent("World_Completed", new System.Collections.Generic.Dictionary<string, string>{
                            {"Name", "R"},
                            {"Deaths", worldDeaths.ToString()}
                        });

                    Settings.AchievementPending = true;

                    Achievements.AwardAchievement("4f663b2e563d8a756900000d");

                    if (worldDeaths == 0)
                    {
                        Achievements.AwardAchievement("5070ab42563d8a77bc006dc9");
                    }

                    Leaderboard.UploadWorldCompleteScores("R");
                    break;
                case "G:B":
                    Settings.WorldGComplete = true;

                    var worldDeathsG = Settings.GetWorldDeathCount("G");
                    TalvivikAgent.LogEvent("World_Completed", new System.Collections.Generic.Dictionary<string, string>{
                            {"Name", "G"},
                            {"Deaths", worldDeathsG.ToString()}
                        });

                    Settings.AchievementPending = true;

                    Achievements.AwardAchievement("4f663b45563d8a7569000012");

                    if (worldDeathsG == 0)
                    {
                        Achievements.AwardAchievement("5070ab6a563d8a77bc006dcd");
                    }

                    Leaderboard.UploadWorldCompleteScores("G");
                    break;
                case "B:B":
                    Settings.WorldBComplete = true;

                    var worldDeathsB = Settings.GetWorldDeathCount("B");
                    TalvivikAgent.LogEvent("World_Completed", new System.Collections.Generic.Dictionary<string, string>{
                            {"Name", "B"},
                            {"Deaths", worldDeathsB.ToString()}
                        });

                    Settings.AchievementPending = true;

                    Achievements.AwardAchievement("4f663b9a563d8a7569000026");

                    if (worldDeathsB == 0)
                    {
                        Achievements.AwardAchievement("5070ab8c563d8a77bc006dd4");
                    }

                    Leaderboard.UploadWorldCompleteScores("B");
                    break;
                case "0:4":
                    Settings.WorldAComplete = true;

                    var worldDeathsA = Settings.GetWorldDeathCount("0");
                    TalvivikAgent.LogEvent("World_Completed", new System.Collections.Generic.Dictionary<string, string>{
                            {"Name", "0"},
                            {"Deaths", worldDeathsA.ToString()}
                        });


                    Settings.AchievementPending = true;

                    Achievements.AwardAchievement("4f663c37563d8a74d400004c");

                    if (worldDeathsA == 0)
                    {
                        Achievements.AwardAchievement("5070ab9d563d8a77bc006dd6");
                    }

                    Leaderboard.UploadWorldCompleteScores("0");
                    // Only the last world also uploads the overall score.
                    Leaderboard.UploadOverallScore();
                    break;
            }
            // Saved on every call, even when nothing was recorded.
            Settings.Save();

            LogDeaths();
        }

        /// <summary>
        /// Sends the current world's death total to its leaderboard, once its final screen is done.
        /// </summary>
        public static void ReportWorldCompleted()
        {
            Leaderboard.UploadWorldCompleteScores(Engine.StoryEvents.CurrentAct.Name);
        }

        /// <summary>
        /// The thresholds are tested from the highest down, so one call awards at most one of the
        /// two: 1,500 deaths gives the lower award and 12,000 the higher. AddScore calls it after
        /// every result, so the award and banner repeat on each later call.
        /// </summary>
        public static void LogDeaths()
        {
            if (Settings.TotalDeaths >= 10000)
            {
                Settings.AchievementPending = true;

                Achievements.AwardAchievement("5070abb6563d8a05c500283c");

                AchievementUnlocked = true;
            }
            else if (Settings.TotalDeaths >= 1000)
            {
                Settings.AchievementPending = true;

                Achievements.AwardAchievement("4f663cc2563d8a74c6000062");

                AchievementUnlocked = true;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // The engine draws first, so the splash and banner drawn below sit on top.
            base.Draw(gameTime);
            if (_loading)
            {
                Engine.SpriteBatch.Begin();
                Engine.SpriteBatch.Draw(_splashTexture, new Rectangle(0, 0, Engine.GraphicsDevice.Viewport.Width, Engine.GraphicsDevice.Viewport.Height), new Rectangle(0, 0, _splashTexture.Width, _splashTexture.Height), Color.White);
                Engine.SpriteBatch.End();
            }

            // The first frame after an unlock starts the one-second timer and plays the sound
            // unless effects are muted.
            if (AchievementUnlocked && _achievementTimeStart == System.TimeSpan.MinValue)
            {
                _achievementTimeStart = gameTime.TotalGameTime;

                if (!Settings.AreEffectsMuted)
                {
                    Engine.Sounds.Get("achievement").Play();
                }
            }

            if (AchievementUnlocked && (gameTime.TotalGameTime - _achievementTimeStart) <= _achievementTime)
            {
                Engine.SpriteBatch.Begin();
                Engine.SpriteBatch.Draw(_achievement, new Vector2(10,10), Color.White);
                Engine.SpriteBatch.End();
            }
            else if(AchievementUnlocked)
            {
                AchievementUnlocked = false;
                _achievementTimeStart = System.TimeSpan.MinValue;
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // Settings must be loaded before the deferred-upload flags below are read.
            Settings.Load();

            if (Settings.UploadLaterScore)
            {
                Leaderboard.UploadDeferredScoreData();
            }

            if (Settings.UploadAchievementsLater)
            {
                Achievements.UploadDeferredAchievementData();
            }

            float aspectRatio = Engine.GraphicsDevice.Viewport.AspectRatio;

            float screenHeight = Engine.GraphicsDevice.Viewport.Height;

            float screenWidth = Engine.GraphicsDevice.Viewport.Width;

            // The player view is fixed at 480×320, while ScreenWidth and ScreenHeight depend on
            // the device shape.
            Engine.PlayerViewHeight = 320;
            Engine.PlayerViewWidth = 480;

            //Adjust render device
            if (screenWidth > screenHeight)
            {
                Engine.ScreenHeight = 320;

                Engine.ScreenWidth = (int)System.Math.Ceiling(Engine.ScreenHeight * (screenWidth / screenHeight));
            }
            else
            {
                Engine.ScreenWidth = 480;

                // Portrait: the height is scaled by height/width, so it comes out at 480 or more.
                Engine.ScreenHeight = (int)System.Math.Ceiling(Engine.ScreenWidth * (screenHeight / screenWidth));
            }

            // The back buffer keeps the device's real pixel size; only the virtual screen size is
            // scaled.
            Engine.DeviceManager.PreferredBackBufferHeight = (int)screenHeight;
            Engine.DeviceManager.PreferredBackBufferWidth = (int)screenWidth;

            _achievement = Engine.Content.Load<Texture2D>("Graphics/Achievement");

            Engine.Sounds.Add(new Flat.Sound.SimpleSoundEffect("achievement"), "achievement");
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Set here so that Update and Draw treat the game as still showing the splash.
            _loading = true;
            Engine.Game.IsFixedTimeStep = true;
            // A fixed step of 1/60 s, about 16.7 ms per update.
            Engine.Game.TargetElapsedTime = System.TimeSpan.FromSeconds(1 / 60f);
            Engine.DeviceManager.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;

            Engine.StoryEvents.Initialize(Engine.Content.Load<StoryEventCollection>("SuperPixelQuestStoryEvents"));

            Engine.Players.Add(new Player(Microsoft.Xna.Framework.PlayerIndex.One));

            _splashTexture = Engine.Content.Load<Texture2D>("Graphics/launchImage");

            // The splash is drawn and presented at once, instead of waiting for the game loop's
            // first Draw.
            Engine.SpriteBatch.Begin();
            Engine.SpriteBatch.Draw(_splashTexture, new Rectangle(0, 0, Engine.GraphicsDevice.Viewport.Width, Engine.GraphicsDevice.Viewport.Height), new Rectangle(0, 0, _splashTexture.Width, _splashTexture.Height), Color.White);
            Engine.SpriteBatch.End();
            Engine.GraphicsDevice.Present();
        }
        #endregion
    }
}
