/*
 * Drives a HurtyBlock that slides along a path joint between the map object's first two nodes,
 * following a repeating pattern of letter steps. Each time more than Interval seconds have passed,
 * Update reads the next letter and sets a velocity of the computed speed to the left, right, up,
 * down or none. It then moves to the next letter, wrapping back to the start.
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
    [PhysicsObjectType(PhysicsObjectType.Kinematic)]
    public class Pixel : HurtyBlock
    {
        /// <summary>
        /// Letters L, N, R, U and D, upper case; any other letter throws when its step is reached.
        /// </summary>
        private char[] _movePattern;

        /// <summary>
        /// Index of the next letter to apply, always kept within the pattern length by the modulo
        /// below.
        /// </summary>
        private int _patternCounter;

        private float _speed;

        private Vector2 _currentVelocity;

        private TimeSpan _lastUpdate, _interval;

        public Pixel(IMapObject objectData, ContentManager loader)
            : base(objectData, loader) {
            float speedMod = Settings.Speed - 15;

            // The map speed is shifted by how far Settings.Speed is from 15, but never drops below
            // half of Settings.Speed; for example Speed 20 and map 10 gives max(15, 10) = 15,
            // while Speed 10 and map 3 gives max(−2, 5) = 5.
            this._speed = 
                Math.Max(
                    objectData.GetProperty<IMapValue<float>>("Speed").Value + speedMod,
                    Settings.Speed / 2);

            this._interval = TimeSpan.FromSeconds(objectData.GetProperty<IMapValue<int>>("Interval").Value);
            this._movePattern = objectData.GetProperty<IMapValue<string>>("Pattern").Value.ToCharArray();

            // Needs at least two nodes in the map object.
            Engine.Physics.CreatePathJoint(
                this,
                objectData.Nodes[0],
                objectData.Nodes[1]);
        }

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);

            // The first Update only starts the clock, so the first step waits a full interval.
            if (this._lastUpdate == TimeSpan.Zero)this._lastUpdate = gameTime.TotalGameTime;

            // The test is strictly greater, so with a 2-second interval the step fires on the
            // first update past 2 s.
            if (gameTime.TotalGameTime - this._lastUpdate > this._interval) {
                this.Velocity = Vector2.Zero;

                switch (this._movePattern[this._patternCounter]) {
                    case 'L':
                        this._currentVelocity = new Vector2(-this._speed, 0);
                        break;
                    case 'N':
                        this._currentVelocity = Vector2.Zero;
                        break;
                    case 'R':
                        this._currentVelocity = new Vector2(this._speed, 0);
                        break;
                    case 'U':
                        this._currentVelocity = new Vector2(0, -this._speed);
                        break;
                    case 'D':
                        this._currentVelocity = new Vector2(0, this._speed);
                        break;
                    default:
                        throw new ArgumentException(
                            string.Format("Invalid pattern step {0}", this._movePattern[this._patternCounter]));
                }

                this._patternCounter = (this._patternCounter + 1) % this._movePattern.Length;
                this._lastUpdate = gameTime.TotalGameTime;
            }

            // Assigned on every update, not only on a step change, so the chosen step's velocity
            // holds until the next step.
            this.Velocity = this._currentVelocity;
        }
    }
}
