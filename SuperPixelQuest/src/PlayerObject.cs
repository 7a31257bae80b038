/*
 * Drives the player character: a dynamic physics body that runs on its own in its facing
 * direction, sticks to and slides down walls, and jumps from ground or wall. The contact callbacks
 * count how many foot and hand sensor contacts touch the four solid block types. Update reads
 * those counters and a set of timestamps to choose the velocity for each frame. Jump(GameTime) is
 * the input entry point: it jumps at once, uses a short grace window after leaving ground or wall,
 * or stores the press so Update can perform it on contact. Leaving the world bounds or calling Die
 * pauses the engine, records the death, and then either shows an ad screen or restarts the event.
 */
using System;
using Flat;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Flat.Physics;
using Flat.Objects;
using Flat.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;

namespace SuperPixelQuest
{
	[ContactFilter( ContactObjectType.Object )]
	[PhysicsObjectType( PhysicsObjectType.Dynamic )]
	class PlayerObject : DrawableStageActor
	{
		internal Direction Direction { get; set; }
		internal bool IsJumping { get; set; }

		const string RunTextureName = "Pxl";
		MultiAnimatedTexture _texture;
		/// <summary>
		/// Each of these holds the TotalGameTime of an event, with TimeSpan.Zero meaning nothing
		/// pending; Update clears them once their window has passed.
		/// </summary>
		TimeSpan _jumpQueued;
		TimeSpan _onGroundQueued;
		TimeSpan _onWallQueued;
		TimeSpan _onWallStick;
		TimeSpan _lastRightWallTouch;
		TimeSpan _lastLeftWallTouch;
		TimeSpan _lastGroundTouch;
		int _landSoundIndex;
		Direction _jumpDirection;
		public bool WasPaused;

		/// <summary>
		/// These are counters rather than flags because several blocks can overlap one sensor at
		/// once. Begin contact increments and end contact decrements, so a surface counts as
		/// touched while its count is above zero.
		/// </summary>
		int _feetOnGround;
		int _leftHandOnWall;
		int _rightHandOnWall;

		/// <summary>
		/// JumpQueueLength is in milliseconds; Update multiplies WallStickLength by 30, giving a
		/// 150 ms wall-stick window.
		/// </summary>
		const int JumpQueueLength = 50;
		const int WallStickLength = 5;
		const float WallDrag = 10f;
		const float SlideWallDrag = 5f;

		/// <summary>
		/// Impulse components, where negative Y is upward.
		/// </summary>
		const float _longJumpDistance = 0.5f;
		const float _jumpDistance = -0.5f;
		const float _wallJumpDistance = 4f;
		const float _longJumpHeight = -2f;
		const float _jumpHeight = -5.75f;
		const float _wallJumpHeight = -6.25f;

		string[] _landSound = new []
		{
			"land1",
			"land2",
		};

		/// <summary>
		/// Read from Settings.Speed once, when the object is created.
		/// </summary>
		private float GroundSpeed = Settings.Speed;

		/// <summary>
		/// Set on the first Update; Jump(GameTime) ignores presses until then.
		/// </summary>
		public bool _start = false;


		public PlayerObject( Vector2 startPosition ) : base( true )
		{
			Position = startPosition;

			TextureWidth = 8;
			TextureHeight = 8;

			Direction = Direction.Right;
			IsJumping = false;

			_jumpQueued = TimeSpan.Zero;
			_onGroundQueued = TimeSpan.Zero;
			_onWallQueued = TimeSpan.Zero;
			_lastGroundTouch = TimeSpan.Zero;
			_lastRightWallTouch = TimeSpan.Zero;
			_lastLeftWallTouch = TimeSpan.Zero;

			// The physics body is 16x16 at the start position.
			Engine.Physics.CreatePlayer( this, new Rectangle( (int)Position.X, (int)Position.Y, 16, 16 ), 0.5f, 0.5f, 0f, 0f, 0f, true, false, true );
			_texture = new MultiAnimatedTexture( "pxl_animated@4x", 96, 96, 0.008333334f, true, 13 );
			_texture.LoadContent( Engine.Content );

			Engine.Sounds.Add( new Flat.Sound.SimpleSoundEffect( "land1" ), "land1" );
			Engine.Sounds.Add( new Flat.Sound.SimpleSoundEffect( "land2" ), "land2" );
			Engine.Sounds.Add( new Flat.Sound.SimpleSoundEffect( "die" ), "die" );
		}

