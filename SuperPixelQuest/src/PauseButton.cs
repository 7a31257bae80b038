/*
 * An icon-only menu entry fixed as a 32x32 square near the top-right corner. It loads its pause
 * texture when constructed, draws it tinted dark grey when selected, and on selection runs the
 * base action and then plays the given sound unless effects are muted.
 */
using System;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Interfaces;
using Flat.Screens;
using Flat.Sound;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPixelQuest
{
    /// <summary>
    /// Helper class represents a menu entry.
    /// </summary>
    public class PauseButton : MenuEntry
    {
        private ISound _effect;
        private Texture2D _texture;

        public PauseButton( Action selectAction, ISound effect )
            : base( selectAction )
        {
            this._effect = effect;
            // The 32 px square starts 40 px from the right edge and 10 px from the top, which
            // leaves an 8 px margin on its right.
            this.Bounds = new Rectangle( Engine.ScreenWidth - 40, 10, 32, 32 );
            this._texture = Engine.Content.Load<Texture2D>( "Graphics/Pause" );
        }

        public override void Draw( GameTime gameTime, bool isSelected, byte alpha )
        {
            Engine.SpriteBatch.Draw( this._texture, this.Bounds, isSelected ? Color.DarkGray : Color.White );
        }

        public override void Select()
        {
            base.Select();
            if ( !Settings.AreEffectsMuted )
            {
                this._effect.Play();
            }
        }
    }
}
