/*
 * Draws one tile in the level select grid and reacts when it is chosen. The constructor fixes the
 * tile's bounds at the passed position and moves that position right by the width, so a caller can
 * lay out a row by reusing one vector. Draw fills the bounds with the text colour as a border,
 * paints an inset fill over it, then centres the label; Select pauses the title music and plays
 * the effect.
 */
using Flat;
using Flat.Interfaces;
using Flat.Screens;
using Flat.Sound;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPixelQuest
{
    class LevelSelectMenuEntry : MenuEntry
    {
        private ISound _effect;
        private SpriteFont _font;
        private Color _color;
        private Color _textColor;
        private string _text;
        private Vector2 _textSize;
        private Texture2D _blank;
        private bool _completed;

        /// <summary>
        /// A width by height tile at position; position moves right by the width for the next.
        /// </summary>
        public LevelSelectMenuEntry(string text, SpriteFont font, Color textColor, int width, int height, Color color,
            System.Action selectAction, ISound effect, bool completed, ref Vector2 position)
            : base(selectAction)
        {
            _text = text;
            _font = font;
            _textColor = textColor;
            _color = color;
            _effect = effect;
            _completed = completed;
            _textSize = font.MeasureString(text);
            // Each tile loads the blank texture for its border and fill.
            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");
            Bounds = new Rectangle((int)position.X, (int)position.Y, width, height);
            position.X += width;
        }

        public override void Draw(GameTime gameTime, bool isSelected, byte alpha)
        {
            Color colorToUse = _color;

            // Selection shows only when the keyboard is active; the selected tile's fill becomes
            // translucent grey with an alpha of 155.
            if(Settings.KeyboardActivated)
                colorToUse = isSelected ? new Color(Color.Gray, 155) : colorToUse;

            // The full bounds in the text colour leave a 2 pixel border around the inset fill.
            Engine.SpriteBatch.Draw(_blank, Bounds, _textColor);
            Engine.SpriteBatch.Draw(_blank, new Rectangle(Bounds.X + 2, Bounds.Y + 2, Bounds.Width - 4, Bounds.Width - 4), colorToUse);

            // The label is centred on the tile's width, vertically centred on the font's line
            // spacing and lowered 5 pixels; completed levels draw it white.
            Engine.SpriteBatch.DrawString(_font, _text,
                          new Vector2(Bounds.Location.X + (Bounds.Width / 2 - _textSize.X / 2f),
                                      Bounds.Location.Y + ((Bounds.Height / 2) - _font.LineSpacing / 2f + 5)),
                          _completed ? Color.White : _textColor);
        }

        public override void Select()
        {
            base.Select();

            ((SimpleMusic)Engine.Sounds.Get("TitleMusic")).Pause();

            if (!Settings.AreEffectsMuted)
            {
                _effect.Play();
            }
        }
    }
}
