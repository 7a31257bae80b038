/*
 * A stage decoration with no physics body that draws its texture in its map rectangle and drips
 * pairs of small drops from its two bottom corners. Update advances and prunes the drops and adds
 * a new pair every two seconds. Draw paints the block first and then its drops on top.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Flat;
using Flat.Input;
using Flat.Objects;
using Flat.Interfaces;

namespace SuperPixelQuest
{
    public class DrippyBlock : DrawableDynamicStageObject
    {
        Rectangle _destinationRectangle;
        Texture2D _texture;

        private TimeSpan _lastUpdate = TimeSpan.MinValue;

        private List<RainDrop> _drops = new List<RainDrop>();

        private const int _maxSize = 2;
        private const int _minSize = 1;
        private Random _rand = new Random();

        public DrippyBlock(IMapObject objectData, ContentManager loader)
        {
            Position = objectData.Position;
            _destinationRectangle = objectData.Rectangle;
            // This same texture is later handed to every drop, so the drops are drawn with the
            // block's own image.
            _texture = loader.Load<Texture2D>("Graphics/" + objectData.Texture);
        }

        public override void Draw(GameTime gameTime)
        {
            Engine.SpriteBatch.Draw(_texture, _destinationRectangle, Color.White);

            foreach (var drop in _drops)
            {
                drop.Draw(gameTime);
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (_lastUpdate == TimeSpan.MinValue)
            {
                _lastUpdate = gameTime.TotalGameTime;
            }

            // Removals are collected first, because removing from _drops inside its own foreach
            // would throw.
            var dropsToRemove = new List<RainDrop>();

            foreach (var drop in _drops)
            {
                drop.Update(gameTime);

                // A drop is kept until its Y passes the physics world height.
                if (drop.Position.Y > Engine.Physics.WorldHeight)
                {
                    dropsToRemove.Add(drop);
                }
            }

            foreach (var drop in dropsToRemove)
            {
                _drops.Remove(drop);
            }

            // The first Update only records the time, so the first pair appears after more than
            // two seconds. Both drops share one random size of 1 or 2.
            if (gameTime.TotalGameTime - _lastUpdate > TimeSpan.FromSeconds(2))
            {
                int size = _rand.Next(_minSize, _maxSize + 1);

                _drops.Add(new RainDrop(new Vector2(_destinationRectangle.X, _destinationRectangle.Bottom), size, _texture, Color.White));
                // The drop is offset by its size so that it ends exactly at the block's right
                // edge.
                _drops.Add(new RainDrop(new Vector2(_destinationRectangle.Right - size, _destinationRectangle.Bottom), size, _texture, Color.White));
                _lastUpdate = gameTime.TotalGameTime;
            }
        }

        public override int Width
        {
            get
            {
                return _destinationRectangle.Width;
            }
        }

        public override int Height
        {
            get
            {
                return _destinationRectangle.Height;
            }
        }
    }
}