		public override void Draw( GameTime gameTime )
		{
			SpriteEffects effect = SpriteEffects.None;
			if( Direction == Direction.Left )
				effect = SpriteEffects.FlipHorizontally;

            // The 24x24 sprite is offset by 4, so it extends 4 px past each side of the 16x16
            // body.
            Engine.SpriteBatch.Draw( _texture.BaseTexture, new Rectangle( (int)(Position.X - 4), (int)(Position.Y - 4), 24, 24 ),
                _texture.Source, Color.White, 0f, Vector2.Zero, effect, 0f );
		}

		protected override bool OnPreContact(GameTime gameTime, ContactPoint cp)
		{
			// Rounded to two decimals, a normal with neither component 0 or ±1 is diagonal. For
			// example, (0.71, -0.71) is rejected while the feet touch ground, but (0, -1) passes
			// to the base.
			if( _feetOnGround > 0 && ( Math.Abs( Math.Round( cp.WorldNormal.X, 2) ) != 1
				&& Math.Abs( Math.Round( cp.WorldNormal.X, 2 ) ) != 0
				&& Math.Abs( Math.Round( cp.WorldNormal.Y, 2 ) ) != 1
				&& Math.Abs( Math.Round( cp.WorldNormal.Y, 2 ) ) != 0 )  )
				return false;
			// The same diagonal filter applies while a hand touches a wall, or while the body
			// moves purely vertically.
			if( ( _rightHandOnWall > 0 || _leftHandOnWall > 0 || ( Velocity.X == 0 && Velocity.Y != 0 ) )
				&& ( Math.Abs(Math.Round(cp.WorldNormal.Y, 2)) != 1
					&& Math.Abs(Math.Round(cp.WorldNormal.Y, 2)) != 0
				&& Math.Abs(Math.Round(cp.WorldNormal.X, 2)) != 1 && Math.Abs(Math.Round(cp.WorldNormal.X, 2)) != 0 ) )
				return false;

			return base.OnPreContact( gameTime, cp );
		}

		protected override void OnPostContact( GameTime gameTime, ContactPoint cp, ref Vector2 impulse )
		{
			base.OnPostContact( gameTime, cp, ref impulse );
		}

