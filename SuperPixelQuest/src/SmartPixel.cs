/*
 * A kinematic hurting block that chases the current player, moving along one axis at a time at a
 * fixed speed. Each Update stores the player's velocity in a 150-slot ring buffer whose average
 * hints at which way the player is heading, and then picks an axis and a sign to move along.
 * Direction changes are delayed: a new heading must persist past _changeLimit, and then the block
 * halts for _stopTimeLimit before taking the heading chosen at the moment it stopped.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Flat;
using Flat.Interfaces;
using Flat.Physics;

namespace SuperPixelQuest
{
    [PhysicsObjectType(PhysicsObjectType.Kinematic)]
    public class SmartPixel : HurtyBlock
    {
        #region Variables

        float _speed;
        int targetVelocityIndex;

        TimeSpan _stopTimeLimit = TimeSpan.FromSeconds(0.125);
        TimeSpan _stopTime = TimeSpan.MinValue;
        TimeSpan _changeLimit = TimeSpan.FromSeconds(0.125);
        TimeSpan _changeTime = TimeSpan.MinValue;

        Vector2[] targetVelocities = new Vector2[150];
        Vector2 _nextVelocity = Vector2.Zero;

        #endregion

        #region Constructors

        public SmartPixel(IMapObject objectData, ContentManager loader)
            : base(objectData, loader)
        {
            // _speed stays 0 unless the map's Speed is positive. The map value is shifted by
            // Settings.Speed - 15 and floored at half of Settings.Speed: with Settings.Speed 10,
            // Speed 20 gives max(15, 5) = 15 and Speed 8 gives max(3, 5) = 5.
            if (objectData.GetProperty<IMapValue<float>>("Speed").Value > 0f)
            {
                float speedOffset = Settings.Speed - 15f;
                _speed = Math.Max(objectData.GetProperty<IMapValue<float>>("Speed").Value + speedOffset, Settings.Speed / 2f);
            }
        }

        #endregion

        #region Public Methods

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // An idle block the player can't see does nothing, and does not record velocities
            // either; a block that is moving or halted mid-turn keeps updating off screen.
            if (!Engine.Cameras.ActiveCamera.IsObjectInViewOfPlayer(this) && Velocity == Vector2.Zero && _stopTime == TimeSpan.MinValue)
            {
                return;
            }

            Vector2 playerPosition = Engine.Players.CurrentPlayer.Position;
            targetVelocities[targetVelocityIndex] = Engine.Players.CurrentPlayer.Velocity;

            float averageX = 0f;
            float averageY = 0f;
            foreach (Vector2 velocity in targetVelocities)
            {
                averageX += velocity.X;
                averageY += velocity.Y;
            }
            // The sums are divided by all 150 slots, including ones still zero, so after 10 frames
            // at X velocity -3 the average is -30/150 = -0.2. Only the sign of the average is used
            // below.
            averageX /= targetVelocities.Length;
            averageY /= targetVelocities.Length;

            targetVelocityIndex = (targetVelocityIndex + 1) % targetVelocities.Length;

            Vector2 distance = playerPosition - Position;
            // close means within 20 units; near means within 200 units but not close.
            bool close = Math.Abs(distance.Length()) < 20f;
            bool near = Math.Abs(distance.Length()) < 200f && !close;

            float directionX;
            float directionY;

            // When near and the player is heading toward the block horizontally (moving left from
            // its right side, or right from its left side), the block moves vertically toward the
            // player. The next case does the same with the axes swapped. Otherwise the block
            // closes the larger of the two gaps.
            if (near && (averageX < 0f && playerPosition.X >= Position.X || averageX > 0f && playerPosition.X <= Position.X))
            {
                directionY = playerPosition.Y > Position.Y ? 1f : -1f;
                directionX = 0f;
            }
            else if (near && (averageY <= 0f && playerPosition.Y > Position.Y || averageY >= 0f && playerPosition.Y < Position.Y))
            {
                directionX = playerPosition.X > Position.X ? 1f : -1f;
                directionY = 0f;
            }
            else if (Math.Abs(distance.X) > Math.Abs(distance.Y))
            {
                directionX = distance.X > 0f ? 1f : -1f;
                directionY = 0f;
            }
            else
            {
                directionY = distance.Y > 0f ? 1f : -1f;
                directionX = 0f;
            }

            Vector2 desiredVelocity = new Vector2(directionX * _speed, directionY * _speed);

            // On the first sign of a new heading while moving, only the change timer starts; the
            // current velocity is kept.
            if (!close && desiredVelocity != Velocity && _changeTime == TimeSpan.MinValue && Velocity != Vector2.Zero)
            {
                _changeTime = gameTime.TotalGameTime;
            }
            else if (desiredVelocity != Velocity)
            {
                // The turn goes ahead at once when close or stationary, or after the change timer
                // passes 0.125 s. It first zeroes Velocity and remembers the target, then, once
                // the halt passes 0.125 s, applies the target and clears both timers.
                if (close || _stopTime != TimeSpan.MinValue || Velocity == Vector2.Zero || gameTime.TotalGameTime - _changeTime > _changeLimit)
                {
                    if (_stopTime == TimeSpan.MinValue)
                    {
                        _nextVelocity = desiredVelocity;
                        Velocity = Vector2.Zero;
                        _stopTime = gameTime.TotalGameTime;
                    }
                    else if (gameTime.TotalGameTime - _stopTime > _stopTimeLimit)
                    {
                        Velocity = _nextVelocity;
                        _nextVelocity = Vector2.Zero;
                        _changeTime = TimeSpan.MinValue;
                        _stopTime = TimeSpan.MinValue;
                    }
                }
            }
        }

        #endregion
    }
}
