/*
 * Shows a screen of game settings. LoadContent builds toggle entries for music, sound effects and
 * tap-to-start, adds a Reset Game entry only when no PauseScreen is on the screen stack, and ends
 * with Back. Each toggle flips a Settings flag at once. Settings.Save runs only when the screen is
 * closed, through Back, Escape or the gamepad Back button. Draw paints a grey column, the title
 * and the entries, then On/Off labels at the right edge lined up with the first three entry rows.
 */
using System.Collections.Generic;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Screens;
using Flat.Sound;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperPixelQuest
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    public class OptionsScreen : GameScreen
    {
        /// <summary>
        /// Draw places On/Off labels on rows 0, 1 and 2 from the same start Y, so the first three
        /// entries must stay music, effects and tap in that order.
        /// </summary>
        private List<MenuEntry> _entries;
        private SpriteFont _font;
        private const string ContentPath = "Fonts/Menu";
        private Texture2D _blank;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsScreen()
            : base()
        {
            _entries = new List<MenuEntry>();
        }

        /// <summary>
        /// Overload that sets IsPopup from its argument; PauseScreen passes true to show options
        /// over a paused level.
        /// </summary>
        public OptionsScreen( bool isPopup )
            : base()
        {
            IsPopup = isPopup;
            _entries = new List<MenuEntry>();
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            Engine.Sounds.Add( new SimpleSoundEffect( "select" ), "Select" );
            _font = FontTransporter.Load( Engine.Content, ContentPath );
            // The width of "Secret Identity" in the menu font is the reference width for the
            // column, both here and in Draw.
            Vector2 optionsSize = _font.MeasureString( "Secret Identity" );
            _blank = Engine.Content.Load<Texture2D>( "Graphics/blank" );

            float boxWidth = optionsSize.X;
            // The block is four text rows tall, centred and then raised 25 px. Draw recomputes
            // this same start Y to line up the On/Off labels.
            float boxHeight = optionsSize.Y * 4;

            Vector2 posMove = new Vector2( Engine.ScreenWidth / 2.0f - boxWidth / 2, Engine.ScreenHeight / 2.0f - boxHeight / 2 - 25.0f );

            MainMenuEntry music = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Options_Music" ), _font, () =>
                {
                    // The previous value picks the branch: unmuting unmutes MediaPlayer and
                    // resumes sounds, while muting does the reverse and pauses them.
                    bool wasMusicMuted = Settings.IsMusicMuted;
                    Settings.IsMusicMuted = !Settings.IsMusicMuted;
                    if ( wasMusicMuted )
                    {
                        MediaPlayer.IsMuted = false;
                        Engine.Sounds.Resume();
                    }
                    else
                    {
                        MediaPlayer.IsMuted = true;
                        Engine.Sounds.Pause();
                    }
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( music );

            MainMenuEntry effects = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Options_Effects" ), _font, () =>
                {
                    // Only the flag changes here. Code that plays effects checks AreEffectsMuted
                    // at play time, as PauseButton.Select does.
                    Settings.AreEffectsMuted = !Settings.AreEffectsMuted;
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( effects );

            MainMenuEntry tap = new MainMenuEntry( "Tap to Start", _font, () =>
                {
                    // Draw shows Off while DisableTapToStart is true, so the label shows the
                    // feature's state rather than the flag's value.
                    Settings.DisableTapToStart = !Settings.DisableTapToStart;

                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( tap );

            // A PauseScreen anywhere on the stack means a level is in progress. Reset Game is then
            // left out, which moves Back up one row.
            bool inGame = false;
            foreach ( GameScreen screen in Engine.Screens.GetScreens() )
            {
                if ( screen is PauseScreen )
                {
                    inGame = true;
                    break;
                }
            }

            if ( !inGame )
            {
                // A ResetGameScreen asks for confirmation. Only when its Accepted event reports
                // args.Accepted are the settings reset and GameReset set.
                MainMenuEntry resetGame = new MainMenuEntry( "Reset Game", _font, () =>
                    {
                        ResetGameScreen resetGameScreen = new ResetGameScreen();
                        resetGameScreen.Accepted += ( sender, args ) =>
                        {
                            if ( args.Accepted )
                            {
                                Settings.ResetGame();
                                // MainMenuScreen's New and Continue actions set GameReset back to
                                // false when they start a stage.
                                Settings.GameReset = true;
                            }
                        };
                        Engine.Screens.AddScreen( resetGameScreen );
                    }, Engine.Sounds.Get( "Select" ), ref posMove );
                _entries.Add( resetGame );
            }

            MainMenuEntry back = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Back" ), _font, () =>
                {
                    // Back saves settings as it closes; the toggles alone do not persist anything.
                    Engine.Screens.RemoveScreen( this );
                    Settings.Save();
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( back );
        }

        private Color _darkGrey = new Color( 55, 55, 55, 255 );

        /// <summary>
        /// Respond to user input, changing menu selection.
        /// </summary>
        public override void HandleInput( InputManager input )
        {
            PlayerIndex playerIndex;
            // Escape, or the gamepad Back button for player one, closes and saves like the Back
            // entry, and also plays the select sound unless effects are muted.
            if ( input.IsNewKeyPress( Keys.Escape ) || Engine.Input.IsNewButtonPress( Buttons.Back, PlayerIndex.One, out playerIndex ) )
            {
                Engine.Screens.RemoveScreen( this );
                Settings.Save();
                if ( !Settings.AreEffectsMuted )
                {
                    Engine.Sounds.Get( "Select" ).Play();
                }
            }

            // Entries are polled after the close check, in list order.
            foreach ( MenuEntry e in _entries )
            {
                e.HandleInput();
            }
        }

        /// <summary>
        /// Draws the options screen.
        /// </summary>
        public override void Draw( GameTime gameTime )
        {
            base.Draw( gameTime );

            int padLeftRight = 25;
            // Unlike the main menu, padTopBot of 15 extends the full-height box 15 px past the top
            // and bottom edges.
            int padTopBot = 15;
            Vector2 size = _font.MeasureString( "Secret Identity" );
            float boxWidth = size.X;
            float boxHeight = Engine.ScreenHeight;
            Vector2 boxPos = new Vector2( Engine.ScreenWidth / 2.0f - boxWidth / 2, Engine.ScreenHeight / 2.0f - boxHeight / 2 );
            // The right edge of newRec anchors the On/Off labels drawn below.
            var newRec = new Rectangle( (int) boxPos.X - padLeftRight, (int) boxPos.Y - padTopBot, (int) boxWidth + ( padLeftRight * 2 ), (int) boxHeight + ( padTopBot * 2 ) );
            Engine.SpriteBatch.Draw( _blank, newRec, _darkGrey );

            Vector2 titleSize = _font.MeasureString( Engine.ResourcesManager.GetString( "Menu_Options" ) );
            Vector2 titlePos = new Vector2( Engine.ScreenWidth / 2.0f - titleSize.X / 2, 5 );

            // Draw the title
            Engine.SpriteBatch.DrawString( _font, Engine.ResourcesManager.GetString( "Menu_Options" ), titlePos, Color.White );

            // Draw other buttons
            foreach ( MenuEntry entry in _entries )
            {
                bool isSelected = false;
                entry.Draw( gameTime, isSelected, TransitionAlpha );
            }

            // Draw the On/Off text after the buttons
            size.X = ( size.X + 10 );
            size.Y = ( size.Y * 4 );
            // Repeats the start Y from LoadContent (four rows centred, minus 25) so the labels
            // line up with the first entry. The X worked out here is not used, because the labels
            // are placed from newRec.
            boxPos = new Vector2( Engine.ScreenWidth / 2.0f - size.X / 2, Engine.ScreenHeight / 2.0f - size.Y / 2 - 25.0f );

            // Each label reads Off while its mute or disable flag is set.
            string on = Settings.IsMusicMuted ? "Off" : "On";
            var sizeO = _font.MeasureString( on );
            // Right-aligned: each label's right edge sits padLeftRight - 10 = 15 px inside the
            // box's right edge.
            Vector2 posO = new Vector2( ( newRec.X + newRec.Width ) - sizeO.X - padLeftRight + 10, boxPos.Y );
            Engine.SpriteBatch.DrawString( _font, on, posO, Color.White );

            on = Settings.AreEffectsMuted ? "Off" : "On";
            sizeO = _font.MeasureString( on );
            // Second row, one LineSpacing below the first, beside the effects entry.
            posO = new Vector2( ( newRec.X + newRec.Width ) - sizeO.X - padLeftRight + 10, boxPos.Y + _font.LineSpacing );
            Engine.SpriteBatch.DrawString( _font, on, posO, Color.White );

            on = Settings.DisableTapToStart ? "Off" : "On";
            sizeO = _font.MeasureString( on );
            // Third row, two LineSpacings down, beside the tap-to-start entry.
            posO = new Vector2( ( newRec.X + newRec.Width ) - sizeO.X - padLeftRight + 10, boxPos.Y + _font.LineSpacing * 2 );
            Engine.SpriteBatch.DrawString( _font, on, posO, Color.White );
        }
    }
}
