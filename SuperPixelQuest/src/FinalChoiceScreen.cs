/*
 * Presents the final colour choice as three entries, Red, Green and Blue. Selecting one stores
 * that colour in SuperPixelQuest.FinalChoice and then starts the next story stage. Escape or
 * player one's Back button instead clears all screens and, through a text loading screen, loads
 * the menu stack down to the level select of the current act. _selectedEntry is never changed in
 * this class, so Draw always highlights the first entry.
 */
using System.Collections.Generic;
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
using Flat.StoryEvents;

namespace SuperPixelQuest
{
	public class FinalChoiceScreen : GameScreen
	{
        SpriteFont _font;
        Texture2D _texture;
        Texture2D _bitlessTexture;
        List<MainMenuEntry> _entries;
        int _selectedEntry;

        public FinalChoiceScreen() : base()
        {
            _entries = new List<MainMenuEntry>();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Rectangle Background = new Rectangle(0, 0, Engine.ScreenWidth, Engine.ScreenHeight);
            Engine.SpriteBatch.Draw(_texture, Background, new Color(55, 55, 55));

            // A 64x64 image drawn 70 pixels in from the bottom-right corner, leaving a 6 pixel
            // margin.
            Vector2 bitlessPosition = new Vector2(Engine.ScreenWidth - 70, Engine.ScreenHeight - 70);
            Engine.SpriteBatch.Draw(_bitlessTexture, new Rectangle((int)bitlessPosition.X, (int)bitlessPosition.Y, 64, 64), Color.White);

            foreach (MainMenuEntry entry in _entries)
            {
                entry.Draw(gameTime, entry == _entries[_selectedEntry], TransitionAlpha);
            }
        }

        #region Game State Management

        public override void LoadContent()
        {
            base.LoadContent();

            _texture = Engine.Content.Load<Texture2D>("Graphics/blank");
            _bitlessTexture = Engine.Content.Load<Texture2D>("Graphics/HurtyBlack");
            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");

            // The column is centred using the width of "Green" and a height of three menu lines,
            // one per entry.
            float totalWidth = _font.MeasureString("Green").X;
            float totalHeight = _font.LineSpacing * 3;

            Vector2 position = new Vector2((Engine.ScreenWidth / 2f) - (totalWidth / 2), (Engine.ScreenHeight / 2f) - (totalHeight / 2));

            // The same position variable is passed by ref to all three entries. Each action writes
            // FinalChoice before StartNextStage runs, so the choice is already set by the time
            // that call starts the next stage.
            MainMenuEntry redEntry = new MainMenuEntry("Red", _font, () => { SuperPixelQuest.FinalChoice = ColorChoice.Red; Engine.StoryEvents.StartNextStage(); }, Engine.Sounds.Get("Select"), ref position);
            _entries.Add(redEntry);

            MainMenuEntry greenEntry = new MainMenuEntry("Green", _font, () => { SuperPixelQuest.FinalChoice = ColorChoice.Green; Engine.StoryEvents.StartNextStage(); }, Engine.Sounds.Get("Select"), ref position);
            _entries.Add(greenEntry);

            MainMenuEntry blueEntry = new MainMenuEntry("Blue", _font, () => { SuperPixelQuest.FinalChoice = ColorChoice.Blue; Engine.StoryEvents.StartNextStage(); }, Engine.Sounds.Get("Select"), ref position);
            _entries.Add(blueEntry);
        }
        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);

            PlayerIndex player;

            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.Back, PlayerIndex.One, out player))
            {
                foreach (GameScreen i in Engine.Screens.GetScreens())
                    Engine.Screens.RemoveScreen(i);

                // The level select screen is built from the current act's name, so backing out
                // leads to the act in progress.
                Engine.Screens.Load(null, typeof(TextLoadingScreen), new BackgroundScreen("MainMenu"), new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen(), new WorldSelectScreen(), new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name));

                if (!Settings.AreEffectsMuted)
                {
                    Engine.Sounds.Get("Select").Play();
                }
            }

            // Entries still get their input pass in a frame where Escape was handled.
            foreach (MainMenuEntry entry in _entries)
            {
                entry.HandleInput();
            }
        }
        
        #endregion
	}
}
