/*
 * Shows a full-height dark grey popup introducing trials, with a title, three centred lines of
 * text and one continue entry that closes it. LoadContent loads both fonts and the blank texture
 * and builds the entry, so it must run before Draw, which reads the fonts and indexes the entry
 * list. HandleInput forwards to the entry, and Update only defers to the base screen.
 */
using System.Collections.Generic;
using System.Text;
using Flat.Screens;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Flat;
using Flat.Input;
using Flat.Graphics;

namespace SuperPixelQuest
{
    public class TrialsIntroDialog : GameScreen
    {
        private SpriteFont _font;
        private SpriteFont _title;
        private Color _darkGrey = new Color(55, 55, 55);
        private List<MenuEntry> _entries;
        private int _selectedEntry = 0;
        private Texture2D _blank;
        /// <summary>
        /// The entry list is created here so that LoadContent can add to it.
        /// </summary>
        public TrialsIntroDialog()
        {
            this.IsPopup = true;

            _entries = new List<MenuEntry>();
        }

        public override void Draw(GameTime gameTime)
        {
            // An inactive dialog draws nothing at all.
            if (!IsActive)
                return;
            var line1 = "Trials!";
            var line1Size = _title.MeasureString(line1);
            var line1Position = new Vector2(Engine.ScreenWidth / 2f - line1Size.X / 2, 5);
            var line2 = "Challenge your friends!";
            var line2Size = _font.MeasureString(line2);
            // The text rows stack from the title's line spacing. With a title spacing of 40 and a
            // menu spacing of 24, lines two, three and four sit at y 40, 64 and 88.
            var line2Position = new Vector2(Engine.ScreenWidth / 2f - line2Size.X / 2, _title.LineSpacing);
            var line3 = "Deaths reset after";
            var line3Size = _font.MeasureString(line3);
            var line3Position = new Vector2(Engine.ScreenWidth / 2f - line3Size.X / 2, _title.LineSpacing + _font.LineSpacing);
            var line4 = "5 minutes.";
            var line4Size = _font.MeasureString(line4);
            // The fourth line is one more font line-spacing lower.
            var line4Position = new Vector2(Engine.ScreenWidth / 2f - line4Size.X / 2, _title.LineSpacing + _font.LineSpacing * 2);

            var offset = 0;
            var padLeftRight = 25;
            var padTopBot = 0;

            // The panel width is the title-font width of "Challenge your friends!", padded 25
            // pixels on each side. With offset 0, the height is the whole screen.
            var size = _title.MeasureString(line2);
            var width = size.X;
            float height = Engine.ScreenHeight - offset;

            var boxPos = new Vector2(Engine.ScreenWidth / 2f - width / 2, Engine.ScreenHeight / 2f - height / 2);
            var boxRect = new Rectangle((int)boxPos.X - padLeftRight, (int)boxPos.Y, (int)width + padLeftRight * 2, (int)height + padTopBot * 2);

            Engine.SpriteBatch.Draw(_blank, boxRect, _darkGrey);
            Engine.SpriteBatch.DrawString(_title, line1, new Vector2(line1Position.X, 5), Color.White);
            Engine.SpriteBatch.DrawString(_font, line2, new Vector2(line2Position.X, line2Position.Y), Color.White);
            Engine.SpriteBatch.DrawString(_font, line3, new Vector2(line3Position.X, line3Position.Y), Color.White);
            Engine.SpriteBatch.DrawString(_font, line4, new Vector2(line4Position.X, line4Position.Y), Color.White);

            // The entry at index _selectedEntry is highlighted, and every entry fades by
            // TransitionAlpha.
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

            // The InputManager is not passed on, because each entry's HandleInput takes no
            // arguments.
            foreach (var entry in _entries)
                entry.HandleInput();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            _title = FontTransporter.Load(Engine.Content, "Fonts/Title");
            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");

            var screenSize = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
            var labelSize = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_Continue"));
            // Y cancels out to 200; on a 720-high screen, for example, 360 - 360 + 200 = 200. X
            // centres the Menu_Continue label, which is also the entry's own text.
            var entryPos = new Vector2(Engine.ScreenWidth / 2f - labelSize.X / 2, Engine.ScreenHeight / 2f - screenSize.Y / 2 + 200);
            var continueEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Continue"), _font, () =>
            {
                // Continue only removes this popup and raises no event.
                Engine.Screens.RemoveScreen(this);
            }, Engine.Sounds.Get("Select"), ref entryPos);
            this._entries.Add(continueEntry);
        }
    }
}
