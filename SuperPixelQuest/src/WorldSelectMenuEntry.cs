/*
 * A world tile for the world select menu: a border drawn in the text colour, an inner fill and a
 * centered label. The constructor places the tile at the caller's position and moves that position
 * right by the tile width, so tiles built one after another form a row. Selecting a tile plays its
 * sound unless effects are muted.
 */
using Flat.Screens;
using Microsoft.Xna.Framework;
using Flat;
using Flat.Interfaces;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace SuperPixelQuest
{
    public class WorldSelectMenuEntry : MenuEntry
    {
        private ISound _effect;
        private SpriteFont _font;
        private Color _color;
        private string _text;
        private Vector2 _textSize;
        private Texture2D _blank;
        private Color _textColor;
        private bool _completed;

        /// <summary>
        /// A width by height tile at position; position moves right by the width for the next.
        /// </summary>
        public WorldSelectMenuEntry(string text, SpriteFont font, Color textColor, int width, int height, Color color,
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
            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");
            Bounds = new Rectangle((int)position.X, (int)position.Y, width, height);
            position.X += width;
        }

        public override void Draw(GameTime gameTime, bool isSelected, byte alpha)
        {
            Color c = _color;
            // Only with keyboard navigation on does the selected tile's fill become a translucent
            // gray.
            if (Settings.KeyboardActivated)
            {
                c = !isSelected ? c : new Color(Color.Gray, 155);
            }

            Engine.SpriteBatch.Draw(_blank, Bounds, _textColor);
            // The fill is inset 2 pixels on every side, leaving a 2-pixel border in the text
            // colour.
            Engine.SpriteBatch.Draw(_blank, new Rectangle(Bounds.X + 2, Bounds.Y + 2, Bounds.Width - 4, Bounds.Height - 4), c);
            // The label is centered horizontally and shifted 5 pixels below vertical center;
            // completed worlds draw it white.
            Engine.SpriteBatch.DrawString(_font, _text, new Vector2(Bounds.Location.X + (Bounds.Width / 2 - _textSize.X / 2.0f), Bounds.Location.Y + (Bounds.Height / 2 - _font.LineSpacing/2f + 5)),_completed ? Color.White : _textColor);
        }

        public override void Select()
        {
            base.Select();
            if (!Settings.AreEffectsMuted)
                _effect.Play();
        }
    }
}
