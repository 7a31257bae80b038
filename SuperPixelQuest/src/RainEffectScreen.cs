/*
 * Draws a rain of colored squares that move leftward across the view. RainEffectScreen spawns
 * RainDrop objects just past the right edge of the camera's view, steps them on each Update, and
 * removes them once their world X falls below zero. RainDrop moves 10 units left per Update and
 * maps its world position to screen space relative to the active camera.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Objects;
using Flat.Screens;

namespace SuperPixelQuest
{
    class RainDrop : DrawableDynamicStageObject
    {
        int _width;
        Color _color;

        Texture2D _texture;

        public RainDrop(Vector2 position, int width, Texture2D texture, Color color)
        {
            Position = position;
            _width = width;
            _color = color;
            _texture = texture;
        }

        public override int Height
        {
            get
            {
                return _width;
            }
        }

        public override int Width
        {
            get
            {
                return _width;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Movement is counted per Update call, not per elapsed time, so the drop's speed
            // follows the frame rate.
            Position = new Vector2(Position.X - 10, Position.Y);
        }

        public override void Draw(GameTime gameTime)
        {
            float x_offset = 0;
            float y_offset = 0;

            // With no active camera, world and screen positions are the same.
            if (Engine.Cameras.ActiveCamera != null)
            {
                x_offset = Engine.Cameras.ActiveCamera.Position.X;
                y_offset = Engine.Cameras.ActiveCamera.Position.Y;
            }

            // Both axes are reduced modulo the screen size, but only a negative y is wrapped back.
            // With ScreenHeight 480 and y of -30, the drop is drawn at 450.
            var x = (int)(Position.X - x_offset) % Engine.ScreenWidth;
            var y = (int)(Position.Y - y_offset) % Engine.ScreenHeight;

            if (y < 0)
            {
                y = Engine.ScreenHeight + y;
            }

            Engine.SpriteBatch.Draw(_texture, new Rectangle(x, y, _width, _width), _color);
        }
    }

    public class RainEffectScreen : GameScreen
    {
        Random _rand;
        private int _dropsPerUpdate = 2;
        private int _maxSize = 10;
        private int _minSize = 3;
        private Color _color;
        Texture2D _blank;

        private TimeSpan _lastUpdate = TimeSpan.MinValue;

        private List<RainDrop> _drops;

        public RainEffectScreen(Color color)
        {
            _rand = new Random();
            _color = color;
            _drops = new List<RainDrop>();
        }

        public RainEffectScreen(int color)
            : this(new Color((color << 8) >> 24 & 255, (color << 16) >> 24 & 255, color & 255, (color >> 24) & 255)) { }

        public override void LoadContent()
        {
            base.LoadContent();

            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (_lastUpdate == TimeSpan.MinValue)
            {
                _lastUpdate = gameTime.TotalGameTime;
            }

            var dropsToRemove = new List<RainDrop>();

            foreach (var drop in _drops)
            {
                drop.Update(gameTime);

                // Drops spawn at ScreenWidth plus the camera X, so each one lives until it passes
                // world X 0, not until it leaves the screen.
                if (drop.Position.X < 0)
                {
                    dropsToRemove.Add(drop);
                }
            }

            foreach (var drop in dropsToRemove)
            {
                _drops.Remove(drop);
            }

            float x = 0;
            if (Engine.Cameras.ActiveCamera != null)
            {
                x = Engine.Cameras.ActiveCamera.Position.X;
            }


            // Each gap of more than 250 ms adds two drops with a size from 3 to 10 and a y from 0
            // to ScreenHeight - 11. At ScreenHeight 480, y ranges from 0 to 469.
            if (gameTime.TotalGameTime - _lastUpdate > TimeSpan.FromMilliseconds(250))
            {
                for (int i = 0; i < _dropsPerUpdate; i++)
                {
                    int randPosition = _rand.Next(0, Engine.ScreenHeight - _maxSize);
                    int size = _rand.Next(_minSize, _maxSize + 1);

                    // Each drop keeps the _blank reference it receives here, so LoadContent must
                    // run before the first spawn.
                    _drops.Add(new RainDrop(new Vector2(Engine.ScreenWidth + x, randPosition), size, _blank, _color));
                }
                _lastUpdate = gameTime.TotalGameTime;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            foreach (var drop in _drops)
            {
                drop.Draw(gameTime);
            }
        }
    }
}
