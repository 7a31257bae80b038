/*
 * Shows a full-height popup telling the player they died and must start over, and resets the game
 * through Settings as soon as its content loads. Its single menu entry clears every screen and
 * reloads the menu stack, ending at world select. Escape or Back remove only this popup and raise
 * Accepted with empty event arguments. There is one entry and no Up or Down handling, so
 * _selectedEntry stays 0.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Flat;
using Flat.Graphics;
using Flat.Screens;
using Flat.Input;
using System.Collections.Generic;

namespace SuperPixelQuest.MenuScreens.SuperPixelQuest
{
	public class GameOverScreen : GameScreen
	{
		SpriteFont _font;
		SpriteFont _title;
		Texture2D _blank;

		Color _darkGrey = new Color(55, 55, 55, 255);

		List<MenuEntry> _entries;
		int _selectedEntry;

		/// <summary>
		/// This is raised only by Escape or Back, never by the menu entry, and it is null-checked
		/// before each raise.
		/// </summary>
		public EventHandler Accepted;

		public GameOverScreen ()
		{
			IsPopup = true;
			_entries = new List<MenuEntry> ();
		}

		public override void Draw (GameTime gameTime)
		{
			// Drawing is skipped unless the base class reports the screen as active.
			if (!IsActive)
				return;
			string title = "You're Dead!";
			Vector2 size = _title.MeasureString (title);
			Vector2 left = new Vector2 (Engine.ScreenWidth / 2 - size.X / 2, 5);

			string text1 = "Back to the start";
			Vector2 size1 = _font.MeasureString (text1);
			var vec1 = new Vector2 (Engine.ScreenWidth / 2 - size1.X / 2, _title.LineSpacing);

			string text2 = "for you. Bummer.";
			Vector2 size2 = _font.MeasureString (text2);
			var vec2 = new Vector2 (Engine.ScreenWidth / 2 - size2.X / 2, _title.LineSpacing + _font.LineSpacing);

			// The panel is as wide as the title plus 25 pixels each side and as tall as the
			// screen; padTopBot stays 0, so height adds nothing.
			int padLeftRight = 25, padTopBot = 0;
			float width = size.X, height = Engine.ScreenHeight;
			Vector2 pos = new Vector2 (Engine.ScreenWidth / 2 - width / 2,
				            Engine.ScreenHeight / 2 - height / 2);
			Rectangle boxRect = new Rectangle ((int)(pos.X - padLeftRight), (int)pos.Y,
				                (int)width + (padLeftRight * 2), (int)height + (padTopBot * 2));
					
			Engine.SpriteBatch.Draw (_blank, boxRect, _darkGrey);

			Engine.SpriteBatch.DrawString (_title, title, 
				new Vector2 (left.X, 5), Color.White);

			Engine.SpriteBatch.DrawString (_font, text1, new Vector2(vec1.X, vec1.Y), Color.White);
			Engine.SpriteBatch.DrawString (_font, text2, new Vector2(vec2.X,vec2.Y), Color.White);

			foreach (MenuEntry entry in _entries) {
				// The only entry is at index 0, which matches _selectedEntry, so it is always
				// drawn as highlighted.
				entry.Draw (gameTime, 
					entry == _entries [_selectedEntry], 
					TransitionAlpha);
			}
		}

		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}

		public override void HandleInput (InputManager input)
		{
			base.HandleInput (input);
			PlayerIndex playerIndex;
			if (input.IsNewKeyPress (Keys.Escape) ||
			    Engine.Input.IsNewButtonPress (Buttons.Back, PlayerIndex.One, out playerIndex)) {
				// Only this popup is removed and the screens beneath it stay, unlike the world
				// entry, which clears them all.
				Engine.Screens.RemoveScreen (this);
				if(Accepted != null)
					Accepted (this, new EventArgs ());
				if(!Settings.AreEffectsMuted)
					Engine.Sounds.Get("Select").Play();
			}
			foreach (MenuEntry entry in _entries) {
				entry.HandleInput ();
			}
		}

		public override void LoadContent ()
		{
			base.LoadContent ();
			_font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
			_title = FontTransporter.Load(Engine.Content, "Fonts/Title");
			_blank = Engine.Content.Load<Texture2D> ("Graphics/blank");
			Vector2 screenSize = new Vector2 (Engine.ScreenWidth, Engine.ScreenHeight);
			// The entry is centred on the width of the localised "Menu_World" string and placed
			// about 200 pixels from the top.
			Vector2 labelSize = _font.MeasureString (Engine.ResourcesManager.GetString ("Menu_World"));
			Vector2 pos = new Vector2 (Engine.ScreenWidth / 2 - labelSize.X / 2,
				Engine.ScreenHeight / 2 - screenSize.Y / 2 + 200);
			// The reset runs at load time, before the player makes any choice, so showing this
			// screen is enough to trigger it.
			Settings.ResetGame ();
			MainMenuEntry worldEntry = new MainMenuEntry (Engine.ResourcesManager.GetString ("Menu_World"), _font, 
				delegate {
					var screens = Engine.Screens.GetScreens ();
					foreach (var s in screens)
					{
						Engine.Screens.RemoveScreen (s);
					}
					// The reload goes through a loading screen and stops at world select, so the
					// player picks a world again.
					Engine.Screens.Load (null, typeof(TextLoadingScreen),
						new BackgroundScreen ("MainMenu"), 
						new RainEffectScreen(new Color(255, 231, 145)), 
						new MainMenuScreen (), 
						new WorldSelectScreen ());
				}, 
				Engine.Sounds.Get ("Select"), 
				ref pos);
			_entries.Add (worldEntry);
		}
	}
}
