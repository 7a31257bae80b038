/*
 * A solid textured map block backed by a non-sensor physics rectangle that matches its map
 * rectangle. It is drawn only while the active camera reports it in view.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Flat;
using Flat.Interfaces;
using Flat.Objects;
using Flat.Physics;

namespace SuperPixelQuest
{
    [ContactFilter(ContactObjectType.Acid)]
    public class EasyBlock : DrawableStageActor
    {
        private IMapObject _objectData;

        private Texture2D _texture;

        public EasyBlock(IMapObject objectData, ContentManager loader)
            : base(true)
        {
            base.TextureWidth = objectData.Rectangle.Width;
            base.TextureHeight = objectData.Rectangle.Height;

            _objectData = objectData;
            // The physics body is created in the constructor, so the block collides from the
            // moment it is built. Its texture size comes from the same rectangle.
            Engine.Physics.CreateRectangle(this, _objectData.Rectangle, 0.5f, 0f, 0f, 0f, 0f, isSensor: false);

            _texture = loader.Load<Texture2D>("Graphics/" + _objectData.Texture);
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (Engine.Cameras.ActiveCamera.IsObjectInView(this))
            {
                Engine.SpriteBatch.Draw(_texture, base.Position, _objectData.TextureOffset, Microsoft.Xna.Framework.Color.White);
            }
        }
    }
}
