/*
 * An exit that the player must touch several times. Each counted touch flips the player's
 * direction, plays a sound and advances the displayed power frame. A 2.5 s cooldown separates
 * counted touches. A touch arriving when the power already equals MaxPower pauses the engine,
 * records the score, and shows a level-complete screen whose acceptance starts the next stage.
 */
using System;
using Flat;
using Flat.Interfaces;
using Flat.Objects;
using Flat.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Flat.Graphics;

namespace SuperPixelQuest
{
	public class PowerSource : Exit
	{
		int _powerStatus;
		const int MaxPower = 3;
		/// <summary>
		/// MinValue means no cooldown is running.
		/// </summary>
		TimeSpan _powerTime = TimeSpan.MinValue;
		TimeSpan _powerTimeLimit = TimeSpan.FromSeconds( 2.5 );
		MultiAnimatedTexture Texture;

		public PowerSource( IMapObject objectData, ContentManager loader )
			: base( objectData, loader )
		{
			Texture = new MultiAnimatedTexture( objectData.Texture + "@4x", 0, false, 4 );
			Texture.LoadContent( loader );

			Engine.Sounds.Add( new Flat.Sound.SimpleSoundEffect( "powersource" ), "powersource" );
		}

		public override void Draw( GameTime gameTime )
		{
			if( Engine.Cameras.ActiveCamera.IsObjectInView( this ) )
			{
				Engine.SpriteBatch.Draw( Texture.BaseTexture, new Rectangle( (int)Position.X, (int)Position.Y, _objectData.Rectangle.Width, _objectData.Rectangle.Height ),
					Texture.Source, Color.White );
			}
		}

		protected override void OnBeginContact( GameTime gameTime, ContactPoint cp )
		{
			var obj = cp.Object as PlayerObject;
			if (obj != null && _powerTime == System.TimeSpan.MinValue)
			{
				_powerTime = gameTime.TotalGameTime;

				if( obj.Direction == Direction.Right )
					obj.Direction = Direction.Left;
				else
					obj.Direction = Direction.Right;

				obj.IsJumping = false;

				if( !Settings.AreEffectsMuted )
					Engine.Sounds.Get( "powersource" ).Play();

				// The check comes before the increment, so the first three touches raise the power
				// from 0 to 3 and the fourth completes the level.
				if( _powerStatus == MaxPower )
				{
					Engine.Paused = true;
					var screen = new LevelCompleteScreen();
					screen.Accepted += LevelComplete;

					var actName = Engine.StoryEvents.CurrentAct.Name;
					var eventName = Engine.StoryEvents.CurrentEvent.Name;
					var deaths = Engine.Players.CurrentPlayer.DeathsThisStage + Engine.Players.CurrentPlayer.ExistingDeathsThisStage;

					SuperPixelQuest.AddScore( actName, eventName, deaths, 0 );

					Engine.Input.IsTouchTap();
					
					Engine.Screens.AddScreen( screen );
				}

				_powerStatus += 1;

				// The third touch also starts animation 1.
				if( _powerStatus == MaxPower )
				{
					Texture.SetStartFrame( 0 );
					Texture.Reset( 1, 0.2f, true );
				}
				Texture.SetStartFrame( _powerStatus );
			}
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			Texture.Update( gameTime );

			// Ends the cooldown so the next contact counts.
			if( _powerTime != TimeSpan.MinValue && gameTime.TotalGameTime - _powerTime > _powerTimeLimit )
				_powerTime = TimeSpan.MinValue;
		}

		private void LevelComplete(object sender, EventArgs e)
		{
			Engine.StoryEvents.StartNextStage(Microsoft.Xna.Framework.PlayerIndex.One);
			if (!Settings.AreEffectsMuted)
				Engine.Sounds.Get("exit").Play();
		}
	}
}
