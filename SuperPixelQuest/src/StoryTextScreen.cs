/*
 * Shows one to four centered lines of story text over a dark full-screen fill before a stage, then
 * lets the player continue or go back to the menus. Update arms the screen half a second after its
 * first update. Once the screen is armed, Z, Enter or a touch tap asks Engine.StoryEvents to start
 * the next stage. Escape or Back works at any time: it removes every screen and loads the menu
 * stack at the current act's level select.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Screens;

namespace SuperPixelQuest
{
    public class StoryTextScreen : GameScreen
    {
        private string[] _text;
        private SpriteFont _font;
        private Texture2D _texture;
        private Texture2D _bitlessTexture;

        TimeSpan _start = TimeSpan.MinValue;
        TimeSpan _min = TimeSpan.FromSeconds(0.5);

        bool _done;

        public StoryTextScreen(string text)
        {
            _text = new string[1];
            _text[0] = text;
        }

        public StoryTextScreen(string text, string text2)
        {
            _text = new string[2];
            _text[0] = text;
            _text[1] = text2;
        }

        public StoryTextScreen(string text, string text2, string text3)
        {
            _text = new string[3];
            _text[0] = text;
            _text[1] = text2;
            _text[2] = text3;
        }

        public StoryTextScreen(string text, string text2, string text3, string text4)
        {
            _text = new string[4];
            _text[0] = text;
            _text[1] = text2;
            _text[2] = text3;
            _text[3] = text4;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Vector2 viewport = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
            Rectangle destinationRectangle = new Rectangle(0, 0, Engine.ScreenWidth, Engine.ScreenHeight);
            // The blank texture tinted 55,55,55 darkens the whole screen behind the text.
            Engine.SpriteBatch.Draw(_texture, destinationRectangle, new Color(55, 55, 55));

            Vector2 bitless = new Vector2(Engine.ScreenWidth - 70, Engine.ScreenHeight - 70);
            Engine.SpriteBatch.Draw(_bitlessTexture, new Rectangle((int)bitless.X, (int)bitless.Y, 64, 64), Color.White);

            for (int i = 0; i < _text.Length; i++)
            {
                var currentText = _text[i];
                var textSize = _font.MeasureString(currentText);
                // The lines form one block centered vertically, and each line is centered
                // horizontally. With a height of 480, LineSpacing 30 and three lines, they start
                // at y 195, 225 and 255.
                var position = new Vector2((viewport.X - textSize.X) / 2f, (viewport.Y - (_font.LineSpacing * _text.Length)) / 2f);
                position = new Vector2(position.X, position.Y + _font.LineSpacing * i);

                // Text alpha follows the screen transition, so the lines fade in and out with it.
                var color = new Color(255, 255, 255, (int)base.TransitionAlpha);

                Engine.SpriteBatch.DrawString(_font, currentText, position, color);
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _texture = Engine.Content.Load<Texture2D>("Graphics/blank");
            _bitlessTexture = Engine.Content.Load<Texture2D>("Graphics/HurtyBlack");
            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");

            // Sounds are paused as soon as content loads, and nothing in this screen resumes them.
            Engine.Sounds.Pause();
        }

        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);

            if (Engine.Input.IsNewKeyPress(Keys.Z) || Engine.Input.IsNewKeyPress(Keys.Enter))
            {
                // Confirm presses made before _done is set are ignored, not queued.
                if (_done)
                {
                    Engine.StoryEvents.StartNextStage(PlayerIndex.One);
                }
            }

            var player = PlayerIndex.One;
            if (input.IsNewKeyPress(Keys.Escape) ||
                Engine.Input.IsNewButtonPress(Buttons.Back, PlayerIndex.One, out player))
            {
                // Every screen, this one included, is removed before the menu stack is loaded.
                foreach (var screen in Engine.Screens.GetScreens())
                {
                    Engine.Screens.RemoveScreen(screen);
                }

                // This loads the background, rain effect, main menu, world select and level select
                // for the current act, passing TextLoadingScreen's type.
                Engine.Screens.Load(null, typeof(TextLoadingScreen)
                    , new BackgroundScreen("MainMenu")
                    , new RainEffectScreen(new Color(255, 231, 145))
                    , new MainMenuScreen()
                    , new WorldSelectScreen()
                    , new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name));
                if (!Settings.AreEffectsMuted)
                {
                    Engine.Sounds.Get("Select").Play();
                }
            }

            if (Engine.Input.IsTouchTap())
            {
                if (_done)
                {
                    Engine.StoryEvents.StartNextStage(PlayerIndex.One);
                }
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The first Update only records the start time, so _done needs at least one later
            // Update at or past 0.5 s.
            if (_start == TimeSpan.MinValue)
            {
                _start = gameTime.TotalGameTime;
            }
            else
            {
                if (gameTime.TotalGameTime - _start >= _min)
                    _done = true;
            }
        }
    }
}
