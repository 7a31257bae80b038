/*
 * Builds and runs the tile grid for the one world named in the constructor. LoadContent walks that
 * act's events, adds a 70 by 70 tile for each gameplay event in rows of five, colours each tile by
 * world and lock state, and adds a back entry. Draw paints the entries and a boss unlock progress
 * line. HandleInput removes the screen on back and forwards input to every entry. Worlds "R", "G"
 * and "B" have their own colours and completed counts; "0" gets grey and no progress line.
 */
using System;
using System.Collections.Generic;
using Flat.Input;
using Flat.Screens;
using Flat.Sound;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Flat;
using Flat.Graphics;

namespace SuperPixelQuest
{
    class LevelSelectScreen : GameScreen
    {
        private SpriteFont _font;
        private SpriteFont _smallFont;
        private List<MenuEntry> _entries;
        private string _worldName;
        private const string ContentPath = "Fonts/LevelSelect";

        /// <summary>
        /// Set from Settings inside the LoadContent loop for worlds R, G and B only; it stays 0
        /// otherwise, and Draw reads it for the progress text.
        /// </summary>
        private int completedLevels;

        public LevelSelectScreen(string worldName)
        {
            _entries = new List<MenuEntry>();
            _worldName = worldName;
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (MenuEntry entry in _entries)
            {
                // Grid tiles are always drawn unselected; LevelSelectMenuEntry shows its own
                // highlight when the keyboard is active.
                bool isSelected = false;

                entry.Draw(gameTime, isSelected, TransitionAlpha);
            }

            string stageCompletes = string.Empty;

            // World "0" leaves the text empty; elsewhere, 7 completed gives "7/10 to unlock boss",
            // and 10 or more gives "Boss unlocked!".
            if (_worldName != "0")
            {
                if (completedLevels >= 10)
                {
                    stageCompletes = "Boss unlocked!";
                }
                else
                {
                    stageCompletes = String.Format("{0}/10 to unlock boss", completedLevels);
                }
            }

            Vector2 screenSize = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
			Vector2 textSize = _smallFont.MeasureString(stageCompletes);
			// Only the centred X is used; the line sits one small-font line plus 5 pixels above
			// the bottom.
			Vector2 textPos = (screenSize - textSize) / 2;

            Engine.SpriteBatch.DrawString(_smallFont, 
                stageCompletes, 
                new Vector2(textPos.X, Engine.ScreenHeight - (_smallFont.LineSpacing + 5)), 
                Color.White);
        }

        public override void HandleInput(InputManager input)
        {
            PlayerIndex playerPressed;
            
            // Allows to escape.
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.Back, Player.Get(0).Index, out playerPressed))
            {
                // Back removes only this screen, exposing whatever screen is beneath it.
                Engine.Screens.RemoveScreen(this);

                if (!Settings.AreEffectsMuted)
                {
                    Engine.Sounds.Get("Select").Play();
                }
            }

            foreach (MenuEntry entry in _entries)
            {
                entry.HandleInput();
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            _font = FontTransporter.Load(Engine.Content, ContentPath);
            _smallFont = FontTransporter.Load(Engine.Content, "Fonts/Leaderboard");

            // Registers the select sound under "Select", which every tile and the back entry look
            // up.
            Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");


            // Five 70 pixel tiles span 350 pixels, so starting at half the width minus 175 centres
            // each row; at a width of 800 the row runs from 225 to 575.
            int x = 175;
            int y = 15;
            Vector2 selectPos = new Vector2(Engine.ScreenWidth / 2 - x, y);
            Color colorState = Color.Black;
            Color colour = Color.White;
            int levels = 0;

			foreach (StoryEvent evt in Engine.StoryEvents.Events.GetAct(_worldName).GetEvents())
            {
                // Non-gameplay events are skipped and do not count toward the five per row.
                GameplayStoryEvent level = evt as GameplayStoryEvent;

                if (level != null)
                {
                    // The label is the world name followed by the level name, so "R" and "3" give
                    // "R3".
                    string stageName = _worldName + level.Name;

                    // colorState becomes the tile fill and colour its border and label.
                    switch (_worldName)
                    {
                        case "R":
                            colorState = new Color(248, 51, 22);
                            completedLevels = Settings.WorldRCompletedLevels;
                            colour = new Color(173, 27, 5);
                            break;
                        case "G":
                            colorState = new Color(36, 177, 33);
                            completedLevels = Settings.WorldGCompletedLevels;
                            colour = new Color(21, 102, 19);
                            break;
                        case "B":
                            colorState = new Color(0, 162, 232);
                            completedLevels = Settings.WorldBCompletedLevels;
                            colour = new Color(0, 105, 151);
                            break;
                        case "0":
                            // Default comp level is gray.
                            colorState = new Color(55, 55, 55);
                            colour = new Color(127, 127, 127);
                            break;
                    }

                    bool levelUnlocked = true;

                    // Only the level named "B" is a boss and is locked until its world has 10
                    // completions; all other levels, and any level in world "0", stay unlocked.
                    if (level.Name == "B")
                    {
                        // Boss levels.
                        switch (_worldName)
                        {
                            case "R":
                                levelUnlocked = Settings.WorldRCompletedLevels >= 10 ? true : false;
                                break;
                            case "G":
                                levelUnlocked = Settings.WorldGCompletedLevels >= 10 ? true : false;
                                break;
                            case "B":
                                levelUnlocked = Settings.WorldBCompletedLevels >= 10 ? true : false;
                                break;
                        }
                    }

                    // A locked tile gets a grey fill and can still be chosen, but its action then
                    // does nothing.
                    if (!levelUnlocked)
                    {
                        colorState = new Color(55, 55, 55);
                    }

                    // After five tiles the row restarts at the left edge 70 pixels lower; the tile
                    // constructor has already advanced the X within the row.
                    if (levels >= 5)
                    {
                        levels = 0;
                        selectPos = new Vector2(Engine.ScreenWidth / 2 - x, selectPos.Y + 70);
                    }

                    // The completed flag is read with a "world:level" key such as "R:3".
                    _entries.Add(new LevelSelectMenuEntry(stageName, 
                        _font,
                        colour, 
                        70, 
                        70,
                        colorState,
                        delegate
                            {
                                // level and levelUnlocked are declared inside the loop body, so
                                // each delegate keeps its own tile's values.
                                if (levelUnlocked)
                                {
                                    ((SimpleMusic)Engine.Sounds.Get("TitleMusic")).Pause();
                                    Engine.StoryEvents.StartStage(level, PlayerIndex.One);
                                }
                            }, Engine.Sounds.Get("Select"), 
                        Settings.GetCompleted(String.Format("{0}:{1}", _worldName, level.Name)),
                        ref selectPos));

                    levels++;
                }
            }

            Vector2 backSize = _font.MeasureString (Engine.ResourcesManager.GetString ("Menu_Back"));
            // The back entry is right aligned with a 5 pixel margin near the bottom edge.
            Vector2 pos = new Vector2 (Engine.ScreenWidth - (backSize.X + 5), Engine.ScreenHeight - (_font.LineSpacing - 10));
            _entries.Add(new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Back"), _font,
                delegate { Engine.Screens.RemoveScreen(this); },
                            Engine.Sounds.Get("Select"), ref pos));
        }
    }
}
