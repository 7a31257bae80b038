/*
 * Draws five full-height vertical stripes in two alternating colors, with one stripe at a time
 * shown in a blink color. The stripes scroll with the camera and wrap around the screen. The
 * constructor lays out the stripes once from the screen width. Update moves the highlight on a 100
 * ms clock, and Draw places each stripe relative to the active camera using the texture that
 * LoadContent loads.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Flat;
using Flat.Input;
using Flat.Objects;
using Flat.Screens;

namespace SuperPixelQuest
{
    public class BlinkyLinesScreen : GameScreen
    {
        private TimeSpan _lastUpdate = TimeSpan.MinValue;

        private int _lineCount = 5;
        private int _selectedLine = 0;

        private Color _blinkColor;

        private Color[] _colors = new Color[2];
        /// <summary>
        /// The array holds five entries, so _lineCount must not exceed five or the constructor loop
        /// runs off the end.
        /// </summary>
        private Rectangle[] _lines = new Rectangle[5];
        
        private Texture2D _blank;

        public BlinkyLinesScreen(Color colorOne, Color colorTwo, Color blink)
        {
            _colors[0] = colorOne;
            _colors[1] = colorTwo;

            _blinkColor = blink;
            
            for (int i = 0; i < _lineCount; i++)
            {
                // Stripes start at multiples of the integer-divided width but use the rounded-up
                // width, which leaves no gap. For a screen width of 802, they start at 0, 160,
                // 320, 480 and 640 and are each 161 wide.
                _lines[i] = new Rectangle(i * (Engine.ScreenWidth / _lineCount), 0, (int)Math.Ceiling((float)Engine.ScreenWidth / _lineCount), Engine.ScreenHeight);
            }
        }

        /// <summary>
        /// Each int is unpacked as ARGB: bits 16-23 are red, 8-15 green, 0-7 blue and 24-31 alpha.
        /// The &amp; 255 removes sign bits left by the shifts, so bits 0x80FF0000 give red 255,
        /// green 0, blue 0 and alpha 128.
        /// </summary>
        public BlinkyLinesScreen(int colorOne, int colorTwo, int blink)
            : this(new Color((colorOne << 8) >> 24 & 255, (colorOne << 16) >> 24 & 255, colorOne & 255, (colorOne >> 24) & 255)
            , new Color((colorTwo << 8) >> 24 & 255, (colorTwo << 16) >> 24 & 255, colorTwo & 255, (colorTwo >> 24) & 255),
            new Color((blink << 8) >> 24 & 255, (blink << 16) >> 24 & 255, blink & 255, (blink >> 24) & 255)) { }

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

            // The first call only records the time. The highlight then moves after each gap of
            // more than 100 ms and cycles 0 to 4 before returning to 0.
            if (gameTime.TotalGameTime - _lastUpdate > TimeSpan.FromMilliseconds(100))
            {
                _selectedLine = (_selectedLine + 1) % _lineCount;
                _lastUpdate = gameTime.TotalGameTime;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            for (int i = 0; i < _lineCount; i++)
            {
                Color c;
                if (_selectedLine == i)
                {
                    c = _blinkColor;
                }
                else
                {
                    c = _colors[i % 2];
                }
                
                // C# % keeps the sign of the left operand, so a stripe left of the camera gets an
                // x between -(ScreenWidth-1) and 0.
                int x = (int)Math.Floor(_lines[i].X - Engine.Cameras.ActiveCamera.Position.X) % Engine.ScreenWidth;

                // A negative x draws the stripe twice, at x and again at ScreenWidth + x - 15,
                // with both copies 15 pixels wider. With a width of 800 and x = -300, the second
                // copy lands at 485.
                if (x < 0)
                {
                    Engine.SpriteBatch.Draw(_blank, new Rectangle(x, _lines[i].Y, _lines[i].Width + 15, _lines[i].Height), c);
                    Engine.SpriteBatch.Draw(_blank, new Rectangle(Engine.ScreenWidth + x - 15, _lines[i].Y, _lines[i].Width + 15, _lines[i].Height), c);
                }
                else
                {
                    // Only the last stripe is widened when it is not wrapped, so it covers the
                    // right screen edge.
                    if (i == _lineCount - 1)
                    {
                        Engine.SpriteBatch.Draw(_blank, new Rectangle(x, _lines[i].Y, _lines[i].Width + 15, _lines[i].Height), c);
                    }
                    else
                    {
                        Engine.SpriteBatch.Draw(_blank, new Rectangle(x, _lines[i].Y, _lines[i].Width, _lines[i].Height), c); 
                    }
                }
            }
        }
    }
}