		protected override void OnBeginContact(GameTime gameTime, ContactPoint cp)
		{
			// Only these four block types count as ground or walls; contacts with other objects
			// leave the counters unchanged.
			var obj = cp.Object;
			if (obj as Flat.Objects.Block != null || obj as FallyBlock != null 
				|| obj as EasyBlock != null || obj as RoundedBlock != null )
			{
				if(cp.Shape == ShapeType.Feet)
				{
					// Only the first foot contact counts as a landing: it clears the wall timers
					// and ends the jump.
					if (_feetOnGround == 0)
					{
						_onWallQueued = TimeSpan.Zero;
						_onWallStick = TimeSpan.Zero;
						IsJumping = false;

						//dont play the landing asset if it hasnt been long enough since the last landing
						if ( gameTime.TotalGameTime - _lastGroundTouch > TimeSpan.FromSeconds( 0.25 ) )
						{
							if( !Settings.AreEffectsMuted )
								Engine.Sounds.Get( _landSound[ _landSoundIndex++ % _landSound.Length ] ).Play();
							
							_texture.Reset( 1, false );

							_lastGroundTouch = gameTime.TotalGameTime;
						}
						else
						{
							_texture.Reset( 0, false );
						}
					}
					// Incremented for every foot contact, not just the first.
					_feetOnGround++;
				}
				else if(cp.Shape == ShapeType.LeftHand)
				{
					//if the wall touch is new
					if (_leftHandOnWall == 0)
					{
						//and either you are jumping, or you are up on the air
						if (_feetOnGround == 0 || IsJumping)
						{
							//and might be able to wall jump if you press the button
							IsJumping = false;
							// Starts the 150 ms window in which Update zeroes a downward velocity.
							_onWallStick = gameTime.TotalGameTime;
							_onGroundQueued = TimeSpan.Zero;
						}

						// A left-hand touch turns the player to face right, away from the wall, so
						// both auto-run and WallJump push off it.
						Direction = Direction.Right;

						if ( gameTime.TotalGameTime - _lastLeftWallTouch > TimeSpan.FromSeconds( 0.25 ) )
						{
							if(_feetOnGround == 0)
								_texture.Reset( 3, false );
							else
								_texture.Reset( 0, false );

							if( !Settings.AreEffectsMuted )
								Engine.Sounds.Get( _landSound[ _landSoundIndex++ % _landSound.Length ] ).Play();

							_lastLeftWallTouch = gameTime.TotalGameTime;
						}
						else
						{
							_texture.Reset( 0, false );
						}
					}
					_leftHandOnWall++;
				}
				else if ( cp.Shape == ShapeType.RightHand )
				{
					//if the wall touch is new
					if (_rightHandOnWall == 0)
					{
						//and either you are jumping, or you are up on the air
						if (_feetOnGround == 0 || IsJumping)
						{
							//and might be able to wall jump if you press the button
							IsJumping = false;
							_onWallStick = gameTime.TotalGameTime;
							_onGroundQueued = TimeSpan.Zero;
						}

						// Mirror of the left-hand branch: the player faces left, away from a wall
						// on the right.
						Direction = Direction.Left;

						if ( gameTime.TotalGameTime - _lastRightWallTouch > TimeSpan.FromSeconds( 0.25 ) )
						{
							if( _feetOnGround == 0 )
								_texture.Reset( 3, false );
							else
								_texture.Reset( 0, false );

							if( !Settings.AreEffectsMuted )
								Engine.Sounds.Get( _landSound[ _landSoundIndex++ % _landSound.Length ] ).Play();

							_lastRightWallTouch = gameTime.TotalGameTime;
						}
						else
						{
							_texture.Reset( 0, false );
						}
					}
					_rightHandOnWall++;
				}
			}
		}

		protected override void OnEndContact( GameTime gameTime, ContactPoint cp )
		{
			var obj = cp.Object;



			if (obj as Flat.Objects.Block != null || obj as FallyBlock != null 
				|| obj as EasyBlock != null || obj as RoundedBlock != null )
			{
				if (cp.Shape == ShapeType.Feet)
				{
					--_feetOnGround;
					if (_feetOnGround <= 0)
					{
						// Records when the last foot contact ended, opening the 50 ms window in
						// which Jump(GameTime) still performs a ground jump.
						_onGroundQueued = gameTime.TotalGameTime;
					}
				}
				else if (cp.Shape == ShapeType.LeftHand)
				{
					--_leftHandOnWall;

					if (_leftHandOnWall <= 0 && _rightHandOnWall <= 0)
					{
						// The wall grace window opens only when neither hand touches any wall.
						_onWallQueued = gameTime.TotalGameTime;
					}
				}
				else if ( cp.Shape == ShapeType.RightHand )
				{
					--_rightHandOnWall;

					if (_leftHandOnWall <= 0 && _rightHandOnWall <= 0)
					{
						_onWallQueued = gameTime.TotalGameTime;
					}
				}
			}
		}
		
		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			_texture.Update( gameTime );

			_start = true;

