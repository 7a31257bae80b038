/*
 * Builds and runs the title menu. LoadContent registers the title music and select sound and loads
 * textures and fonts. It then creates text entries stacked around the screen centre, plus three
 * icon entries pinned near the lower-left corner; each entry's action opens another screen or an
 * external view. HandleInput passes the frame to every entry. Draw paints a full-height grey
 * column, the title, the total-death count and then every entry. LoadContent must run before Draw,
 * because the fonts and the blank texture Draw uses are only set there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using Android.Content;
using Android.Net;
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
    /// Main menu for the game
    /// </summary>
    public class MainMenuScreen : GameScreen
    {
        /// <summary>
        /// Entries are kept in the order they were added, and HandleInput polls them and Draw
        /// paints them in that same order.
        /// </summary>
        private List<MainMenuEntry> _entries;
        private SpriteFont _font;
        private SpriteFont _titleFont;
        private SpriteFont _scoreFont;
        private Texture2D _achievementIcon;
        private Texture2D _leaderboardIcon;
        private Texture2D _facebookIcon;

        /// <summary>
        /// Font asset path used for _font. OptionsScreen and PauseScreen load the same path for
        /// their entries.
        /// </summary>
        private const string ContentPath = "Fonts/Menu";
        /// <summary>
        /// Stretched to a rectangle and tinted by Draw to form the backdrop column behind the
        /// labels.
        /// </summary>
        private Texture2D _blank;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainMenuScreen()
            : base()
        {
            _entries = new List<MainMenuEntry>();
        }

        /// <summary>
        /// Loads content for the main menu screen
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Applies the saved music mute before the title music starts below. Only muting
            // happens here; when the setting is unmuted, MediaPlayer is left as it is.
            if ( Settings.IsMusicMuted )
            {
                MediaPlayer.IsMuted = true;
            }

            // Add Sounds
            Engine.Sounds.Add( new SimpleMusic( "Title", true ), "TitleMusic" );
            Engine.Sounds.Add( new SimpleSoundEffect( "select" ), "Select" );
            _blank = Engine.Content.Load<Texture2D>( "Graphics/blank" );
            _achievementIcon = Engine.Content.Load<Texture2D>( "Graphics/achievementIcon" );
            _leaderboardIcon = Engine.Content.Load<Texture2D>( "Graphics/leaderboard" );
            _facebookIcon = Engine.Content.Load<Texture2D>( "Graphics/facebook" );

            _font = FontTransporter.Load( Engine.Content, ContentPath );
            // LineSpacing is read back below to size the five-line block and to place the third
            // icon, so changing it moves those positions.
            _font.LineSpacing = ( 38 );
            _font.Spacing = 1;
            _titleFont = FontTransporter.Load( Engine.Content, "Fonts/Title" );
            _scoreFont = FontTransporter.Load( Engine.Content, "Fonts/Leaderboard" );

            // The measured width of the Achievements label is the reference width for centring the
            // text column, both here and in Draw.
            Vector2 size = _font.MeasureString( Engine.ResourcesManager.GetString( "Menu_Achievements" ) );
            float boxHeight = _font.LineSpacing * 5;

            // posMove starts at the top-left of a five-line block centred on screen and moved down
            // 16 px. With a 480 px screen and LineSpacing 38, Y = 240 - 95 + 16 = 161. It is
            // passed by ref to each entry constructor, so each one may move it along for the next
            // text entry.
            Vector2 posMove = new Vector2( Engine.ScreenWidth / 2.0f - size.X / 2, Engine.ScreenHeight / 2.0f - boxHeight / 2 + 16f );

            MainMenuEntry startEntry = null;
            // A save with no completed levels and no deaths counts as a fresh game and gets the
            // New entry; any other progress shows Continue instead.
            if ( Settings.CompletedLevels == 0 && Settings.TotalDeaths == 0 )
            {
                // Inside the action, story state is reset and GameReset cleared before the next
                // stage starts for player one. After that, all sounds are paused, including the
                // title music.
                startEntry = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_New" ), _font, () =>
                    {
                        Engine.StoryEvents.ResetAll();
                        Settings.GameReset = false;
                        Engine.StoryEvents.StartNextStage( PlayerIndex.One );
                        Engine.Sounds.Pause();
                    }, Engine.Sounds.Get( "Select" ), ref posMove );
            }
            else
            {
                startEntry = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Continue" ), _font, () =>
                    {
                        // With deaths but no completed level, Continue restarts the story the same
                        // way New does, but it mutes MediaPlayer instead of pausing sounds. With
                        // at least one completed level, it opens world selection.
                        if ( Settings.CompletedLevels == 0 )
                        {
                            Engine.StoryEvents.ResetAll();
                            Settings.GameReset = false;
                            Engine.StoryEvents.StartNextStage( PlayerIndex.One );
                            MediaPlayer.IsMuted = true;
                        }
                        else
                            Engine.Screens.AddScreen( new WorldSelectScreen() );
                    }, Engine.Sounds.Get( "Select" ), ref posMove );
            }

            _entries.Add( startEntry );

            MainMenuEntry options = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Options" ), _font, () =>
                {
                    Engine.Screens.AddScreen( new OptionsScreen() );
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( options );

            MainMenuEntry credits = new MainMenuEntry( Engine.ResourcesManager.GetString( "Menu_Credits" ), _font, () =>
                {
                    Engine.Screens.AddScreen( new CreditsScreen( true ) );
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( credits );

            // The icon entries are placed by absolute position from the bottom-left rather than
            // continuing the centred column, so posMove is reassigned before each one.
            posMove = new Vector2( 10, Engine.ScreenHeight - 60 );
            MainMenuEntry leaderBoard = new MainMenuEntry( _leaderboardIcon, () =>
                {
                    Leaderboard.ShowAllLeaderboards();
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( leaderBoard );

            posMove = new Vector2( 10, Engine.ScreenHeight - 120 );
            MainMenuEntry achievements = new MainMenuEntry( _achievementIcon, () =>
                {
                    Achievements.ShowAchievements();
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( achievements );

            // The third icon sits above the other two, and its offset depends on the font: with
            // LineSpacing 38 its top is 178 px above the bottom edge.
            posMove = new Vector2( 10, Engine.ScreenHeight - _font.LineSpacing - 140 );
            MainMenuEntry facebook = new MainMenuEntry( _facebookIcon, () =>
                {
                    // Tries the app profile URI first. If no activity can handle it, StartActivity
                    // throws ActivityNotFoundException and the web address is opened instead.
                    try
                    {
                        var facebookIntent = new Intent( Intent.ActionView );
                        facebookIntent.SetData( Android.Net.Uri.Parse( "fb://profile/000000000000000" ) );
                        Game.Activity.StartActivity( facebookIntent );
                    }
                    catch ( ActivityNotFoundException )
                    {
                        var intent = new Intent( Intent.ActionView );
                        intent.SetData( Android.Net.Uri.Parse( "http://facebook.com/examplegamepage" ) );
                        Game.Activity.StartActivity( intent );
                    }
                }, Engine.Sounds.Get( "Select" ), ref posMove );
            _entries.Add( facebook );

            // Start the music.
            if ( !( (SimpleMusic) Engine.Sounds.Get( "TitleMusic" ) ).IsPlaying )
            {
                // The track is not playing yet, so playback starts here.
                Engine.Sounds.Get( "TitleMusic" ).Play();
            }
            else
            {
                // When the track is already playing, only a paused track needs action; Resume
                // continues it without restarting it.
                if ( ( (SimpleMusic) Engine.Sounds.Get( "TitleMusic" ) ).IsPaused )
                {
                    ( (SimpleMusic) Engine.Sounds.Get( "TitleMusic" ) ).Resume();
                }
            }
        }

        /// <summary>
        /// Opaque dark grey used to tint the backdrop column.
        /// </summary>
        private Color _darkGrey = new Color( 55, 55, 55, 255 );

        /// <summary>
        /// Handles input for the main menu screen
        /// </summary>
        /// <param name="input"></param>
        public override void HandleInput( InputManager input )
        {
            // Every entry gets a HandleInput call each frame, in list order.
            foreach ( MainMenuEntry e in _entries )
            {
                e.HandleInput();
            }
        }

        /// <summary>
        /// Draws the main menu
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw( GameTime gameTime )
        {
            // The base class draws first, so anything it paints lies beneath the backdrop and
            // text.
            base.Draw( gameTime );

            Vector2 titleSize = _titleFont.MeasureString( Engine.ResourcesManager.GetString( "Menu_Title" ) );
            // The title is centred horizontally and pinned 5 px from the top.
            Vector2 titlePos = new Vector2( Engine.ScreenWidth / 2.0f - titleSize.X / 2, 5 );

            // Draw the box
            Vector2 size = _font.MeasureString( Engine.ResourcesManager.GetString( "Menu_Achievements" ) );
            int padLeftRight = 25;
            int padTopBot = 0;
            float boxWidth = size.X;
            // The box spans the full screen height, so boxPos.Y works out to 0 and padTopBot adds
            // nothing.
            float boxHeight = Engine.ScreenHeight;
            Vector2 boxPos = new Vector2( Engine.ScreenWidth / 2.0f - boxWidth / 2, Engine.ScreenHeight / 2.0f - boxHeight / 2 );
            // With padLeftRight 25 the box is the label width plus 50.
            var boxRect = new Rectangle( (int) boxPos.X - padLeftRight, (int) boxPos.Y, (int) boxWidth + ( padLeftRight * 2 ), (int) boxHeight + ( padTopBot * 2 ) );
            // The blank texture, stretched to boxRect and tinted dark grey, forms the column
            // behind the labels.
            Engine.SpriteBatch.Draw( _blank, boxRect, _darkGrey );

            Engine.SpriteBatch.DrawString( _titleFont, Engine.ResourcesManager.GetString( "Menu_Title" ), titlePos, Color.White );

            // Draw the total
            var total = string.Format( "{0}", Settings.TotalDeaths );
            var totalSize = _scoreFont.MeasureString( total );
            // The death count sits two score-font lines plus 5 px above the bottom edge, directly
            // above the caption, which is one line plus 5 px up.
            var totalPos = new Vector2( Engine.ScreenWidth / 2.0f - totalSize.X / 2, Engine.ScreenHeight - ( _scoreFont.LineSpacing * 2 + 5 ) );
            Engine.SpriteBatch.DrawString( _scoreFont, total, totalPos, Color.White );

            // The same variables are reused for the caption, centred the same way as the count.
            total = "total deaths";
            totalSize = _scoreFont.MeasureString( total );
            totalPos = new Vector2( Engine.ScreenWidth / 2.0f - totalSize.X / 2, Engine.ScreenHeight - ( _scoreFont.LineSpacing + 5 ) );
            Engine.SpriteBatch.DrawString( _scoreFont, total, totalPos, Color.White );


            foreach ( MainMenuEntry entry in _entries )
            {
                // No entry is highlighted on this screen. TransitionAlpha is passed so entries can
                // follow the screen's transition fade.
                bool isSelected = false;
                entry.Draw( gameTime, isSelected, TransitionAlpha );
            }
        }
    }
}
