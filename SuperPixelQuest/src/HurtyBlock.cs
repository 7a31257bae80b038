/*
 * Drives a block that kills the player on contact and whose eye turns toward the player. The body
 * texture fills the map rectangle. The eye texture is drawn over it, rotated about its own centre
 * by an angle that Update works out each frame from the player's position. A contact kills only
 * when the current player is not already dead and the touching shape is a rectangle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Flat;
using Flat.Objects;
using Flat.Physics;
using Flat.Screens;
using Flat.Sound;
using Flat.Interfaces;

namespace SuperPixelQuest
{
    [ContactFilter(ContactObjectType.Solid)]
    public class HurtyBlock : DrawableStageActor
    {
        private IMapObject _objectData;

        /// <summary>
        /// Loaded from the map texture name with "0@4x" for the body and "1@4x" for the eye.
        /// </summary>
        private Texture2D _bodyTexture, _eyeTexture;

        /// <summary>
        /// Eye angle in radians, rewritten on every Update and used only by Draw.
        /// </summary>
        private float _rotation;

        public HurtyBlock(IMapObject objectData, ContentManager loader)
            : base(true) {
            this.TextureWidth = objectData.Rectangle.Width;
            this.TextureHeight = objectData.Rectangle.Height;

            this._objectData = objectData;

            // Create the body
            Engine.Physics.CreateRectangle(
                this,
                this._objectData.Rectangle,
                this._objectData.GetProperty<IMapValue<float>>("Density").Value,
                0f, 0f, 0f, 0f,
                true,
                false,
                false);

            this.Position = this._objectData.Position;

            this._bodyTexture = loader.Load<Texture2D>(string.Concat("Graphics/", this._objectData.Texture, "0@4x"));
            this._eyeTexture = loader.Load<Texture2D>(string.Concat("Graphics/", this._objectData.Texture, "1@4x"));

            Engine.Sounds.Add(new SimpleSoundEffect("die"), "die");
        }

        public override void Draw(GameTime gameTime) {
            if (Engine.Cameras.ActiveCamera.IsObjectInView(this)) {
                Engine.SpriteBatch.Draw(
                    this._bodyTexture,
                    new Rectangle(
                        (int)this.Position.X,
                        (int)this.Position.Y,
                        this._objectData.Rectangle.Width,
                        this._objectData.Rectangle.Height),
                    null,
                    Color.White);

                // The origin is the eye texture's centre, so the destination point is moved by
                // half the size to put that centre at the block's centre.
                Engine.SpriteBatch.Draw(
                    this._eyeTexture,
                    new Rectangle(
                        (int)(this.Position.X + this._objectData.Rectangle.Width / 2),
                        (int)(this.Position.Y + this._objectData.Rectangle.Height / 2),
                        this._objectData.Rectangle.Width,
                        this._objectData.Rectangle.Height),
                    null,
                    Color.White,
                    this._rotation,
                    new Vector2(this._eyeTexture.Width / 2, this._eyeTexture.Height / 2),
                    SpriteEffects.None, 0f);
            }
        }

        protected override void OnBeginContact(GameTime gameTime, Flat.Physics.ContactPoint cp) {
            if (cp.Object is PlayerObject) {
                if (!Engine.Players.CurrentPlayer.Dead) {
                    // Only rectangle shapes kill, so a contact from any other shape of the player
                    // does nothing.
                    if (cp.OtherShape == ShapeType.Rectangle) { // Ignore feet
                        ((PlayerObject)cp.Object).Die(gameTime);
                    }
                }
            }
        }

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);

            // Vector from this block to the player; Pixel inherits this, so a moving block keeps
            // tracking too.
            Vector2 v = Engine.Players.CurrentPlayer.Position - this.Position;

            // For example, a player straight to the right gives v = (d, 0), Atan2 = π/2, total 2π,
            // which is the same as no rotation; a player straight above gives Atan2(0, d) = 0,
            // total 3π/2.
            this._rotation 
                = (float)Math.Atan2(v.X, -v.Y) + MathHelper.PiOver2 + MathHelper.Pi;
        }
    }
}
