/*
 * Drives a platform block that drops away after the player touches it. The first player contact
 * records the game time. After 0.75 seconds Update plays the fall sound and destroys the physics
 * body. It then moves the block down five units per update until its Y passes the physics world
 * height, and from then on it is no longer drawn. The flags only ever go from false to true, in
 * the order falling, fallen, destroyed.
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
    [PhysicsObjectType(PhysicsObjectType.Dynamic)]
    [ContactFilter(ContactObjectType.Player)]
    public class FallyBlock : DrawableStageActor
    {
        private IMapObject _objectData;

        /// <summary>
        /// Set once by the first player contact; later contacts do not restart the timer.
        /// </summary>
        private bool _falling;

        /// <summary>
        /// True once the body has been destroyed; from then on the block moves by hand, with no
        /// physics.
        /// </summary>
        private bool _hasFallen;

        /// <summary>
        /// True once the block has dropped below the world; Draw then skips it.
        /// </summary>
        private bool _destroyed;

        /// <summary>
        /// Game time of the triggering contact, measured against FallTimeLimit.
        /// </summary>
        private TimeSpan _fallTime;

        private TimeSpan FallTimeLimit;

        private Texture2D _texture;

        public FallyBlock(IMapObject objectData, ContentManager loader)
            : base(true) {
            this.FallTimeLimit = TimeSpan.FromSeconds(0.75f);
            this.TextureWidth = objectData.Rectangle.Width;
            this.TextureHeight = objectData.Rectangle.Height;

            this._objectData = objectData;

            this.Position = this._objectData.Position;

            // Create the body
            Engine.Physics.CreateRoundedRectangle(
                 this,
                 this._objectData.Rectangle,
                 1f / 32f, 0.5f,
                 this._objectData.GetProperty<IMapValue<float>>("Friction").Value,
                 this._objectData.GetProperty<IMapValue<float>>("Restitution").Value,
                 0, 0,
                 true, false, false);

            // Unlike Exit, this texture is a single still image loaded from the Graphics folder.
            this._texture = loader.Load<Texture2D>(string.Concat("Graphics/", this._objectData.Texture, "@4x"));

            Engine.Sounds.Add(new SimpleSoundEffect("fall"), "fall");
        }

        public override void Draw(GameTime gameTime) {
            if (!this._destroyed && Engine.Cameras.ActiveCamera.IsObjectInView(this)) {
                Engine.SpriteBatch.Draw(
                    this._texture,
                    new Rectangle(
                        (int)this.Position.X,
                        (int)this.Position.Y,
                        this._objectData.Rectangle.Width,
                        this._objectData.Rectangle.Height),
                    Color.White);
            }
        }

        protected override void OnBeginContact(GameTime gameTime, Flat.Physics.ContactPoint cp) {
            if (!this._falling) {
                if (cp.Object is PlayerObject) {
                    this._falling = true;
                    this._fallTime = gameTime.TotalGameTime;
                }
            }
        }

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);

            // The >= check fires on the first update at or after the limit; with contact at 10.00
            // s, an update at 10.74 s waits and one at 10.75 s starts the fall.
            if (this._falling && !this._hasFallen && gameTime.TotalGameTime - this._fallTime >= this.FallTimeLimit) {
                this._hasFallen = true;

                if (!Settings.AreEffectsMuted) {
                    Engine.Sounds.Get("fall").Play();
                }

                // Once the body is gone the player can no longer stand on the block.
                Engine.Physics.DestroyBody(this);
            }

            if (this._hasFallen) {
                if (!this._destroyed) {
                    // The drop is a fixed step per update, not per second, so its speed follows
                    // the update rate; at 60 updates per second that is 300 units a second.
                    this.Position = new Vector2(this.Position.X, this.Position.Y + 5);
                }
            }

            if (this._hasFallen) {
                if (!this._destroyed) {
                    // Until Y passes the world height the block is still drawn while in view.
                    if (this.Position.Y > Engine.Physics.WorldHeight) {
                        this._destroyed = true;
                    }
                }
            }
        }
    }
}
