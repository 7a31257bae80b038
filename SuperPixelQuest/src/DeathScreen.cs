/*
 * A loading screen that shows a random death message chosen for the current act, plus a small
 * character icon in the bottom-right corner.
 */
using System;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Flat;
using Flat.Input;
using Flat.Objects;
using Flat.Graphics;
using Flat.Screens;

namespace SuperPixelQuest
{
    public class DeathScreen : TextLoadingScreen
    {
        private Texture2D _bitlessTexture;

        const int DeathMessageCount = 5;

        public DeathScreen()
        {
            var r = new Random();
            var messageCount = DeathMessageCount;
            // The act name sets how many messages exist for that act. Any other name keeps the
            // default count of 5.
            switch (Engine.StoryEvents.CurrentAct.Name)
            {
                case "R":
                    messageCount = 5;
                    break;
                case "G":
                    messageCount = 10;
                    break;
                case "B":
                    messageCount = 15;
                    break;
                case "0":
                    messageCount = 20;
                    break;
                case "TRIALS":
                    messageCount = 20;
                    break;
                default:
                    break;
            }
            // The resource key is built from the act name and a random index below the count. Act
            // G can yield Death_LoadG0 through Death_LoadG9, and the result replaces the base
            // class's default text.
            _loadingMessage = Engine.ResourcesManager.GetString("Death_Load" + Engine.StoryEvents.CurrentAct.Name + r.Next(messageCount));
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // The 64-pixel icon sits 70 pixels in from the bottom-right corner, drawn over the
            // base class's background and text.
            Vector2 bitless = new Vector2(Engine.ScreenWidth - 70, Engine.ScreenHeight - 70);
            Engine.SpriteBatch.Draw(_bitlessTexture, new Rectangle((int)bitless.X, (int)bitless.Y, 64, 64), Color.White);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _bitlessTexture = Engine.Content.Load<Texture2D>("Graphics/HurtyBlack");
        }
    }
}
