using System;
using System.Collections.Generic;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Sound;
using Flat.Screens;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPixelQuest
{
	/// <summary>
	/// A popup offered during a level: Resume closes it and raises Accepted, while World sends the
	/// player to the level select of the current act.
	/// </summary>
	public class SkipScreen : GameScreen 
	{
		SpriteFont _font;
		SpriteFont _title;
		Texture2D _blank;
		List<MenuEntry> _entries = new List<MenuEntry>();
		int _selectedEntry;
		
		Color _darkGrey = new Color(55,55,55,255);
		
		/// <summary>
		/// Raised both by Resume and by Back with empty args, so a handler cannot tell which of the
		/// two the player chose.
		/// </summary>
		public EventHandler Accepted;
		
		public SkipScreen() 
		{
			IsPopup = true;
            _entries = new List<MenuEntry>();
		}
		
		/// <summary>
		/// This is called when the screen should draw itself.
		/// </summary>
		/// <param name="gameTime"></param>
		public override void Draw(GameTime gameTime)
		{
			// Draws nothing unless the screen is active.
			if(!IsActive)
				return;
			
			string questionString = "Skip level?";
			Vector2 titleLength = _title.MeasureString(questionString);
			Vector2 titlePos = new Vector2(Engine.ScreenWidth / 2.0f - titleLength.X / 2.0f, 5);
			
			string explanation1 = "Choose another";
			Vector2 explanation1Length = _font.MeasureString(explanation1);
			Vector2 exLine1 = new Vector2(Engine.ScreenWidth / 2.0f - explanation1Length.X / 2.0f, _title.LineSpacing);
			
			string explanation2 = "from World Select!";
			Vector2 explanation2Length = _font.MeasureString(explanation2);
			Vector2 exLine2 = new Vector2(Engine.ScreenWidth / 2.0f - explanation2Length.X / 2.0f, _title.LineSpacing + _font.LineSpacing);
			
			// Draw rectangle.
			Vector2 size = _title.MeasureString(questionString); // Size of the string that we're putting a rectangle behind.
			int len = 25; // Distance x and x + width will go out.
			int ht = 0; // Distance y and y + height will go out.
			float width = size.X; // Width of the string.
			// Full-height panel, as in ResetGameScreen: position.Y is 0 and the width is the title
			// width plus 25 px on each side.
			float height = Engine.ScreenHeight; // Height of the entire screen.
			
			// Get the position of the string in a center-screen position.
			// titlePos calculates position assuming upper left-hand corner.
			// This calculates position assuming center of screen.
			Vector2 position = new Vector2(Engine.ScreenWidth / 2.0f - width / 2.0f,
				Engine.ScreenHeight / 2.0f - height / 2.0f);
			
			Rectangle stringRectangle = new Rectangle((int)position.X - len, (int)position.Y,
			                                          (int)width + (len * 2), (int)height + (ht * 2));
			
			Engine.SpriteBatch.Draw(_blank, stringRectangle, _darkGrey);
			
			// Draw text.
			Engine.SpriteBatch.DrawString(_title, questionString, new Vector2(titlePos.X,5), Color.White);
			Engine.SpriteBatch.DrawString(_font, explanation1, new Vector2(exLine1.X, exLine1.Y), Color.White);
			Engine.SpriteBatch.DrawString(_font, explanation2, new Vector2(exLine2.X, exLine2.Y), Color.White);
			
			// Draw each menu entry in turn.
            foreach (MenuEntry menuEntry in _entries)
            {
				// [MainMenuEntry] An entry is considered selected if it is the option selected from the list.
                bool isSelected = (menuEntry == _entries[_selectedEntry]);
                menuEntry.Draw(gameTime, isSelected, TransitionAlpha);
            }
		}
		
		/// <summary>
		/// Handle Updates.
		/// </summary>
		/// <param name="gameTime">Game time.</param>
		/// <param name="otherScreenHasFocus">Other screen has focus.</param>
		/// <param name="coveredByOtherScreen">Covered by other screen.</param>
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}
		
		/// <summary>
		/// Handle input.
		/// </summary>
		/// <param name="input">Input.</param>
		public override void HandleInput(Flat.Input.InputManager input)
		{
			base.HandleInput(input);
			PlayerIndex player;
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, 
				                                                 PlayerIndex.One, 
				                                                 out player)) { 
				// Unloads this popup screen.
				Engine.Screens.RemoveScreen(this);
				
				// Handler for our "are you sure?" event.
				if(Accepted != null) {
					Accepted(this, new EventArgs());
				}
				
				// "Cancel" sound.
				if(!Settings.AreEffectsMuted)
					Engine.Sounds.Get("Select").Play();
            }
			
			foreach(MenuEntry entry in _entries){
				entry.HandleInput( );
			}
		}
		
		/// <summary>
		/// Loads graphics content for this screen. This uses the shared ContentManager
		/// provided by the Game class, so the content will remain loaded forever.
		/// Whenever a subsequent LoadingScreen loads, this content will be removed.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();
			
			// Fonts.
			_font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
			_title = FontTransporter.Load(Engine.Content, "Fonts/Title");
			
			_blank = Engine.Content.Load<Texture2D>("Graphics/blank");
			
			Vector2 fullScreen = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
			// The x offset is based on the width of the World label, so both labels share that
			// left edge.
			Vector2 labelSize = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_World"));
			// The screen height terms cancel, leaving the entries at a fixed y of 200.
			Vector2 pos = new Vector2(Engine.ScreenWidth / 2.0f - labelSize.X / 2.0f, Engine.ScreenHeight / 2.0f - fullScreen.Y / 2.0f + 200);

			MainMenuEntry resumeEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Resume"), _font, delegate {
				Engine.Screens.RemoveScreen(this);
				if(Accepted != null) {
					Accepted(this, new EventArgs());
				}
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(resumeEntry);
			
			MainMenuEntry worldEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_World"), _font, delegate {
				// Every screen is removed before the new stack is loaded, so this popup and the
				// level beneath it are dropped together. Accepted is not raised on this path.
				foreach(GameScreen screen in Engine.Screens.GetScreens())
				{
					Engine.Screens.RemoveScreen(screen);
				}
				
				Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
			                    new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen(), 
				                    new WorldSelectScreen(), new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name) );
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(worldEntry);
		}
	}
}
