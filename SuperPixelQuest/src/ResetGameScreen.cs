using System;
using System.Collections.Generic;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Sound;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPixelQuest
{
	public class AreYouSureEventArgs : EventArgs 
	{
		public bool Accepted;
	}
	
	/// <summary>
	/// A popup confirming that all progress will be wiped. It does not reset anything itself.
	/// Subscribers to Accepted decide what happens.
	/// </summary>
	public class ResetGameScreen : GameScreen 
	{
		SpriteFont _font;
		SpriteFont _title;
		Texture2D _blank;
		List<MenuEntry> _entries = new List<MenuEntry>();
		int _selectedEntry;
		
		Color _darkGrey = new Color(55,55,55,255);
		
		/// <summary>
		/// A public field rather than an event, so outside code can also overwrite or invoke it.
		/// The null checks below cover the case where nothing subscribed.
		/// </summary>
		public EventHandler<AreYouSureEventArgs> Accepted;
		
		public ResetGameScreen() 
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
			// Draws nothing while inactive, so when another screen covers this one the popup
			// disappears entirely rather than fading.
			if(!IsActive)
				return;
			
			string questionString = "Are you sure?";
			Vector2 titleLength = _title.MeasureString(questionString);
			Vector2 titlePos = new Vector2(Engine.ScreenWidth / 2.0f - titleLength.X / 2.0f, 5);
			
			string explanation1 = "All progress";
			Vector2 explanation1Length = _font.MeasureString(explanation1);
			// The first explanation line starts one title-font line from the top, just below the
			// title drawn at y 5.
			Vector2 exLine1 = new Vector2(Engine.ScreenWidth / 2.0f - explanation1Length.X / 2.0f, _title.LineSpacing);
			
			string explanation2 = "will be lost";
			Vector2 explanation2Length = _font.MeasureString(explanation2);
			Vector2 exLine2 = new Vector2(Engine.ScreenWidth / 2.0f - explanation2Length.X / 2.0f, _title.LineSpacing + _font.LineSpacing);
			
			// Draw rectangle.
			Vector2 size = _title.MeasureString(questionString); // Size of the string that we're putting a rectangle behind.
			int len = 25; // Distance x and x + width will go out.
			int ht = 0; // Distance y and y + height will go out.
			float width = size.X; // Width of the string.
			// With height set to the full screen, position.Y works out to 0 and ht is 0, so the
			// panel is a full-height column. It is 25 px wider than the title on each side.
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
					Accepted(this, new AreYouSureEventArgs { Accepted = false });
				}
				
				// "Cancel" sound.
				if(!Settings.AreEffectsMuted)
					Engine.Sounds.Get("Select").Play();
            }
			
			// This still runs on the frame Back removes the screen, so an entry could also fire on
			// that same frame.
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
			Vector2 labelSize = _font.MeasureString("I'm sure");
			// The ScreenHeight terms cancel out, so the entries start at a fixed y of 200 whatever
			// the screen height. For example, on a 480-high screen: 240 - 240 + 200 = 200.
			Vector2 pos = new Vector2(Engine.ScreenWidth / 2.0f - labelSize.X / 2.0f, Engine.ScreenHeight / 2.0f - fullScreen.Y / 2.0f + 200);
			
			// Both entries remove the popup first and then report the answer, the same order as
			// Back.
			MainMenuEntry yesEntry = new MainMenuEntry("I'm sure", _font, delegate {
				Engine.Screens.RemoveScreen(this);
				if(Accepted != null) {
					Accepted(this, new AreYouSureEventArgs { Accepted = true });
				}
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(yesEntry);
			
			MainMenuEntry noEntry = new MainMenuEntry("No thanks!", _font, delegate {
				Engine.Screens.RemoveScreen(this);
				if(Accepted != null) {
					Accepted(this, new AreYouSureEventArgs { Accepted = false });
				}
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(noEntry);
		}
	}
}
