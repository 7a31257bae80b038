/*
 * Shows a full-screen credits page: heading lines in the menu font, then body lines in the
 * leaderboard font, each centred horizontally. In back-button mode, chosen through the bool
 * constructor, a Back entry is drawn and handles input. In that mode Z or Enter selects the entry
 * to close just this screen, while Escape or Back rebuilds the main menu stack. Otherwise Update
 * starts a timer on its first call and sets _done after half a second. Only after that does Z or a
 * touch tap clear every screen and rebuild the main menu stack.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Flat;
using Flat.Screens;
using Flat.Graphics;
using Flat.Input;

namespace SuperPixelQuest
{
    public class CreditsScreen : GameScreen
    {
        SpriteFont _font;
        SpriteFont _titleFont;
        Texture2D _texture;

        /// <summary>
        /// Set only by the bool constructor; picks which input branch HandleInput runs and whether
        /// Draw shows the back entry.
        /// </summary>
        bool _enableBackButton = false;
        MainMenuEntry _backEntry;

        /// <summary>
        /// Becomes true once _min has passed since the first Update; only the branch without a back
        /// button reads it.
        /// </summary>
        bool _done;
        /// <summary>
        /// TimeSpan.MinValue marks that no Update has run yet.
        /// </summary>
        TimeSpan _start = TimeSpan.MinValue;
        TimeSpan _min = TimeSpan.FromSeconds(0.5);

        /// <summary>
        /// Drawn in the title font above the rest of the credits.
        /// </summary>
        string[] _importantText = new string[] { "Alex Morgan" };
		string[] _text = new string[] { 
			"Play testers:",
			"Sam Porter, Jamie Morgan",
			"Chris Dale, Robin Morgan, Taylor Reed",
            "Special Thanks:",
            "Box2D and Box2D.XNA",
            "The Mutopia Project", 
            "Tepid Monkey Fonts",
            "gamepage.example"
		};

        public CreditsScreen()
        {
        }
        public CreditsScreen(bool backButton)
        {
            _enableBackButton = backButton;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            Vector2 screen = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);

            Rectangle Background = new Rectangle(0, 0, Engine.ScreenWidth, Engine.ScreenHeight);

            Engine.SpriteBatch.Draw(_texture, Background, new Color(55, 55, 55));

            for (int i = 0; i < _importantText.Length; ++i)
            {
                string text = _importantText[i];
                Vector2 titleSize = _titleFont.MeasureString(text);
                // Only the X of the centring is kept; heading lines are stacked from y = 10 by the
                // title font's line spacing.
                Vector2 titlePosition = (screen - titleSize) / 2;
                titlePosition = new Vector2(titlePosition.X, 10 + _titleFont.LineSpacing * i);
                // Alpha follows the screen's TransitionAlpha.
                Color titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
                Engine.SpriteBatch.DrawString(_titleFont, text, titlePosition, titleColor);
            }
            // Body lines start below all heading lines; with one heading they begin one title line
            // below y = 10.
            int titleOffsetY = _importantText.Length * _titleFont.LineSpacing;

            for (int i = 0; i < _text.Length; ++i)
            {
                string text = _text[i];
                Vector2 size = _font.MeasureString(text);
                Vector2 position = (screen - size) / 2;
                position = new Vector2(position.X, 10 + _font.LineSpacing * i + titleOffsetY);
                Color colour = new Color(255, 255, 255, (int)TransitionAlpha);
                Engine.SpriteBatch.DrawString(_font, text, position, colour);
            }

            if (_enableBackButton)
            {
                // Drawn always highlighted, since it is the only entry.
                _backEntry.Draw(gameTime, true, TransitionAlpha);
            }
        }

        #region Game State Management

        public override void LoadContent()
        {
            base.LoadContent();

            _texture = Engine.Content.Load<Texture2D>("Graphics/blank");
            _titleFont = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            _font = FontTransporter.Load(Engine.Content, "Fonts/Leaderboard");

            // The back entry is built in both modes but only drawn and given input when
            // _enableBackButton is set. Its "Select" sound is looked up here, not registered.
            Vector2 backSize = _titleFont.MeasureString(Engine.ResourcesManager.GetString("Menu_Back"));
            Vector2 position = new Vector2(Engine.ScreenWidth - (backSize.X + 5), Engine.ScreenHeight - (_titleFont.LineSpacing - 10));
            _backEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Back"), _titleFont, () =>
            {
                Engine.Screens.RemoveScreen(this);
            }, Engine.Sounds.Get("Select"), ref position);
        }

        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);
            if (_enableBackButton)
            {
                PlayerIndex player;
                // Z or Enter runs the back entry's action, which removes only this screen.
                if (Engine.Input.IsNewKeyPress(Keys.Z) || Engine.Input.IsNewKeyPress( Keys.Enter))
                {
                    _backEntry.Select();
                }
                if (input.IsNewKeyPress(Keys.Escape) ||
                    Engine.Input.IsNewButtonPress(Buttons.Back, PlayerIndex.One, out player))
                {
                    // Escape or Back instead clears every screen and adds the background, rain
                    // effect and main menu screens in that order.
                    foreach (GameScreen i in Engine.Screens.GetScreens())
                        Engine.Screens.RemoveScreen(i);
                    Engine.Screens.AddScreen(new BackgroundScreen("MainMenu"));
                    Engine.Screens.AddScreen(new RainEffectScreen(new Color(255, 231, 145)));
                    Engine.Screens.AddScreen(new MainMenuScreen());

                    if (!Settings.AreEffectsMuted)
                    {
                        Engine.Sounds.Get("Select").Play();
                    }
                }
                _backEntry.HandleInput();
            }
            else
            {
                // Z is ignored until _done is set, half a second after the first Update; after
                // that it clears all screens and rebuilds the main menu stack.
                if (Engine.Input.IsNewKeyPress(Keys.Z) && _done)
                {
                    foreach (GameScreen i in Engine.Screens.GetScreens())
                        Engine.Screens.RemoveScreen(i);
                    Engine.Screens.AddScreen(new BackgroundScreen("MainMenu"));
                    Engine.Screens.AddScreen(new RainEffectScreen(new Color(255, 231, 145)));
                    Engine.Screens.AddScreen(new MainMenuScreen());

                    if (!Settings.AreEffectsMuted)
                    {
                        Engine.Sounds.Get("Select").Play();
                    }
                }
                // A touch tap does the same under the same _done condition.
                if (Engine.Input.IsTouchTap() && _done)
                {
                    foreach (GameScreen i in Engine.Screens.GetScreens())
                        Engine.Screens.RemoveScreen(i);
                    Engine.Screens.AddScreen(new BackgroundScreen("MainMenu"));
                    Engine.Screens.AddScreen(new RainEffectScreen(new Color(255, 231, 145)));
                    Engine.Screens.AddScreen(new MainMenuScreen());

                    if (!Settings.AreEffectsMuted)
                    {
                        Engine.Sounds.Get("Select").Play();
                    }
                }
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // The first Update records the start time, and later calls compare against it.
            // Starting at 3.2 s of game time, _done turns true on the first Update at or after 3.7
            // s.
            if (_start == TimeSpan.MinValue)
            {
                _start = gameTime.TotalGameTime;
            }
            else if (gameTime.TotalGameTime - _start >= _min)
            {
                _done = true;
            }
        }

        #endregion
    }
}
