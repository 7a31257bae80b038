/*
 * Overlays a paused level as a popup with Resume, Options, World and Exit entries built in
 * LoadContent. Resume, Escape and the gamepad Back button all remove the screen and then raise
 * Accepted so a subscriber can react to the pause ending. World and Exit remove every screen and
 * load a new stack behind a TextLoadingScreen. Exit rebuilds only the main menu, while World also
 * rebuilds selection screens for the current act. Draw paints nothing while the screen is
 * inactive.
 */
using System;
using System.Collections.Generic;
using Flat;
using Flat.Input;
using Flat.Screens;
using Flat.StoryEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPixelQuest
{
    /// <summary>
    /// Class used for handling the pause features in a level
    /// </summary>
    public class PauseScreen : GameScreen
    {
        private SpriteFont _font;
        private SpriteFont _title;
        private Texture2D _blank;
        private List<MenuEntry> _entries;
        /// <summary>
        /// Index into _entries of the entry Draw shows as selected; it must stay within the list's
        /// bounds.
        /// </summary>
        private int _selectedEntry;
        /// <summary>
        /// Raised with plain EventArgs after the screen asks to be removed through Resume or
        /// Escape/Back. It is null when nothing has subscribed, hence the null checks.
        /// </summary>
        public EventHandler Accepted;

        /// <summary>
        /// Constructor
        /// </summary>
        public PauseScreen()
            : base()
        {
            IsPopup = true;
            _entries = new List<MenuEntry>();
        }

        private Color _darkGrey = new Color( 55, 55, 55, 255 );

        /// <summary>
        /// Draws the pause screen.
        /// </summary>
        public override void Draw( GameTime gameTime )
        {
            // While inactive, none of the backdrop, title or entries is drawn.
            if ( !IsActive )
            {
                return;
            }

            string name = Engine.ResourcesManager.GetString( "Menu_Paused" );

            Vector2 size = _title.MeasureString( name );
            Vector2 titlePos = new Vector2( Engine.ScreenWidth / 2.0f - size.X / 2, 5 );

            // The box width is measured from the title plus one extra "G" character, which makes
            // the column slightly wider than the title.
            Vector2 size2 = _title.MeasureString( Engine.ResourcesManager.GetString( "Menu_Paused" ) + "G" );
            int padLeftRight = 25;
            int padTopBot = 0;
            float boxWidth = size2.X;
            float boxHeight = Engine.ScreenHeight;
            Vector2 boxPos = new Vector2( Engine.ScreenWidth / 2.0f - boxWidth / 2, Engine.ScreenHeight / 2.0f - boxHeight / 2 );
            // Full-height box: boxPos.Y is 0, and the width is the measured width plus 2 × 25 =
            // 50.
            var boxRect = new Rectangle( (int) boxPos.X - padLeftRight, (int) boxPos.Y, (int) boxWidth + ( padLeftRight * 2 ), (int) boxHeight + ( padTopBot * 2 ) );
            Engine.SpriteBatch.Draw( _blank, boxRect, _darkGrey );
            // Drawn after the box, so the title sits on top of it.
            Engine.SpriteBatch.DrawString( _title, name, new Vector2( titlePos.X, 5 ), Color.White );

            foreach ( MenuEntry entry in _entries )
            {
                // Indexing needs a non-empty list; LoadContent adds four entries.
                entry.Draw( gameTime, entry == _entries[_selectedEntry], TransitionAlpha );
            }
        }

        /// <summary>
        /// Updates the pause screen.
        /// </summary>
        public override void Update( GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen )
        {
            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );
        }

        /// <summary>
        /// Processes user input on the pause screen.
        /// </summary>
        public override void HandleInput( InputManager input )
        {
            // Base input handling runs before the close check and the entries.
            base.HandleInput( input );

            PlayerIndex playerIndex;
            // Same close path as the Resume entry, plus the select sound unless effects are muted.
            if ( input.IsNewKeyPress( Keys.Escape ) || Engine.Input.IsNewButtonPress( Buttons.Back, PlayerIndex.One, out playerIndex ) )
            {
                Engine.Screens.RemoveScreen( this );
                if ( Accepted != null )
                {
                    Accepted( this, new EventArgs() );
                }
                if ( !Settings.AreEffectsMuted )
                {
                    Engine.Sounds.Get( "Select" ).Play();
                }
            }

            foreach ( MenuEntry e in _entries )
            {
                e.HandleInput();
            }
        }

        /// <summary>
        /// Loads the contents for the overlay.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            _font = FontTransporter.Load( Engine.Content, "Fonts/Menu" );
            _title = FontTransporter.Load( Engine.Content, "Fonts/Title" );

            _blank = Engine.Content.Load<Texture2D>( "Graphics/blank" );

            // Position the menu entries relative to the screen
            // width and height set in Constants
            Vector2 screenSize = new Vector2( Engine.ScreenWidth, Engine.ScreenHeight );

            // The width of the World label centres the entry column.
            Vector2 worldSize = _font.MeasureString( Engine.ResourcesManager.GetString( "Menu_World" ) );

            // The screen height terms cancel, so the entries start 75 px from the top, centred
            // on the width of the World label.
            Vector2 posMove = new Vector2( Engine.ScreenWidth / 2.0f - worldSize.X / 2, Engine.ScreenHeight / 2.0f - screenSize.Y / 2f + 75 );

            MainMenuEntry resume = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Resume" ), _font, () =>
                {
                    // Removal is requested before Accepted fires, matching the Escape/Back path.
                    Engine.Screens.RemoveScreen( this );
                    if ( Accepted != null )
                    {
                        Accepted( this, new EventArgs() );
                    }
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( resume );

            MainMenuEntry options = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Options" ), _font, () =>
                {
                    // Opens options as a popup. Because this PauseScreen stays on the stack,
                    // OptionsScreen leaves out its Reset Game entry.
                    Engine.Screens.AddScreen( new OptionsScreen( true ) );
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( options );

            MainMenuEntry world = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_World" ), _font, () =>
                {
                    // Remove all current screens
                    foreach ( GameScreen screen in Engine.Screens.GetScreens() )
                    {
                        Engine.Screens.RemoveScreen( screen );
                    }

                    // The TRIALS act returns to trials selection. Any other act rebuilds the main
                    // menu, world selection and the level selection for that act.
                    if ( Engine.StoryEvents.CurrentAct.Name == "TRIALS" )
                    {
                        Engine.Screens.Load( null, typeof( TextLoadingScreen ),
                                             new BackgroundScreen( "MainMenu" ),
                                             new RainEffectScreen( new Color( 255, 231, 145 ) ),
                                             new MainMenuScreen(),
                                             new TrialsSelectScreen());
                    }
                    else
                    {
                        // The current act's name chooses which levels LevelSelectScreen lists.
                        Engine.Screens.Load( null, typeof( TextLoadingScreen ),
                                             new BackgroundScreen( "MainMenu" ),
                                             new RainEffectScreen( new Color( 255, 231, 145 ) ),
                                             new MainMenuScreen(),
                                             new WorldSelectScreen(),
                                             new LevelSelectScreen( Engine.StoryEvents.CurrentAct.Name ) );
                    }
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( world );

            MainMenuEntry exit = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Exit" ), _font, () =>
                {
                    // Exit clears the stack the same way as World, but rebuilds only the main menu
                    // over its background and rain effect.
                    foreach ( GameScreen screen in Engine.Screens.GetScreens() )
                    {
                        Engine.Screens.RemoveScreen( screen );
                    }

                    Engine.Screens.Load( null, typeof( TextLoadingScreen ),
                                             new BackgroundScreen( "MainMenu" ),
                                             new RainEffectScreen( new Color( 255, 231, 145 ) ),
                                             new MainMenuScreen() );
                }, Engine.Sounds.Get( "Select" ), ref posMove );

            _entries.Add( exit );
        }
    }
}