			//If the player is outside the bounds of the world, kill them
			if( Position.X > Engine.Physics.WorldWidth || Position.X < 0 || Position.Y > Engine.Physics.WorldHeight || Position.Y < 0 )
			{
				Die( gameTime, true );
			}

			//Clear out the trail where the ground is or the wall is or the jump key
			if (_onWallQueued != TimeSpan.Zero && gameTime.TotalGameTime - _onWallQueued > TimeSpan.FromMilliseconds( JumpQueueLength ))
			{
				// Only one timestamp is cleared per frame, checked in order: wall, then ground,
				// then jump. For example, a jump queued at 1.000 s is dropped after 1.050 s, once
				// the earlier branches don't apply.
				_onWallQueued = TimeSpan.Zero;
			}
			else if (_onGroundQueued != TimeSpan.Zero && gameTime.TotalGameTime - _onGroundQueued > TimeSpan.FromMilliseconds( JumpQueueLength ))
			{
				_onGroundQueued = TimeSpan.Zero;
			}
			else if (gameTime.TotalGameTime - _jumpQueued > TimeSpan.FromMilliseconds( JumpQueueLength ))
			{
				_jumpQueued = TimeSpan.Zero;
			}

			if (_onWallStick != TimeSpan.Zero && gameTime.TotalGameTime - _onWallStick > TimeSpan.FromMilliseconds( WallStickLength * 30 ))
			{
				_onWallStick = TimeSpan.Zero;
			}

			//this is for players who hit the "jump" button before landing, and want to jump once on solid ground (or on wall)
			//also this allows you to queue up a jump for when you hit the wall


			if (_jumpQueued != TimeSpan.Zero )
			{
				// A stored press prefers ground over wall here, the reverse of Jump(GameTime).
				if (_feetOnGround > 0)
				{
					Jump();
					_jumpQueued = TimeSpan.Zero;
				}
				else if(_rightHandOnWall > 0 || _leftHandOnWall > 0)
				{
					WallJump();
					_jumpQueued = TimeSpan.Zero;
				}
			}

			if (_feetOnGround > 0 && !IsJumping && _onWallStick <= TimeSpan.Zero )
			{
				// Auto-run sets the horizontal speed to GroundSpeed in the facing direction and
				// keeps the vertical velocity.
				Velocity = new Vector2( Direction == Direction.Right ? GroundSpeed : -GroundSpeed, Velocity.Y);
			}
			else if( _rightHandOnWall > 0 || _leftHandOnWall > 0 )
			{
				// Positive Y is downward, so a fall during the stick window is stopped entirely.
				if( Velocity.Y > 0 && _onWallStick != TimeSpan.Zero && gameTime.TotalGameTime - _onWallStick <= TimeSpan.FromMilliseconds( WallStickLength * 30 ) )
				{
					Velocity = Vector2.Zero;
				}
				else
				{
					// After the stick window, falling speed is capped at WallDrag: falling at 14
					// becomes 10. When not jumping, upward speed is capped at SlideWallDrag (5).
					if( Velocity.Y > 0 )
						Velocity = new Vector2( Velocity.X, Velocity.Y > WallDrag ? WallDrag : Velocity.Y );
					else if(!IsJumping)
						Velocity = new Vector2( Velocity.X, Velocity.Y < -SlideWallDrag ? -SlideWallDrag : Velocity.Y );
				}
			}

			// Stays true for at most one Update.
			if( WasPaused )
				WasPaused = false;
		}

		internal void Jump( GameTime gameTime )
		{
			if( !_start )
				return;

			// Wall contact wins over ground contact, so a tap in a corner wall-jumps.
			// The grace windows after leaving a wall or the ground hold only until a jump is made.
			if( _leftHandOnWall > 0 || _rightHandOnWall > 0 || ( !IsJumping && _onWallQueued != TimeSpan.Zero && gameTime.TotalGameTime - _onWallQueued <= TimeSpan.FromMilliseconds(JumpQueueLength)))
				WallJump();
			else if( _feetOnGround > 0 || ( !IsJumping && _onGroundQueued != TimeSpan.Zero && gameTime.TotalGameTime - _onGroundQueued <= TimeSpan.FromMilliseconds( JumpQueueLength ) ) )
				Jump();
			else
			{
				// A press with no surface and no grace window is stored; Update performs it if
				// ground or wall contact appears within 50 ms.
				_jumpQueued = gameTime.TotalGameTime;
			}
		}

