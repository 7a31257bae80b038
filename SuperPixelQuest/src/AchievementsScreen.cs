/*
 * Shows the achievement list five to a page, with Back, PREV and NEXT entries along the bottom
 * edge. LoadContent builds the three entries in the order Back, PREV, NEXT, and _selectedEntry
 * indexes that list both for keyboard selection and for the highlight in Draw. Update turns PREV
 * and NEXT on or off from _currentPage. HandleInput moves the selection or closes the screen. Draw
 * renders the page that _currentPage points at, with unlocked achievements in gold.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Flat;
using Flat.Screens;
using Flat.Graphics;
using Flat.Input;
using Flat.Sound;

namespace SuperPixelQuest
{
	public class AchievementsScreen : GameScreen
    {
        #region Variables

        SpriteFont _scoreFont;
        SpriteFont _menuFont;
        SpriteFont _achievementFont;
        Texture2D _blank;

        /// <summary>
        /// Fill colour of the box drawn behind the achievement rows.
        /// </summary>
        Color _darkGrey = new Color(55, 55, 55, 255);

        /// <summary>
        /// Zero-based page index; page p covers achievement indexes p*5 to p*5+4, in the key order
        /// of Achievements.AchievementNames.
        /// </summary>
        int _currentPage = 0;
        int _achievementsPerPage = 5;

        /// <summary>
        /// Index into _entries; Left and Right wrap it around the list, and Draw highlights the
        /// entry at this index.
        /// </summary>
        int _selectedEntry = 0;
        List<MainMenuEntry> _entries = new List<MainMenuEntry>();

        MainMenuEntry _backEntry;
        MainMenuEntry _previousEntry;
        MainMenuEntry _nextEntry;

        #endregion

        #region Constructors

        public AchievementsScreen() : base()
        {
        }

        #endregion

        #region Public Methods

        public override void LoadContent()
        {
            base.LoadContent();

            // Registers the "Select" sound that all three entries and the Escape handler look up
            // by name.
            Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");

            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");
            _scoreFont = FontTransporter.Load(Engine.Content, "Fonts/Leaderboard");
            _menuFont = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            _achievementFont = FontTransporter.Load(Engine.Content, "Fonts/Achievement");

            // Back sits against the right edge with a 5 pixel margin, its Y set 5 pixels less than
            // one menu line above the bottom edge.
            Vector2 backSize = _menuFont.MeasureString(Engine.ResourcesManager.GetString("Menu_Back"));
            Vector2 position = new Vector2(Engine.ScreenWidth - (backSize.X + 5), Engine.ScreenHeight - (_menuFont.LineSpacing - 5));
            _backEntry = new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Back"), _menuFont, () => { Engine.Screens.RemoveScreen(this); }, Engine.Sounds.Get("Select"), ref position);
            _entries.Add(_backEntry);

            Vector2 nextPosition = _menuFont.MeasureString("next");
            Vector2 prevPosition = _menuFont.MeasureString("prev");
            // PREV and NEXT are placed left of Back, offset by the measured widths of "prev" and
            // "next" plus fixed gaps of 125 and 50 pixels.
            position = new Vector2(Engine.ScreenWidth - (backSize.X + 5) - (prevPosition.X) - nextPosition.X - 125, Engine.ScreenHeight - (_menuFont.LineSpacing - 5));
            _previousEntry = new MainMenuEntry("PREV", _menuFont, () =>
            {
                // Stops at the first page; Update also deactivates PREV there.
                _currentPage = Math.Max(_currentPage - 1, 0);
            }, Engine.Sounds.Get("Select"), ref position);
            _entries.Add(_previousEntry);

            position = new Vector2(Engine.ScreenWidth - (backSize.X + 5) - nextPosition.X - 50, Engine.ScreenHeight - (_menuFont.LineSpacing - 5));
            _nextEntry = new MainMenuEntry("NEXT", _menuFont, () =>
            {
                // The upper bound here is the achievement count, not the page count; Update is
                // what deactivates NEXT on the last page.
                _currentPage = Math.Min(_currentPage + 1, Achievements.AchievementNames.Count);
            }, Engine.Sounds.Get("Select"), ref position);
            _entries.Add(_nextEntry);
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // PREV is active on every page but the first.
            if (_currentPage == 0)
            {
                _previousEntry.Active = false;
            }
            else
            {
                _previousEntry.Active = true;
            }
            // NEXT is turned off on the last page. With 10 achievements, 10/5-1 = 1 and 10%5 == 0,
            // so page 1 is last; with 12, the first test fails (12%5 = 2) and the second switches
            // it off once _currentPage exceeds 1, that is on page 2, which shows items 10 and 11.
            if (_currentPage == (Achievements.AchievementNames.Keys.Count / _achievementsPerPage) - 1 && Achievements.AchievementNames.Keys.Count % _achievementsPerPage == 0 ||
                _currentPage > (Achievements.AchievementNames.Keys.Count / _achievementsPerPage) - 1)
            {
                _nextEntry.Active = false;
            }
            else
            {
                _nextEntry.Active = true;
            }
        }
        public override void HandleInput(InputManager input)
        {
            PlayerIndex player;
            // Keyboard navigation stays off until a key is seen; the first frame with any key down
            // sets the persistent Settings.KeyboardActivated flag, and navigation already runs in
            // that same frame.
            bool keyboardNavigation = true;

			if (!Settings.KeyboardActivated)
			{
				KeyboardState state = Engine.Input.CurrentKeyboardState;
				if (state.GetPressedKeys().Length > 0)
				{
					Settings.KeyboardActivated = true;
				}
				else
				{
					keyboardNavigation = false;
				}
			}
            if (keyboardNavigation)
            {
                if (Engine.Input.IsNewKeyPress(Keys.Right))
                {
                    // With three entries, Right from index 2 wraps to (2+1)%3 = 0, and Left from 0
                    // wraps to 2.
                    _selectedEntry = (_selectedEntry + 1) % _entries.Count;
                }
                else if (Engine.Input.IsNewKeyPress(Keys.Left))
                {
                    _selectedEntry = _selectedEntry - 1 >= 0 ? _selectedEntry - 1 : _entries.Count - 1;
                }
                else if (Engine.Input.IsNewKeyPress(Keys.Z) || Engine.Input.IsNewKeyPress(Keys.Enter))
                {
                    _entries[_selectedEntry].Select();
                }
            }
            // Escape or player one's Back button closes the screen whether or not keyboard
            // navigation is on, and plays the select sound unless effects are muted.
            if (input.IsNewKeyPress(Keys.Escape) || 
                Engine.Input.IsNewButtonPress(Buttons.Back, PlayerIndex.One, out player))
            {
                Engine.Screens.RemoveScreen(this);
                if (!Settings.AreEffectsMuted)
                {
                    Engine.Sounds.Get("Select").Play();
                }
            }

            // Each entry also gets its own input pass, independent of the keyboard selection.
            foreach (MainMenuEntry entry in _entries)
            {
                entry.HandleInput();
            }
            
            base.HandleInput(input);
        }
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            
            int border = 5;
            int topBorder = 1;

            int achievementsDrawn = 0;
            // Counts the rows on the current page; a page that runs past the end gets the
            // remainder. With 12 achievements on page 2, (2+1)*5 = 15 > 12, so 12%5 = 2 rows.
            if ((_currentPage + 1) * _achievementsPerPage > Achievements.AchievementNames.Count)
            {
                achievementsDrawn = Achievements.AchievementNames.Count % _achievementsPerPage;
            }
            else
            {
                achievementsDrawn = _achievementsPerPage;
            }

            // The box spans the screen minus 10 pixels. It is one score line high when no rows are
            // counted, otherwise one name line plus one description line per row.
            float width = Engine.ScreenWidth - 20;
            float height = _scoreFont.LineSpacing;
            if (achievementsDrawn > 0)
            {
                height = (_scoreFont.LineSpacing + _achievementFont.LineSpacing) * achievementsDrawn;
            }

            Vector2 size = _menuFont.MeasureString(Engine.ResourcesManager.GetString("Menu_Achievements"));
            Vector2 position = new Vector2(Engine.ScreenWidth / 2f - size.X / 2, topBorder);

            Engine.SpriteBatch.DrawString(_menuFont, Engine.ResourcesManager.GetString("Menu_Achievements"), position, Color.White);

            // position moves to the left edge of the centred box, one menu line below the heading,
            // and from here on serves as the top of each row.
            position = new Vector2(Engine.ScreenWidth / 2f - width / 2, position.Y + _menuFont.LineSpacing);

            // The backing rectangle reaches border pixels past the box on each side and starts
            // topBorder+5 pixels above the first row.
            Rectangle rect = new Rectangle((int)position.X - border, (int)position.Y - topBorder - 5, (int)width + border * 2, (int)height + topBorder * 2);

            Engine.SpriteBatch.Draw(_blank, rect, _darkGrey);
            
            int startPosition = _achievementsPerPage * _currentPage;
            // Walks the keys of AchievementNames in enumeration order via ElementAt, stopping at
            // the page end or the last key. The display name, points and description are read from
            // three dictionaries by that same key.
            for (int i = startPosition; i < startPosition + _achievementsPerPage && i < Achievements.AchievementNames.Keys.Count; ++i)
            {
                string name = Achievements.AchievementNames.Keys.ElementAt(i);
                Vector2 verticalPosition = position;
                Color color = Color.White;

                if (Settings.AchievementsUnlocked.Count != 0 && Settings.AchievementsUnlocked.Contains(name))
                {
                    color = new Color(255, 201, 14); // gold color
                }

                Engine.SpriteBatch.DrawString(_scoreFont, Achievements.AchievementNames[name], verticalPosition, color);
                // Points are right-aligned so their text ends at x = width, on the same line as
                // the name.
                verticalPosition = new Vector2(width - _scoreFont.MeasureString(Achievements.AchievementPoints[name]).X, verticalPosition.Y);
                Engine.SpriteBatch.DrawString(_scoreFont, Achievements.AchievementPoints[name], verticalPosition, color);
                verticalPosition = new Vector2(position.X, verticalPosition.Y + _achievementFont.LineSpacing);
                Engine.SpriteBatch.DrawString(_achievementFont, Achievements.AchievementDescriptions[name], verticalPosition, color);

                // Each row advances by one score line plus one achievement line, the same step
                // used for the box height above.
                position = new Vector2(position.X, position.Y + _scoreFont.LineSpacing + _achievementFont.LineSpacing);
            }

            foreach (MainMenuEntry entry in _entries)
            {
                // Entries are drawn after the list so they sit on top, with the one at
                // _selectedEntry highlighted.
                entry.Draw(gameTime, entry == _entries[_selectedEntry], TransitionAlpha);
            }
        }
        
        #endregion
	}
}
