/*
 * Plays a closing animation after the player's final colour choice, then hands control to the next
 * story stage. Update steps a small state machine forward using elapsed game time, and Draw
 * renders the frame for the current state. During the flashing state Draw also counts flashes and
 * restarts the timer, and Update reads that count to end the flashing, so the two depend on each
 * other. When the last state has lasted one transition period, a touch tap reports the world
 * completed and starts the next stage. Escape or Back rebuilds the menu stack instead.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Flat.Screens;

using Flat;

namespace SuperPixelQuest
{
	public class FinalScreen : GameScreen
	{
		/// <summary>
		/// MinValue means timing has not started yet. The first Update replaces it with the current
		/// total game time, and each state change resets it.
		/// </summary>
		TimeSpan _start = TimeSpan.MinValue;
		Texture2D _texture;
		Texture2D _pxlTexture;

		Texture2D _pxlRed;
		Texture2D _pxlGreen;
		Texture2D _pxlBlue;

		TimeSpan _transition = TimeSpan.FromSeconds(1);

		ColorChoice _choice;
		Color _newColor;
		/// <summary>
		/// Goes from 0 (grey frame with the plain sprite) to 1 (flashing) and then to 3 (tinted
		/// frame with the chosen sprite).
		/// </summary>
		int _state;
		int _flashes;
		bool _done;
		int _states = 3;

		public FinalScreen ()
		{
			// The choice is read once, at construction. A value outside the three cases leaves
			// _newColor at its default.
			_choice = SuperPixelQuest.FinalChoice;
			switch (_choice)
			{
				case ColorChoice.Red:
					_newColor = new Color(248, 51, 22);
					break;
				case ColorChoice.Green:
					_newColor = new Color(36, 177, 33);
					break;
				case ColorChoice.Blue:
					_newColor = new Color(0, 167, 232);
					break;
			}
		}

		public override void Draw (GameTime gameTime)
		{
			base.Draw (gameTime);
			Rectangle rectangle = new Rectangle (0, 0, Engine.ScreenWidth, Engine.ScreenHeight);
			if (_state == 0) {

				Engine.SpriteBatch.Draw (_texture, rectangle, new Color (55, 55, 55));
				Vector2 pos2 = new Vector2 (Engine.ScreenWidth / 2 - 16, Engine.ScreenHeight / 2 - 16);
				Engine.SpriteBatch.Draw (_pxlTexture, new Rectangle ((int)pos2.X, (int)pos2.Y, 24, 24), Color.White);
			} else if (_state == 1) {

				// Each time more than 0.25 seconds have passed since the last flash, one frame is
				// drawn in the tint and the timer restarts, so each flash lasts a single frame.
				if (gameTime.TotalGameTime - _start > TimeSpan.FromSeconds(0.25)) {
					Engine.SpriteBatch.Draw (_texture, rectangle, _newColor);
					_start = gameTime.TotalGameTime;
					// Flashes are counted here in Draw, and Update ends the flashing once the
					// count reaches 3.
					_flashes++;
					if (!Settings.AreEffectsMuted)
						Engine.Sounds.Get ("die").Play ();
				} else {
					Engine.SpriteBatch.Draw (_texture, rectangle, new Color (55, 55, 55));
					Vector2 pos = new Vector2 (Engine.ScreenWidth / 2 - 16, Engine.ScreenHeight / 2 - 16);
					Engine.SpriteBatch.Draw (_pxlTexture, new Rectangle ((int)pos.X, (int)pos.Y, 24, 24), Color.White);
				}
			} else {
				Engine.SpriteBatch.Draw (_texture, rectangle, _newColor);
				Vector2 pos = new Vector2 (Engine.ScreenWidth / 2 - 16, Engine.ScreenHeight / 2 - 16);
				switch (_choice)
				{
					case ColorChoice.Red:
						Engine.SpriteBatch.Draw (_pxlRed, new Rectangle ((int)pos.X, (int)pos.Y, 24, 24), Color.White);
						break;
					case ColorChoice.Green:
						Engine.SpriteBatch.Draw (_pxlGreen, new Rectangle ((int)pos.X, (int)pos.Y, 24, 24), Color.White);
						break;
					case ColorChoice.Blue:
						Engine.SpriteBatch.Draw (_pxlBlue, new Rectangle ((int)pos.X, (int)pos.Y, 24, 24), Color.White);
						break;
				}
			}
		}

		public override void LoadContent ()
		{
			base.LoadContent ();
			_texture = Engine.Content.Load<Texture2D> ("Graphics/blank");
			_pxlTexture = Engine.Content.Load<Texture2D> ("Graphics/Pxl");
			_pxlRed = Engine.Content.Load<Texture2D> ("Graphics/HurtyRed");
			_pxlGreen = Engine.Content.Load<Texture2D> ("Graphics/HurtyGreen");
			_pxlBlue = Engine.Content.Load<Texture2D> ("Graphics/HurtyBlue");
			Engine.Sounds.Add (new Flat.Sound.SimpleSoundEffect ("die"), "die");
		}

		public override void HandleInput (Flat.Input.InputManager input)
		{
			base.HandleInput (input);
			PlayerIndex playerIndex;
			if (input.IsNewKeyPress (Microsoft.Xna.Framework.Input.Keys.Escape) ||
				Engine.Input.IsNewButtonPress (Microsoft.Xna.Framework.Input.Buttons.Back, PlayerIndex.One, out playerIndex)) {
				var screens = Engine.Screens.GetScreens ();
				foreach (var s in screens)
				{
					Engine.Screens.RemoveScreen (s);
				}
				// Rebuilds the menu stack through a loading screen and ends on the level select
				// for the current act.
				Engine.Screens.Load (null, typeof(TextLoadingScreen),
					new BackgroundScreen ("MainMenu"),
					new RainEffectScreen(new Color(255, 231, 145)), 
					new MainMenuScreen (),
					new WorldSelectScreen (),
					new LevelSelectScreen (Engine.StoryEvents.CurrentAct.Name));
				if (!Settings.AreEffectsMuted)
					Engine.Sounds.Get ("Select").Play ();
			}
			// Taps during the animation do nothing, because _done is still false.
			if (Engine.Input.IsTouchTap () && _done) {
				SuperPixelQuest.ReportWorldCompleted ();
				Engine.StoryEvents.StartNextStage (PlayerIndex.One);
			}
		}

		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			if (_start == TimeSpan.MinValue) {
				_start = gameTime.TotalGameTime;
				_state = 0;
			} else {
				if (_state == 0 && gameTime.TotalGameTime - _start > _transition) {
					_start = gameTime.TotalGameTime;
					_state = 1;
				} else {
					// The flash count is checked before any time test, so state 3 starts on the
					// first update after the third flash.
					if (_flashes == 3 && _state == 1) {
						_start = gameTime.TotalGameTime;
						_state = 3;
					} else {
						// Example: if state 3 starts at 5.0 s, _done becomes true on the first
						// update after 6.0 s.
						if (_state == _states && gameTime.TotalGameTime - _start > _transition) {
							_done = true;
						}
					}
				}
			}

		}
	}
}
