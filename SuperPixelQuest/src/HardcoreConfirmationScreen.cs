using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Flat;
using Flat.Graphics;
using Flat.Screens;
using Flat.Input;
using System.Collections.Generic;

namespace SuperPixelQuest
{
	public class HardcoreEventArgs : EventArgs
	{
		public bool Accept;
	}

	public class HardcoreConfirmationScreen : GameScreen
	{
		SpriteFont _font;
		SpriteFont _title;
		Texture2D _blank;

		Color _darkGrey = new Color(55, 55, 55, 255);

		List<MenuEntry> _entries;
		int _selectedEntry;

		/// <summary>
		/// This is a public delegate field that may be left unset, so every place that raises it
		/// checks for null first.
		/// </summary>
		public EventHandler<HardcoreEventArgs> Accepted;

		public HardcoreConfirmationScreen ()
		{
			IsPopup = true;
			_entries = new List<MenuEntry> ();
		}

		public override void Draw (GameTime gameTime)
		{
			// Nothing is drawn unless the base class reports the screen as active.
			if (!IsActive)
				return;
			string title = "Warning!!!";
			Vector2 size = _title.MeasureString (title);
			Vector2 left = new Vector2 (Engine.ScreenWidth / 2 - size.X / 2, 5);

			string text1 = "In Hardcore mode";
			Vector2 size1 = _font.MeasureString (text1);
			var vec1 = new Vector2 (Engine.ScreenWidth / 2 - size1.X / 2, _title.LineSpacing);

			string text2 = "death is permanent!";
			Vector2 size2 = _font.MeasureString (text2);
			var vec2 = new Vector2 (Engine.ScreenWidth / 2 - size2.X / 2, _title.LineSpacing + _font.LineSpacing);
			// The panel is as wide as the second text line plus 10 pixels on each side. Its height
			// is the full screen, since padTopBot is 0.
			int padLeftRight = 10, padTopBot = 0;
			float width = size2.X, height = Engine.ScreenHeight;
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
				// Only the entry at _selectedEntry is drawn as highlighted.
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
			// Selection wraps around. With two entries, Down from index 1 gives (1 + 1) % 2 = 0,
			// and Up from index 0 gives Count - 1 = 1.
			if (Engine.Input.IsNewKeyPress (Keys.Down)) {
				// Move to the next menu entry
				_selectedEntry = (_selectedEntry + 1) % _entries.Count;
			} else if (Engine.Input.IsNewKeyPress (Keys.Up)) {
				// Move to the previous menu entry
				_selectedEntry = _selectedEntry - 1 >= 0 ? _selectedEntry - 1 : _entries.Count - 1;
			}
			if (Engine.Input.IsNewKeyPress (Keys.Z) || Engine.Input.IsNewKeyPress (Keys.Enter)) {
				// Select runs the chosen entry's delegate, which removes this screen and raises
				// Accepted.
				_entries [_selectedEntry].Select ();
			}
			PlayerIndex playerIndex;
			if (input.IsNewKeyPress (Keys.Escape) ||
			    Engine.Input.IsNewButtonPress (Buttons.Back, PlayerIndex.One, out playerIndex)) {
				Engine.Screens.RemoveScreen (this);
				if(Accepted != null)
					Accepted (this, new HardcoreEventArgs { Accept = false });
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
			Vector2 labelSize = _font.MeasureString ("I'm too scared");
			Vector2 pos = new Vector2 (Engine.ScreenWidth / 2 - labelSize.X / 2,
				Engine.ScreenHeight / 2 - screenSize.Y / 2 + 200);
			MainMenuEntry noProblemEntry = new MainMenuEntry ("No problem", _font, 
				delegate {
					Engine.Screens.RemoveScreen(this);
					if(Accepted != null)
						Accepted(this, new HardcoreEventArgs { Accept = true });
				}, 
				Engine.Sounds.Get ("Select"), 
				ref pos);
			_entries.Add (noProblemEntry);
			MainMenuEntry tooScaredEntry = new MainMenuEntry ("I'm too scared", _font, 
				delegate {
					Engine.Screens.RemoveScreen(this);
					if(Accepted != null)
						Accepted(this, new HardcoreEventArgs { Accept = false });
				},
				Engine.Sounds.Get ("Select"), 
				ref pos);
			_entries.Add (tooScaredEntry);
		}
	}
}
