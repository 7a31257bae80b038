/*
 * An enemy built on SmartPixel that fires bullets aimed at where the player will be. While it is
 * in view of the player, it waits _fireRate after entering view or after its last shot. It then
 * solves an interception to pick a direction and spawns a kinematic BulletPixel. This owner keeps
 * the bullets in a list, updates and draws them, and prunes destroyed ones. A bullet kills the
 * player on contact and is destroyed on hitting a Boundary or leaving the world.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Flat;
using Flat.Objects;
using Flat.Physics;
using Flat.Interfaces;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPixelQuest
{
	public class ShooteyPixel : SmartPixel
	{
		float _fireSpeed;
		TimeSpan _fireRate;
		TimeSpan _lastShotFired;

		List<BulletPixel> _bullets = new List<BulletPixel>();

		bool inView;

		Texture2D _bulletTexture;

		public ShooteyPixel( IMapObject objectData, ContentManager loader ) : base( objectData, loader )
		{
			float speedDiff = Settings.Speed - 15;

			// The map speed shifts with the global speed relative to 15, with Speed/2 as a floor.
			// With Speed 20, FireSpeed 12 gives 17, while FireSpeed 3 gives max(8, 10) = 10.
			_fireSpeed = Math.Max( objectData.GetProperty<IMapValue<float>>("FireSpeed").Value + speedDiff, Settings.Speed/2 );
			_fireRate = TimeSpan.FromSeconds( objectData.GetProperty<IMapValue<float>>("FireRate").Value );

			var bulletTexture = objectData.GetProperty<IMapValue<string>>("BulletTexture").Value;

			_bulletTexture = loader.Load<Texture2D>("Graphics/" + bulletTexture + "@4x");

			Engine.Sounds.Add( new Flat.Sound.SimpleSoundEffect( "shoot" ), "shoot" );
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			// Destroyed bullets are gathered first, because removing from a List inside its own
			// foreach throws.
			var destroys = new List<BulletPixel>();
			foreach( var b in _bullets )
			{
				b.Update( gameTime );
				if( b.IsDestroyed )
					destroys.Add( b );
			}
			foreach( var d in destroys )
				_bullets.Remove( d );

			if( !Engine.Cameras.ActiveCamera.IsObjectInViewOfPlayer( this ) )
			{
				inView = false;
				return;
			}

			// Re-entering view restarts the timer, so no shot fires the moment the player arrives.
			if( !inView )
			{
				inView = true;
				_lastShotFired = gameTime.TotalGameTime;
			}

			if( _lastShotFired == TimeSpan.Zero )
			{
				_lastShotFired = gameTime.TotalGameTime;
			}

			if( gameTime.TotalGameTime - _lastShotFired > _fireRate )
			{
				var intercept = Intercept( Position, Engine.Players.CurrentPlayer.Position, Engine.Players.CurrentPlayer.Velocity, _fireSpeed );
				
				// Vector2.Zero means Intercept found no usable solution.
				if( intercept != Vector2.Zero )
				{
					var direction = intercept - Position;
					direction.Normalize();
					
					//NaN
					if( ( Math.Abs( direction.X ) < 0.000001 && Math.Abs( direction.Y ) < 0.000001 ) || float.IsNaN(direction.X) || float.IsNaN(direction.Y) )
					{
						return;
					}

					var bullet = new BulletPixel( _bulletTexture, Position, _fireSpeed );
					_bullets.Add( bullet );
					bullet.Fire( direction );

					_lastShotFired = gameTime.TotalGameTime;
				}
			}
		}

		public override void Draw( GameTime gameTime )
		{
			base.Draw( gameTime );

			foreach( var b in _bullets )
			{
				if( b.Position != Vector2.Zero )
				b.Draw( gameTime );
			}
		}

		/// <summary>
		/// Solves |w + v·t| = s·t for the earliest positive t, then returns dst + v·t. For example,
		/// with v = 0, s = 10 and w = (30, 40): a = -100, b = 0, c = 2500, so offset = -5, t1 = 5
		/// and t2 = -5. Only t1 is positive, so t = 5, matching 50 units at 10 per second.
		/// </summary>
		Vector2 Intercept( Vector2 src, Vector2 dst, Vector2 v, float s )
		{
			var w = dst - src;

			// Slow shots beyond 100 units are solved with speed 20; the bullet itself still flies
			// at _fireSpeed.
			if( s < 15 && w.Length() > 100 )
				s = 20;
			
			var a = Vector2.Dot( v, v ) - s * s;
			var b = 2f * Vector2.Dot( v, w );
			var c = Vector2.Dot( w, w );

			// When the player's speed equals the bullet speed, the equation is no longer
			// quadratic.
			if( Math.Abs(a) < 0.000001)
				return Vector2.Zero;

			var center = -b / ( 2 * a );


			// A negative discriminant makes offset NaN, so both roots fail the checks below and
			// Vector2.Zero is returned.
			var offset = (float)Math.Sqrt(b*b-4*a*c)/(2*a);

			var t1 = center - offset;
			var t2 = center + offset;

			float t;
			if( t1 > t2 && t2 > 0 && !float.IsNaN(t2))
				t = t2;
			else if( t1 > 0 && !float.IsNaN( t1 ) )
				t = t1;
			else
				return Vector2.Zero;

			return dst + v * t;
		}

		[PhysicsObjectType( PhysicsObjectType.Kinematic )]
		[ContactFilter( ContactObjectType.Object )]
		class BulletPixel : DrawableStageActor
		{
			public bool IsDestroyed { get; set; }

			Texture2D _texture;
			float _speed;

			public BulletPixel( Texture2D texture, Vector2 start, float speed ) : base( true )
			{
				_speed = speed;
				_texture = texture;

				Engine.Physics.CreateRectangle( this, new Rectangle( (int)(start.X), (int)(start.Y), 16,16) , 0.5f, 0, 0, 0, 0, false, false, true );
			}

			public void Fire( Vector2 target )
			{
				// The direction is normalized, so the bullet's speed equals _speed.
				Velocity = new Vector2( target.X * _speed, target.Y * _speed );
				if( !Settings.AreEffectsMuted )
					Engine.Sounds.Get( "shoot" ).Play();
			}

			public override void Draw( GameTime gameTime )
			{
				if( !IsDestroyed )
					Engine.SpriteBatch.Draw( _texture, new Rectangle( (int)Position.X, (int)Position.Y, 16, 16 ), Color.White );
			}

			protected override void OnBeginContact( GameTime gameTime, ContactPoint cp )
			{
				// The dead check stops a second Die call while the death is already being handled.
				if(cp.Object as PlayerObject != null && !Engine.Players.CurrentPlayer.Dead )
					( (PlayerObject)cp.Object ).Die( gameTime );
				else if(cp.Object as Boundary != null)
					IsDestroyed = true;
			}

			public override void Update( GameTime gameTime )
			{
				base.Update( gameTime );

				// Removes the body once flagged; the owner drops the bullet from its list in its
				// next Update.
				if( IsDestroyed )
					Engine.Physics.DestroyBody( this );

				if (Position.X > Engine.Physics.WorldWidth || Position.X < 0 || Position.Y > Engine.Physics.WorldHeight || Position.Y < 0)
				{
					Engine.Physics.DestroyBody( this );
					IsDestroyed = true;
				}
			}
		}
	}
}
