/*
 * Shows a full-height dark grey popup saying that ads can be turned off in settings, with a resume
 * entry and an options entry below the text. LoadContent loads the menu and title fonts and the
 * blank texture and builds both entries, so it must run before Draw. Draw paints the panel, three
 * centred text lines and the entries, and HandleInput passes control to every entry. Resume
 * removes the popup and raises Accepted, while options opens an OptionsScreen on top.
 */
using System;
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
    public class DisableAdsScreen : GameScreen
    {
        private SpriteFont _font;
        private SpriteFont _title;
        private Color _darkGrey = new Color(55, 55, 55);
        private List<MenuEntry> _entries;
        private int _selectedEntry = 0;
        private Texture2D _blank;
        /// <summary>
        /// Raised with an empty EventArgs only from the resume entry's callback, after this screen
        /// has been asked to leave the stack.
        /// </summary>
        public event EventHandler Accepted;

        public DisableAdsScreen()
        {
            this.IsPopup = true;

            _entries = new List<MenuEntry>();
        }

        public override void Draw(GameTime gameTime)
        {
            if (!IsActive)
                return;
            var line1 = "Don't like ads?";
            var line1Size = _title.MeasureString(line1);
            var line1Position = new Vector2(Engine.ScreenWidth / 2f - line1Size.X / 2, 5);
            var line2 = "Options to disable them";
            var line2Size = _font.MeasureString(line2);
            var line2Position = new Vector2(Engine.ScreenWidth / 2f - line2Size.X / 2, _title.LineSpacing);
            var line3 = "are in settings!";
            var line3Size = _font.MeasureString(line3);
            var line3Position = new Vector2(Engine.ScreenWidth / 2f - line3Size.X / 2, _title.LineSpacing + _font.LineSpacing);

            var offset = 0;
            var padLeftRight = 25;
            var padTopBot = 0;

            // The panel is as wide as the first line in the title font, plus 25 pixels of padding
            // on each side. Because offset and padTopBot are 0, it is as tall as the whole screen.
            var size = _title.MeasureString(line1);
            var width = size.X;
            float height = Engine.ScreenHeight - offset;

            var boxPos = new Vector2(Engine.ScreenWidth / 2f - width / 2, Engine.ScreenHeight / 2f - height / 2);
            var boxRect = new Rectangle((int)boxPos.X - padLeftRight, (int)boxPos.Y, (int)width + padLeftRight * 2, (int)height + padTopBot * 2);

            Engine.SpriteBatch.Draw(_blank, boxRect, _darkGrey);
            Engine.SpriteBatch.DrawString(_title, line1, new Vector2(line1Position.X, 5), Color.White);
            Engine.SpriteBatch.DrawString(_font, line2, new Vector2(line2Position.X, line2Position.Y), Color.White);
            Engine.SpriteBatch.DrawString(_font, line3, new Vector2(line3Position.X, line3Position.Y), Color.White);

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
            var labelSize = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_World"));
            // X centres the Menu_World resource string, and both entries share that position. Y
            // works out to 200 whatever the screen height.
            var entryPos = new Vector2(Engine.ScreenWidth / 2f - labelSize.X / 2, Engine.ScreenHeight / 2f - screenSize.Y / 2 + 200);
            var resumeEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Resume"), _font, () =>
            {
                // The removal comes before the event, so Accepted handlers run after the removal
                // has been requested. The null check skips raising the event when nobody has
                // subscribed.
                Engine.Screens.RemoveScreen(this);

                if (Accepted != null)
                    Accepted(this, new EventArgs());

            }, Engine.Sounds.Get("Select"), ref entryPos);
            this._entries.Add(resumeEntry);

            var optionsEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Options"), _font, () =>
            {
                // The options screen goes on top, and this popup stays where it is.
                Engine.Screens.AddScreen(new OptionsScreen(true));
            }, Engine.Sounds.Get("Select"), ref entryPos);
            this._entries.Add(optionsEntry);
        }
    }
}
