/*
 * Shows a full-height dark grey popup with two menu entries: one opens a DeathAdScreen and one
 * closes this popup. LoadContent loads the font and blank texture and builds the entries, so it
 * must run before Draw, which uses both and indexes the entry list. Draw paints the panel and the
 * entries, and HandleInput forwards to every entry, whose callbacks change the screen stack.
 */
using System;
using System.Collections.Generic;
using Flat.Screens;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Flat;
using Flat.Input;
using Flat.Graphics;

namespace SuperPixelQuest
{
    public class AdvertisingOptionsScreen : GameScreen
    {
        private SpriteFont _font;
        private Color _darkGrey = new Color(55, 55, 55);
        private List<MenuEntry> _entries;
        private int _selectedEntry = 0;
        private Texture2D _blank;
        public event EventHandler<AreYouSureEventArgs> Accepted;

        public AdvertisingOptionsScreen()
        {
            this.IsPopup = true;

            _entries = new List<MenuEntry>();
        }

        public override void Draw(GameTime gameTime)
        {
            // An inactive screen draws nothing, neither the panel nor the entries.
            if (!IsActive)
                return;

            var offset = 0;
            var padLeftRight = 25;
            var padTopBot = 0;

            // The panel width comes from the menu font's measure of this fixed string, not from
            // the entries. For example, a measured width of 200 on an 800-wide screen gives
            // boxPos.X = 300; with 25 pixels of padding on each side, the rect starts at x 275 and
            // is 250 wide.
            var width = _font.MeasureString("Permanently disable").X;
            float height = Engine.ScreenHeight - offset;

            // Since height equals the screen height while offset is 0, boxPos.Y works out to 0 and
            // the panel runs from top to bottom.
            var boxPos = new Vector2(Engine.ScreenWidth / 2f - width / 2, Engine.ScreenHeight / 2f - height / 2);
            var boxRect = new Rectangle((int)boxPos.X - padLeftRight, (int)boxPos.Y, (int)width + padLeftRight * 2, (int)height + padTopBot * 2);

            Engine.SpriteBatch.Draw(_blank, boxRect, _darkGrey);

            // The entry at index _selectedEntry is drawn highlighted, and TransitionAlpha fades
            // every entry along with the screen.
            foreach (var entry in _entries)
                entry.Draw(gameTime, entry == _entries[_selectedEntry], TransitionAlpha);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);

            // The InputManager is not handed on, because each entry's HandleInput takes no
            // arguments.
            foreach (var entry in _entries)
                entry.HandleInput();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");

            var screenSize = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
            var labelSize = _font.MeasureString("Watch a video");
            // The starting Y cancels out to a fixed 50: on a 480-high screen, 240 - 240 + 50 = 50.
            // X centres the "Watch a video" label.
            var entryPos = new Vector2(Engine.ScreenWidth / 2f - labelSize.X / 2, Engine.ScreenHeight / 2f - screenSize.Y / 2 + 50);
            // Both entries get the same entryPos by ref. Their vertical spacing therefore
            // depends on MainMenuEntry advancing that value.
            var videoEntry = new MainMenuEntry("Watch a video", _font, () =>
            {
                // The ad screen is added on top, and this popup is not removed here.
                Engine.Screens.AddScreen(new DeathAdScreen(true));
            }, Engine.Sounds.Get("Select"), ref entryPos);
            this._entries.Add(videoEntry);
            MainMenuEntry cancelEntry = new MainMenuEntry("Cancel", _font, () =>
            {
                Engine.Screens.RemoveScreen(this);
            }, Engine.Sounds.Get("Select"), ref entryPos);
            this._entries.Add(cancelEntry);
        }
    }
}
