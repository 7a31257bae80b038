/*
 * Shows the trial levels of the "TRIALS" act as a grid of square tiles. LoadContent hands
 * Settings.LoadChallenges a callback, and only that callback loads the font and fills the entry
 * list. Each gameplay event becomes a TrialSelectMenuEntry that pauses the title music and starts
 * its stage, and a back entry closes the screen. Update shows the intro dialog once, while Draw
 * and HandleInput pass every call on to each entry. A tile shows a bordered square, a timer frame
 * from Settings.TrialsTimers, and the level name coloured by its challenge or completion state.
 */
using Android.Gms.Games;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Screens;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace SuperPixelQuest
{
    class TrialsSelectScreen : GameScreen
    {
        /// <summary>
        /// Selects the act and forms keys like "TRIALS:5", whose "T" prefix AddScore treats as a
        /// trial.
        /// </summary>
        private string _worldName = "TRIALS";

        private SpriteFont _font;

        /// <summary>
        /// Empty until the LoadChallenges callback runs; until then Draw and HandleInput have
        /// nothing to iterate.
        /// </summary>
        private List<MenuEntry> _entries;

        public TrialsSelectScreen()
        {
            _entries = new List<MenuEntry>();
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (var entry in _entries)
            {
                var isSelected = false;

                // Every entry is drawn unselected, with the screen's transition alpha.
                entry.Draw(gameTime, isSelected, TransitionAlpha);
            }
        }

        public override void HandleInput(InputManager input)
        {
            foreach (var entry in _entries)
            {
                entry.HandleInput();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The flag is set right after the dialog is added, so a single Update adds it only
            // once.
            if (!Settings.TrialsIntroPrompt)
            {
                Engine.Screens.AddScreen(new TrialsIntroDialog());
                Settings.TrialsIntroPrompt = true;
            }
        }
        private const string ContentPath = "Fonts/LevelSelect";

        public override void LoadContent()
        {
            base.LoadContent();

            // Everything that builds the entries lives in this callback.
            Settings.LoadChallenges(() =>
            {
                _font = FontTransporter.Load(Engine.Content, ContentPath);

                Engine.Sounds.Add(new Flat.Sound.SimpleSoundEffect("select"), "Select");

                // 350 px is five 70 px tiles; on a 569 px wide screen the integer division (569 −
                // 350) / 2 starts the grid at x = 109, y = 15.
                var currentPositionStart = new Vector2((Engine.ScreenWidth - 350) / 2, 15);

                Color initialColor = Color.Black;
                Color textColor = Color.White;

                foreach (var storyEvent in Engine.StoryEvents.Events.GetAct(_worldName).GetEvents())
                {
                    var level = storyEvent as GameplayStoryEvent;

                    if (level != null)
                    {
                        var levelName = level.Name;

                        initialColor = Color.Black;
                        // Every tile starts with grey text; the tile's Draw turns it white or
                        // gold.
                        textColor = new Color(127, 127, 127);
                        var levelNameKey = string.Format("{0}:{1}", _worldName, level.Name);

                        // Passing the start position by ref lets each tile move it on for the next
                        // one.
                        _entries.Add(new TrialSelectMenuEntry(levelName, _font, textColor, 70, 70, initialColor, new System.Action(() =>
                        {
                            ((Flat.Sound.SimpleMusic)Engine.Sounds.Get("TitleMusic")).Pause();
                            // level is declared inside the loop body, so each tile's action starts
                            // its own stage.
                            Engine.StoryEvents.StartStage(level, PlayerIndex.One);
                        }), Engine.Sounds.Get("Select"), Settings.GetCompleted(levelNameKey), Settings.GetChallenged(levelNameKey), ref currentPositionStart));
                    }
                }


                var backMeasure = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_Back"));
                // The back entry sits 5 px from the right edge, near the bottom of the screen.
                var backPos = new Vector2(Engine.ScreenWidth - (backMeasure.X + 5), Engine.ScreenHeight - (_font.LineSpacing - 10));

                _entries.Add(new MainMenuEntry(Engine.ResourcesManager.GetString("Menu_Back"), _font, new System.Action(() => { Engine.Screens.RemoveScreen(this); }), Engine.Sounds.Get("Select"), ref backPos));
            });
        }
    }

    class TrialSelectMenuEntry : MenuEntry
    {
        Flat.Interfaces.ISound _effect;
        SpriteFont _font = null;
        Color _color = Color.White;
        Color _textColor = Color.White;
        string _text = "Played";
        Vector2 _textSize;
        Texture2D _blank;
        /// <summary>
        /// Holds timer frames Timer0 to Timer10, indexed by twice the minutes left.
        /// </summary>
        Texture2D[] _timer;

        private bool _completed;
        private bool _challenge;

        /// <summary>
        /// A width by height tile at position; position moves right by the width, and after five
        /// tiles of the centred grid the screen starts at, down to the next row.
        /// </summary>
        public TrialSelectMenuEntry(string text, SpriteFont font, Color textColor, int width, int height, Color color,
            System.Action selectAction, Flat.Interfaces.ISound effect, bool completed, bool challenge, ref Vector2 position)
            : base(selectAction)
        {
            _text = text;
            _font = font;
            _textColor = textColor;
            _color = color;
            _effect = effect;
            _completed = completed;
            _challenge = challenge;
            _textSize = font.MeasureString(text);
            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");
            _timer = new Texture2D[11];
            for (int i = 0; i < _timer.Length; i++)
                _timer[i] = Engine.Content.Load<Texture2D>("Graphics/Timer" + i);
            Bounds = new Rectangle((int)position.X, (int)position.Y, width, height);
            // With a 569 px screen and 70 px tiles, the wrap limit is (569 + 350) / 2 = 459.5.
            // Tiles are placed at 109, 179, 249, 319 and 389; the sixth position, 459, plus 70
            // exceeds the limit, so position returns to x = 109.5 on the next row, 70 px down.
            position.X += width;
            if (position.X + width > (Engine.ScreenWidth + width * 5) / 2f)
                position = new Vector2((Engine.ScreenWidth - width * 5) / 2f, position.Y + height);
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime, bool isSelected, byte alpha)
        {
            var color = _color;

            if (Settings.KeyboardActivated)
            {
                // A grey highlight applies only when keyboard input is active.
                color = isSelected ? new Color(Color.Gray, 155) : color;
            }

            // The full tile is filled with the text colour, and the inner square inset by 2 px
            // with the fill colour, which leaves a 2 px border.
            Engine.SpriteBatch.Draw(_blank, Bounds, _textColor);

            Engine.SpriteBatch.Draw(_blank, new Rectangle(Bounds.X + 2, Bounds.Y + 2, Bounds.Width - 4, Bounds.Width - 4), color);

            // Built the same way as the list's keys, so TrialsTimers can be looked up by it.
            var levelName = "TRIALS:" + _text;


            float minutesLeft, spriteIndex;
            int sprite;
            if (Settings.TrialsTimers.ContainsKey(levelName))
            {
                int timer = 5;
                var elapsed = System.DateTime.UtcNow - Settings.TrialsTimers[levelName];

                // Whole minutes elapsed are truncated, so 4 min 59 s counts as 4, which leaves 1
                // of 5 minutes.
                minutesLeft = (timer - (int)elapsed.TotalMinutes);

                // The frame is minutes left × 2: 5 left gives Timer10 and 3 left gives 6; once 5
                // or more minutes have passed the value is 0 or below and is clamped to Timer0.
                spriteIndex = (minutesLeft / 5f) * 10;
                sprite = (int)spriteIndex;

                sprite = sprite >= 0 ? sprite : 0;

                Engine.SpriteBatch.Draw(_timer[sprite], new Rectangle(Bounds.X + 2, Bounds.Y + 2, Bounds.Width - 4, Bounds.Width - 4), Color.White);
            }
            else
            {
                // No timer entry draws frame 0, the same frame as an expired timer.
                Engine.SpriteBatch.Draw(_timer[0], new Rectangle(Bounds.X + 2, Bounds.Y + 2, Bounds.Width - 4, Bounds.Width - 4), Color.White);
            }

            var color2 = _textColor;

            // The challenge colour (gold) takes priority over completed (white); other tiles keep
            // the grey text colour.
            if (_challenge)
            {
                color2 = new Color(254, 191, 16);
            }
            else if (_completed)
            {
                color2 = Color.White;
            }

            // The name is centred horizontally and placed 5 px below vertical centre.
            Engine.SpriteBatch.DrawString(_font, _text, new Microsoft.Xna.Framework.Vector2(Bounds.Location.X + ((Bounds.Width / 2) - _textSize.X / 2), Bounds.Location.Y + ((Bounds.Height / 2) - (_font.LineSpacing / 2f)) + 5), color2);
        }

        /// <summary>
        /// Pauses the title music and plays the select sound unless effects are muted.
        /// </summary>
        public override void Select()
        {
            base.Select();
            ((Flat.Sound.SimpleMusic)Engine.Sounds.Get("TitleMusic")).Pause();
            if (!Settings.AreEffectsMuted)
            {
                _effect.Play();
            }
        }
    }
}
