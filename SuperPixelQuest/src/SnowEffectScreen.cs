/*
 * Draws slowly falling colored squares. SnowEffectScreen spawns three SnowFlake objects along the
 * top every second, steps them on each Update, and removes any whose Y passes the screen height.
 * Each SnowFlake waits a second after its first Update and then sinks 2 units per Update. Its X is
 * wrapped around the camera, and its Y stays in plain screen coordinates.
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
    public class SnowEffectScreen : GameScreen
    {
        Random _rand;
        private int _dropsPerUpdate = 3;
        private int _maxSize = 25;
        private int _minSize = 5;
        private Color _color;
        Texture2D _blank;

        private TimeSpan _lastUpdate = TimeSpan.MinValue;

        private List<SnowFlake> _drops;

        public SnowEffectScreen(Color color)
        {
            _rand = new Random();
            _color = color;
            _drops = new List<SnowFlake>();
        }

        public SnowEffectScreen(int color)
            : this(new Color((color << 8) >> 24 & 255, (color << 16) >> 24 & 255, color & 255, 5))
        {
        }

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

            var dropsToRemove = new List<SnowFlake>();

            foreach (var drop in _drops)
            {
                drop.Update(gameTime);

                if (drop.Position.Y > Engine.ScreenHeight)
                {
                    dropsToRemove.Add(drop);
                }
            }

            foreach (var drop in dropsToRemove)
            {
                _drops.Remove(drop);
            }

            // The first Update only records the time, so the first batch arrives more than a
            // second later. Flakes get an x from 0 to ScreenWidth - 26 and a size from 5 to 25.
            if (gameTime.TotalGameTime - _lastUpdate > TimeSpan.FromSeconds(1))
            {
                for (int i = 0; i < _dropsPerUpdate; i++)
                {
                    int randPosition = _rand.Next(0, Engine.ScreenWidth - _maxSize);
                    int size = _rand.Next(_minSize, _maxSize + 1);

                    // Each flake captures _blank when it is created, so LoadContent must run
                    // before any flake spawns.
                    _drops.Add(new SnowFlake(randPosition, size, _blank, _color));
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

    class SnowFlake : DrawableDynamicStageObject
    {
        TimeSpan _lastUpdate = TimeSpan.MinValue;
        int _width;
        Color _color;

        Texture2D _texture;

        public SnowFlake(int position, int width, Texture2D texture, Color color)
        {
            Position = new Vector2(position, 0);
            _width = width;
            _color = color;
            _texture = texture;
        }

        public override int Width
        {
            get
            {
                return _width;
            }
        }

        public override int Height
        {
            get
            {
                return _width;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (_lastUpdate == TimeSpan.MinValue)
            {
                _lastUpdate = gameTime.TotalGameTime;
            }

            // _lastUpdate is never reset, so after the first second a flake moves 2 units on every
            // Update call.
            if (gameTime.TotalGameTime - _lastUpdate > TimeSpan.FromSeconds(1))
            {
                Position = new Vector2(Position.X, Position.Y + 2);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            int x;

            // This needs an active camera. A negative result is wrapped: with ScreenWidth 800, X
            // 100 and camera X 950, -850 % 800 gives -50, which is drawn at 750.
            x = (int)(Position.X - Engine.Cameras.ActiveCamera.Position.X) % Engine.ScreenWidth;
            if (x < 0)
            {
                x = Engine.ScreenWidth + x;
            }

            Engine.SpriteBatch.Draw(_texture, new Rectangle(x, (int)Position.Y, _width, _width), _color);
        }
    }
}
