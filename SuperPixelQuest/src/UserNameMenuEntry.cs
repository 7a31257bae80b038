/*
 * A menu entry showing a fixed title, white normally and yellow when selected, drawn with the
 * given alpha. Each draw resizes Bounds to the measured title so the bounds match the text.
 * Selecting it plays its sound unless effects are muted.
 */
using Flat.Screens;
using Microsoft.Xna.Framework;
using Flat;
using Flat.Interfaces;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace SuperPixelQuest
{
    internal class UserNameMenuEntry : MenuEntry
    {
        private ISound _effect;
        private SpriteFont _font;


        public override void Draw(GameTime gameTime, bool isSelected, byte alpha)
        {
            const string title = "Secret Identity";
            Vector2 titleSize = _font.MeasureString(title);
            Bounds = new Rectangle(Bounds.X,Bounds.Y, (int)titleSize.X,(int)titleSize.Y);
            
            Color textColor = Color.White;


            textColor = !isSelected ? Color.White : Color.Yellow;
            textColor = new Color(textColor.R, textColor.G, textColor.B, alpha);
            Engine.SpriteBatch.DrawString(_font, title, new Vector2(Bounds.Location.X,Bounds.Location.Y), textColor);
        }

        public override void Select()
        {
            base.Select();
            if (!Settings.AreEffectsMuted)
                _effect.Play();
        }
    }
}
