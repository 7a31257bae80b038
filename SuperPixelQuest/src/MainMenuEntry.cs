/*
 * A menu entry that is either a text label or an icon, depending on which constructor built it.
 * Each constructor sets Bounds from the content size at the passed position and then moves that
 * position down, so successive entries stack vertically. Draw and HandleInput do nothing while
 * Active is false, and Select plays the effect unless effects are muted.
 */
using Flat;
using Flat.Interfaces;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPixelQuest
{
    class MainMenuEntry : MenuEntry
    {
        private ISound _effect;
        private SpriteFont _font;
        private string _text;
        /// <summary>
        /// True from both constructors; setting it false hides the entry and stops its input.
        /// </summary>
        public bool Active;
        private Color _color;
        private Texture2D _icon;

        /// <summary>
        /// A text entry at position, one font line high; position moves down a line for the next.
        /// </summary>
        public MainMenuEntry(string text, SpriteFont font, System.Action selectAction, ISound effect, ref Vector2 position)
            : base(selectAction)
        {
            _text = text;
            _font = font;
            _effect = effect;
            _color = Color.White;
            Active = true;
            // Bounds are as wide as the measured text and one font line high.
            Bounds = new Rectangle((int)position.X, (int)position.Y, (int)font.MeasureString(text).X, font.LineSpacing);
            position.Y += font.LineSpacing;
        }

        /// <summary>
        /// An icon entry the size of its texture at position; position moves down past it.
        /// </summary>
        public MainMenuEntry(Texture2D icon, System.Action selectAction, ISound effect, ref Vector2 position)
            : base(selectAction)
        {
            _icon = icon;
            _effect = effect;
            _color = Color.White;
            Active = true;
            // Bounds match the texture's size, so the icon is drawn unscaled.
            Bounds = new Rectangle((int)position.X, (int)position.Y, icon.Width, icon.Height);
            position.Y += icon.Height;
        }

        public override void Draw(GameTime gameTime, bool isSelected, byte alpha)
        {
            if(Active)
            {
                Color color = _color;

                // Apply alpha to the colour.
                color = new Color(color.R, color.G, color.B, alpha);

                // Only the icon constructor leaves _text null, so this test picks the kind of
                // entry.
                if (_text != null)
                {
                    Engine.SpriteBatch.DrawString(_font, _text,
                                new Vector2(Bounds.Location.X, Bounds.Location.Y), color);
                }
                else
                {
                    Engine.SpriteBatch.Draw(_icon, Bounds, color);
                }
            }
        }

        public override void HandleInput()
        {
            if(Active)
            {
                base.HandleInput();
            }
        }

        public override void Select()
        {
            base.Select();

            if (!Settings.AreEffectsMuted)
            {
                _effect.Play();
            }
        }
    }
}