		void Jump()
		{
			_jumpDirection = Direction;

			IsJumping = true;
			_texture.Reset( 2, 0.033333335f, true );
			// Zeroing vertical velocity gives the same jump height whatever the fall speed.
			Velocity = new Vector2(Velocity.X,0);
			// The X impulse is -0.5 when facing right and +0.5 when facing left.
			ApplyImpulse( new Vector2( ( ( Direction == Direction.Right ) ? _jumpDistance : _longJumpDistance ), _jumpHeight ) );
		}

		void WallJump()
		{
			_jumpDirection = Direction;

			_texture.Reset( 2, 0.033333335f, true );
			IsJumping = true;

			//clearing the velocity makes a huge difference, to have a strong kick off the wall or else its kinda weak
			Velocity = Vector2.Zero;		
			
			// The 4-unit kick follows the facing direction, which the hand contact already turned
			// away from the wall.
			ApplyImpulse( new Vector2( ( Direction == Direction.Right ) ? _wallJumpDistance : -_wallJumpDistance, _wallJumpHeight ) );
		}

		internal void LongJump()
		{
			// Applies only while airborne, in a jump, and still facing the direction the jump
			// started in. A wall touch flips Direction and clears IsJumping, which stops it.
			if (_feetOnGround <= 0 && _leftHandOnWall <= 0 && _rightHandOnWall <=0 && IsJumping && Direction == _jumpDirection)
			{
				ApplyImpulse(new Vector2((Direction == Direction.Right) ? _longJumpDistance : -_longJumpDistance, _longJumpHeight));
			}
		}

		internal void Die( GameTime gameTime )
		{
			Die( gameTime, false );
		}

		internal void Die( GameTime gameTime, bool permanent )
		{
			// Produces an "Act:Event" key used for both the trials timer and the stored death
			// count.
			var eventName = string.Format( "{0}:{1}", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name );

			Com.Talvivik.Android.TalvivikAgent.LogEvent( "Death" );
			Engine.Paused = true;
			Engine.Players.CurrentPlayer.Dead = true;
			Engine.Players.CurrentPlayer.DeathsThisStage += 1;

			++Settings.SessionData.Deaths;

			if (Engine.StoryEvents.CurrentAct.Name == "TRIALS")
			{
				Settings.TrialsTimers[eventName] = DateTime.UtcNow;	
			}

			SuperPixelQuest.LogDeaths();

			if( !Settings.AreEffectsMuted )
				Engine.Sounds.Get( "die" ).Play();
			
			// Stores this stage's new deaths plus those already recorded for it.
			Settings.SetLevelDeathCount( eventName, Engine.Players.CurrentPlayer.DeathsThisStage + Engine.Players.CurrentPlayer.ExistingDeathsThisStage );

			// Every fifth session death shows DeathAdScreen, if more than 30 s have passed since
			// the last ad and no disable count remains. Otherwise any disable count drops by one
			// per death and the event restarts through DeathScreen.
			if( Settings.SessionData.Deaths % 5 == 0 && DateTime.Now - Settings.LastAdShown > TimeSpan.FromSeconds(30) && Settings.DisableAdsCount <= 0 )
				Engine.Screens.AddScreen( new DeathAdScreen() );
			else
			{
				if( Settings.DisableAdsCount > 0 )
					--Settings.DisableAdsCount;
				
				Engine.StoryEvents.RestartEvent( typeof( DeathScreen ), Microsoft.Xna.Framework.PlayerIndex.One );
			}
		}
	}
}
