/*
 * Turns a PowerSource into one that also flips the touching player's facing direction. After the
 * base contact handling runs, a PlayerObject facing Right turns Left, and any other direction
 * becomes Right.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Flat;
using Flat.Objects;
using Flat.Sound;
using Flat.Interfaces;
using Flat.Physics;

namespace SuperPixelQuest
{
    public class FinalPowerSource : PowerSource
    {
        public FinalPowerSource(IMapObject objectData, ContentManager loader) 
            : base(objectData, loader) { }

        protected override void OnBeginContact(GameTime gameTime, Flat.Physics.ContactPoint cp) {
            // The base runs first, so the flip comes after the base handling of the same contact.
            base.OnBeginContact(gameTime, cp);
            if (cp.Object is PlayerObject) {
                PlayerObject player = cp.Object as PlayerObject;

                if (player.Direction == Direction.Right) player.Direction = Direction.Left;
                else player.Direction = Direction.Right;
            }
        }
    }
}
