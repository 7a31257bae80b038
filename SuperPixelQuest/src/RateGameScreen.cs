/*
 * Shows a full-screen prompt asking the player to rate the game, with Yes, No and Later entries
 * built in LoadContent. LoadContent must run before Draw, since Draw measures text with the font
 * and draws the textures it loads. No and Later store Settings.RateLater and load the main menu
 * through a TextLoadingScreen; Yes opens the marketplace and sets marketPlaceShown, which Update
 * checks to do that load. HandleInput backs out to the current act's level select on Escape or B
 * and passes input to every entry.
 */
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
using Microsoft.Xna.Framework.GamerServices;

namespace SuperPixelQuest
{
	public class RateGameScreen : GameScreen
	{
		SpriteFont _font;
		Texture2D _texture;
		Texture2D _bitlessTexture;
		/// <summary>
		/// Set only by the Yes entry; it is not cleared here, so every Update call that sees it
		/// true requests the main menu load.
		/// </summary>
		bool marketPlaceShown;
		List<MainMenuEntry> _entries = new List<MainMenuEntry>();
		/// <summary>
		/// Index into _entries that Draw highlights; nothing in this class changes it, so the entry
		/// at index 0 is the one drawn selected.
		/// </summary>
		int _selectedEntry;
		
		public RateGameScreen()
		{
		}
		
		public override void Draw (GameTime gameTime)
		{
			base.Draw(gameTime);
			// Full screen.
			Vector2 fullScreen = new Vector2 (Engine.ScreenWidth, Engine.ScreenHeight);
			Rectangle fullScreenRectangle = new Rectangle (0, 0, Engine.ScreenWidth, Engine.ScreenHeight);

			// Darkens the background.
			Engine.SpriteBatch.Draw(_texture,
		                        fullScreenRectangle,
		                        new Color(55,55,55));

			// Top-left of a 64 by 64 image placed 70 pixels in from the bottom-right corner,
			// leaving a 6 pixel margin; on an 800 by 480 screen it spans x 730 to 794 and y 410 to
			// 474.
			Vector2 bitlessPosition = new Vector2(Engine.ScreenWidth - 70, Engine.ScreenHeight - 70);
			
			string text = "Rate this cool game?";
			Vector2 textSize = _font.MeasureString(text);
			
			Vector2 textPos = (fullScreen - textSize) / 2;
			// Keeps the horizontal centring but pins the first line at y = 50; the second line
			// sits one LineSpacing lower.
			textPos = new Vector2(textPos.X, 50);
			
			string text2 = "Pretty please :)";
			Vector2 text2Size = _font.MeasureString(text2);
			
			Vector2 textPos2 = (fullScreen - text2Size) / 2;
			textPos2 = new Vector2(textPos2.X, 50 + _font.LineSpacing);
			
			Engine.SpriteBatch.DrawString(_font, text, textPos, Color.White);
			Engine.SpriteBatch.DrawString(_font, text2, textPos2, Color.White);
			Engine.SpriteBatch.Draw(_bitlessTexture, new Rectangle((int)bitlessPosition.X, (int)bitlessPosition.Y, 64, 64), Color.White);
			
			// Draw each menu entry in turn.
            foreach (MainMenuEntry menuEntry in _entries)
            {
				// [MainMenuEntry] An entry is considered selected if it is the option selected from the list.
                bool isSelected = (menuEntry == _entries[_selectedEntry]);
                menuEntry.Draw(gameTime, isSelected, TransitionAlpha);
            }
		}
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			
			if(marketPlaceShown)
			{
				Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
			                    new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen() );
			}
		}
		/// <summary>
		/// Loads graphics content for this screen. This uses the shared ContentManager
		/// provided by the Game class, so the content will remain loaded forever.
		/// Whenever a subsequent LoadingScreen loads, this content will be removed.
		/// </summary>
		public override void LoadContent ()
		{
			base.LoadContent ();
			_texture = Engine.Content.Load<Texture2D>("Graphics/blank");
			_bitlessTexture = Engine.Content.Load<Texture2D>("Graphics/HurtyBlack");
			_font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
			
			// Add the select sound.
            Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");

			Vector2 textSize = _font.MeasureString("Later");
			float textWidth = textSize.X;
			// Centres the width of "Later" at mid-height; pos is passed by ref to every entry, so
			// any change a MainMenuEntry constructor makes to it carries into the next entry.
			Vector2 pos = new Vector2(Engine.ScreenWidth / 2.0f - textWidth / 2.0f, Engine.ScreenHeight / 2.0f);
			
			MainMenuEntry yesEntry = new MainMenuEntry("Yes!", _font, delegate { 
				// Yes and No both clear RateLater; only Later sets it to true.
				Settings.RateLater = false;
				marketPlaceShown = true;
				Guide.ShowMarketplace(PlayerIndex.One);
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(yesEntry);
			
			MainMenuEntry noEntry = new MainMenuEntry("No :(", _font, delegate { 
				Settings.RateLater = false;
				Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
			                    new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen() );
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(noEntry);
			
			MainMenuEntry laterEntry = new MainMenuEntry("Later", _font, delegate { 
				Settings.RateLater = true;
				Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
			                    new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen() );
			}, Engine.Sounds.Get("Select"), ref pos);
			_entries.Add(laterEntry);
		}
		
		/// <summary>
		/// Handle input.
		/// </summary>
		/// <param name="input">Input.</param>
		public override void HandleInput (InputManager input)
		{
			base.HandleInput (input);
			PlayerIndex player;
            // Escape on the keyboard or B on the first gamepad; the player index returned through
            // out is not used.
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, 
				                                                 PlayerIndex.One, 
				                                                 out player))
            {
				// Empties the screen stack first, so the loaded stack is main menu, world select
				// and a level select for the current act.
				foreach(GameScreen screen in Engine.Screens.GetScreens())
				{
					Engine.Screens.RemoveScreen(screen);
				}
				
				Engine.Screens.Load(null, typeof (TextLoadingScreen), new BackgroundScreen("MainMenu"),
			                    new RainEffectScreen(new Color(255, 231, 145)), new MainMenuScreen(), 
				                    new WorldSelectScreen(), new LevelSelectScreen(Engine.StoryEvents.CurrentAct.Name) );
				
				// "Quit" sound.
				if(!Settings.AreEffectsMuted)
					Engine.Sounds.Get("Select").Play();
            }
			
			foreach(MainMenuEntry entry in _entries)
			{
				// Entries read input themselves, since no input object is passed, and this runs
				// every frame whether or not the back action fired.
				entry.HandleInput( );
			}
		}
	}
}
