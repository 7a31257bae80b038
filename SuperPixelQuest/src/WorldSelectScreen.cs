/*
 * The world selection menu. LoadContent builds a row of four world tiles and a Back entry, Draw
 * draws each entry, and HandleInput passes input to each entry after checking Escape or gamepad B.
 * The first tile always opens its level select. Each later tile opens its own only once the
 * previous world is marked complete in Settings, and until then it is filled dark grey. A tile's
 * label turns white when its own world is complete.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Screens;
using Flat.Sound;
using Microsoft.Xna.Framework.Input.Touch;

namespace SuperPixelQuest
{
    internal class WorldSelectScreen : GameScreen
    {
        private SpriteFont _font;
        private List<MenuEntry> _entries;
        private Color _darkGrey = new Color(55, 55, 55, 255);
        private const string ContentPath = @"Fonts/LevelSelect";

        public WorldSelectScreen()
        {
            _entries = new List<MenuEntry>();
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (MenuEntry entry in _entries)
            {
                // Every entry is drawn with isSelected false from this screen.
                bool isSelected = false;
                entry.Draw(gameTime, isSelected, TransitionAlpha);
            }
        }

        public override void HandleInput(InputManager input)
        {

            PlayerIndex playerIndex;
            // Escape or gamepad B close this screen; entries still get their input afterwards in
            // the same frame.
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, PlayerIndex.One, out playerIndex))
            {
                Engine.Screens.RemoveScreen(this);
                if (!Settings.AreEffectsMuted)
                    Engine.Sounds.Get("Select").Play();
            }


            foreach (MenuEntry entry in _entries)
                entry.HandleInput();
        }

        public override void LoadContent()
        {
            base.LoadContent();
            _font = FontTransporter.Load(Engine.Content, ContentPath);
            Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");

            // Starts the row at a tenth of the width, so four 0.2-width tiles span 0.1 to 0.9.
            // E.g. width 800 gives x = 400 - 320 = 80, tiles at 80, 240, 400 and 560, and y = 100.
            Vector2 control = new Vector2(Engine.ScreenWidth / 2 - (float)Math.Ceiling(Engine.ScreenWidth * 0.2f * 2), (int)(Engine.ScreenWidth * 0.125f));

            // control is passed by ref, and each tile's constructor moves it right for the next
            // tile.
            _entries.Add(new WorldSelectMenuEntry("R", _font, new Color(173, 27, 5), (int)(Engine.ScreenWidth * 0.2f), (int)(Engine.ScreenWidth * 0.2f), new Color(248, 51, 22), () =>
            {
                Engine.Screens.AddScreen(new LevelSelectScreen("R"));
            }, Engine.Sounds.Get("Select"), Settings.WorldRComplete, ref control));

            // The fill colour reflects Settings at load time, but the action rechecks completion
            // each time it is selected.
            _entries.Add(new WorldSelectMenuEntry("G", _font,  new Color(21, 102, 19), (int)(Engine.ScreenWidth * 0.2f), (int)(Engine.ScreenWidth * 0.2f), Settings.WorldRComplete ?  new Color(36, 177, 33) : _darkGrey, () =>
            {
                if (Settings.WorldRComplete) Engine.Screens.AddScreen(new LevelSelectScreen("G"));
            }, Engine.Sounds.Get("Select"), Settings.WorldGComplete, ref control));

            _entries.Add(new WorldSelectMenuEntry("B", _font, new Color(0, 105, 151), (int)(Engine.ScreenWidth * 0.2f), (int)(Engine.ScreenWidth * 0.2f), Settings.WorldGComplete ? new Color(0, 162, 232) : _darkGrey, () =>
            {
                if (Settings.WorldGComplete) Engine.Screens.AddScreen(new LevelSelectScreen("B"));
            }, Engine.Sounds.Get("Select"), Settings.WorldBComplete, ref control));

            _entries.Add(new WorldSelectMenuEntry("0", _font, new Color(55, 55, 55, 200), (int)(Engine.ScreenWidth * 0.2f), (int)(Engine.ScreenWidth * 0.2f), Settings.WorldBComplete ? new Color(55, 55, 55, 175) : _darkGrey, () =>
            {
                if (Settings.WorldBComplete) Engine.Screens.AddScreen(new LevelSelectScreen("0"));
            }, Engine.Sounds.Get("Select"), Settings.WorldAComplete, ref control));

            // Places Back 5 pixels from the right edge, e.g. LineSpacing 40 on a 480-high screen
            // gives y = 450.
            Vector2 size = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_Back"));
            Vector2 position = new Vector2(Engine.ScreenWidth - (size.X + 5),
                                           Engine.ScreenHeight - (_font.LineSpacing - 10));
           
            // Back simply removes this screen, returning to whatever screen lies beneath it.
            _entries.Add(new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Back"), _font,
                                      () => Engine.Screens.RemoveScreen(this), Engine.Sounds.Get("Select"), ref position));
        }

    }
}
