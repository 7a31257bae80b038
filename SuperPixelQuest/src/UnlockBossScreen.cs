/*
 * Tells the player they aren't strong enough yet: it tints the whole screen dark, draws an icon in
 * the bottom-right corner and two centered lines of text. Update stamps the first frame's time and
 * sets _done half a second later. _done gates dismissal by Z, Enter or touch, while Escape and
 * gamepad B dismiss at once. Dismissing removes every screen, loads a fresh menu stack through
 * TextLoadingScreen that ends on the current act's level select, and plays the select sound unless
 * effects are muted.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Screens;
using Flat.StoryEvents;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPixelQuest
{
    public class UnlockBossScreen : GameScreen
    {
        private SpriteFont _font;
        private Texture2D _texture;
        private Texture2D _bitlessTexture;

        private bool _done;
        private TimeSpan _start = TimeSpan.MinValue;
        /// <summary>
        /// Minimum time the message stays up before Z, Enter or a tap can dismiss it.
        /// </summary>
        private TimeSpan _min = TimeSpan.FromSeconds(0.5);

        public UnlockBossScreen()
        {
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            Vector2 dim = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
            Rectangle fullScreenRectangle = new Rectangle(0, 0, Engine.ScreenWidth, Engine.ScreenHeight);
            // The blank texture tinted (55,55,55) covers the whole screen as a dark backdrop.
            Engine.SpriteBatch.Draw(_texture, fullScreenRectangle, new Color(55, 55, 55));

            // A 64x64 icon with a 6-pixel margin, e.g. an 800x480 screen places it from (730, 410)
            // to (794, 474).
            Vector2 bitlessDisplay = new Vector2(Engine.ScreenWidth - 70, Engine.ScreenHeight - 70);
            Rectangle bitlessDest = new Rectangle((int)bitlessDisplay.X, (int)bitlessDisplay.Y, 64, 64);
            Engine.SpriteBatch.Draw(_bitlessTexture, bitlessDest, Color.White);



            string displayString = "You aren't strong";
            Vector2 firstStringDim = _font.MeasureString(displayString);
            Vector2 firstStringPos = (dim - firstStringDim) / 2;

            displayString = "enough yet.";
            Vector2 secondStringDim = _font.MeasureString(displayString);
            Vector2 secondStringPos = (dim - secondStringDim) / 2;
            // The second line is centered on its own width, then moved down one line spacing so it
            // sits below the first.
            secondStringPos = new Vector2(secondStringPos.X, secondStringPos.Y + _font.LineSpacing);


            // Text alpha follows TransitionAlpha, so the words fade with the screen transition.
            Color c = new Color(255, 255, 255, (int)TransitionAlpha);
            Engine.SpriteBatch.DrawString(_font, "You aren't strong", firstStringPos, c);
            Engine.SpriteBatch.DrawString(_font, "enough yet.", secondStringPos, c);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            _texture = Engine.Content.Load<Texture2D>("Graphics/blank");
            _bitlessTexture = Engine.Content.Load<Texture2D>("Graphics/HurtyBlack");
            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
        }

        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);
            PlayerIndex playerIndex;
            // Z and Enter need _done; Escape and gamepad B are accepted from the first frame.
            if (((Engine.Input.IsNewKeyPress(Keys.Z) || Engine.Input.IsNewKeyPress(Keys.Enter)) && _done) || (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, PlayerIndex.One, out playerIndex)))
            {
                foreach (GameScreen screen in Engine.Screens.GetScreens())
                    Engine.Screens.RemoveScreen(screen);
                // Screens are listed bottom to top, ending on the level list of the current act.
                Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
                                            new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen(),
                                            new WorldSelectScreen(),
                                            new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name));
                if (!Settings.AreEffectsMuted)
                    Engine.Sounds.Get("Select").Play();


            }
            // Touch dismissal, gated by _done like Z and Enter, rebuilds the same screen stack.
            if (Engine.Input.IsTouchTap() && _done)
            {
                foreach (GameScreen screen in Engine.Screens.GetScreens())
                    Engine.Screens.RemoveScreen(screen);
                Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
                                            new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen(),
                                            new WorldSelectScreen(),
                                            new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name));
                if (!Settings.AreEffectsMuted)
                    Engine.Sounds.Get("Select").Play();


            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The first Update only stamps the time, so _done can turn on no earlier than a later
            // frame. E.g. a stamp at 5.0 s and a frame at 5.5 s meets the inclusive 0.5 s limit.
            if (_start == TimeSpan.MinValue)
                _start = gameTime.TotalGameTime;
            else if (gameTime.TotalGameTime - _start >= _min)
                _done = true;



        }
    }
}
