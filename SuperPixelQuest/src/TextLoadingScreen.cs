/*
 * A loading screen that shows a message centered over a full-screen background, with zero
 * transition time both on and off. Subclasses such as DeathScreen replace the protected
 * _loadingMessage in their constructors.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Flat;
using Flat.Input;
using Flat.Screens;

namespace SuperPixelQuest
{
    public class TextLoadingScreen : LoadingScreen
    {
        SpriteFont font;
        Texture2D _texture;

        protected string _loadingMessage = "LOADING...";

        public TextLoadingScreen() : base() 
        {
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;
        }

        public override void LoadContent()
        {
            // This override does not call the base LoadContent. DeathScreen reaches it through its
            // own base.LoadContent call before loading its icon.
            _texture = Engine.Content.Load<Texture2D>("Graphics/LoadBackground");
            font = FontTransporter.Load(Engine.Content, "Fonts/Title");
        }

        public override void UnloadContent()
        {
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Nothing is drawn once the screen starts exiting.
            if (!IsExiting)
            {
                Vector2 viewport = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
                Rectangle destinationRectangle = new Rectangle(0, 0, Engine.ScreenWidth, Engine.ScreenHeight);
                Vector2 textSize = font.MeasureString(_loadingMessage);
                // The text is centered on both axes by halving the leftover space.
                Vector2 position = (viewport - textSize) / 2f;
                Color color = new Color(255, 255, 255, 255);

                Engine.SpriteBatch.Draw(_texture, destinationRectangle, color);

                Engine.SpriteBatch.DrawString(font, _loadingMessage, position, color);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
}
