using System.Collections.Generic;
using Flat.Screens;
using Flat;
using Flat.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Flat.Input;
using Flat.Sound;

namespace SuperPixelQuest
{
	/// <summary>
	/// A popup that sets Settings.Speed: the Easy label gives 10 and the Hard label gives 15. The
	/// panel is sized from the SuperHard label even though there is no SuperHard entry.
	/// </summary>
	public class SpeedSelectScreen : GameScreen
	{
		SpriteFont _font;
		List<MainMenuEntry> _entries = new List<MainMenuEntry>();
		int _selectedEntry;
		Texture2D _blank;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SuperPixelQuest.SpeedSelectScreen"/> class.
		/// </summary>
		public SpeedSelectScreen()
		{
			IsPopup = true;
            _entries = new List<MainMenuEntry>();
		}
		
		/// <summary>
		/// Draw the specified gameTime.
		/// </summary>
		/// <param name="gameTime">Game time.</param>
		public override void Draw (GameTime gameTime)
		{
			int x = 15;
			int y = 15;
			
			Vector2 textSize = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_Options_Difficulty_SuperHard"));
			// The panel is twice the width and height of the SuperHard label, with 15 px padding
			// on each side, and is centred on the screen.
			float textWidth = textSize.X * 2;
			float textHeight = textSize.Y * 2;
			Vector2 boxPos = new Vector2(Engine.ScreenWidth / 2.0f - textWidth / 2.0f, Engine.ScreenHeight / 2.0f - textHeight / 2.0f);
			
			Rectangle largeRectangle = new Rectangle((int)boxPos.X - (x), (int)boxPos.Y - (y), (int)textWidth + (x*2), (int)textHeight + (y*2));
			
			Engine.SpriteBatch.Draw(_blank, largeRectangle, Color.DarkGray);
			
			// Draw each menu entry in turn.
            foreach (MainMenuEntry menuEntry in _entries)
            {
                bool isSelected = (menuEntry == _entries[_selectedEntry]);
                menuEntry.Draw(gameTime, isSelected, TransitionAlpha);
            }
		}

		/// <summary>
		/// Update the specified gameTime, otherScreenHasFocus and coveredByOtherScreen.
		/// </summary>
		/// <param name="gameTime">Game time.</param>
		/// <param name="otherScreenHasFocus">If set to <c>true</c> other screen has focus.</param>
		/// <param name="coveredByOtherScreen">If set to <c>true</c> covered by other screen.</param>
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			
			// Load the music and add it to the SoundManager.
			if(!coveredByOtherScreen && !((SimpleMusic)Engine.Sounds.Get("TitleMusic")).IsPlaying && !Settings.IsMusicMuted)
				Engine.Sounds.Get("TitleMusic").Play();
			// Handle if the music is spesifically paused, using Esc./Start.
			else if(!coveredByOtherScreen && ((SimpleMusic)Engine.Sounds.Get("TitleMusic")).IsPaused && !Settings.IsMusicMuted)
				((SimpleMusic)Engine.Sounds.Get("TitleMusic")).Resume();
		}
		
		/// <summary>
		/// Handles user input, up/down.
		/// </summary>
		public override void HandleInput(InputManager input)
		{
			base.HandleInput(input);
			
			// Move to the next menu entry?
            if (Engine.Input.IsNewKeyPress(Keys.Down))
            {
                // Wraps to the other end of the list. For example, with 2 entries, pressing Down
                // on index 1 gives (1 + 1) % 2 = 0.
                _selectedEntry = (_selectedEntry + 1) % _entries.Count;
            }
            else if (Engine.Input.IsNewKeyPress(Keys.Up))
            {
                // Move to the previous menu entry?
                _selectedEntry = (_selectedEntry - 1) >= 0 ? (_selectedEntry - 1) : _entries.Count - 1;
            }
			
			// Accept or cancel the menu?
            if (Engine.Input.IsNewKeyPress(Keys.Z) || Engine.Input.IsNewKeyPress(Keys.Enter))
            {
                // Selects an entry.
                _entries[_selectedEntry].Select();
            }
			
			PlayerIndex player;
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, 
				                                                 PlayerIndex.One, 
				                                                 out player))
            {
                Engine.Screens.RemoveScreen(this);
				
				// "Quit" sound.
				Engine.Sounds.Get("Select").Play();
            }
			
			// Handle mouse input.
			foreach(MainMenuEntry entry in _entries)
			{
				entry.HandleInput( );
			}
		}
		
		/// <summary>
		/// Loads graphics content for this screen.
		/// </summary>
		public override void LoadContent ()
		{
			base.LoadContent ();
			_font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
			_blank = Engine.Content.Load<Texture2D>("Graphics/blank");
			
			// Load the music and add it to the SoundManager.
			Engine.Sounds.Add(new SimpleMusic("Title", true), "TitleMusic");
			
			// Add the select sound.
			Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");
			
			Vector2 textSize = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_Options_Difficulty_SuperHard"));
			float textWidth = textSize.X * 2;
			float textHeight = textSize.Y * 2;
			// This must match the calculation in Draw so that the entries start at the panel's
			// top-left corner.
			Vector2 boxPos = new Vector2(Engine.ScreenWidth / 2.0f - textWidth / 2.0f, Engine.ScreenHeight / 2.0f - textHeight / 2.0f);

			// The ref position is shared, so Easy is placed above Hard.
			MainMenuEntry easyEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Options_Difficulty_Easy"), _font, delegate {
				Settings.Speed = 10.0f;
				Engine.Screens.RemoveScreen(this);
			}, Engine.Sounds.Get("Select"), ref boxPos);
			_entries.Add(easyEntry);
			
			MainMenuEntry hardEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Options_Difficulty_Hard"), _font, delegate {
				Settings.Speed = 15.0f;
				Engine.Screens.RemoveScreen(this);
			}, Engine.Sounds.Get("Select"), ref boxPos);
			_entries.Add(hardEntry);
		}
	}
}
