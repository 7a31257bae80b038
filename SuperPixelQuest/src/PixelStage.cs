/*
 * Holds a stage's gameplay back until its level has loaded and, unless tap-to-start is turned off
 * in Settings, until the player presses Z or taps. Update waits half a second after the first
 * frame with loading done, then sets _done. After that, a Z press or tap from HandleInput, or the
 * disabled setting, turns on _start, and only then does the base stage update and take input.
 * Escape, gamepad B or the pause button set Engine.Paused and push a PauseScreen whose Accepted
 * event clears it. Update records when each pause began and pushes _stageStart later by its length
 * on resume.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Flat;
using Flat.Graphics;
using Flat.Screens;
using Flat.Input;
using Flat.Sound;
using Microsoft.Xna.Framework.Input.Touch;

namespace SuperPixelQuest
{
    public class PixelStage : Stage
    {
        private SpriteFont _font;
        /// <summary>
        /// Game time at which the stage became ready. Each pause's length is added to it on resume,
        /// so time measured from it leaves pauses out.
        /// </summary>
        private TimeSpan _stageStart;
        /// <summary>
        /// Static, so one button is shared by every PixelStage and replaced whenever one loads
        /// content.
        /// </summary>
        public static PauseButton PauseButton;
        private TimeSpan _updateTime;
        /// <summary>
        /// Delay between the first frame with loading done (_updateTime) and the stage counting as
        /// ready (_done).
        /// </summary>
        private readonly TimeSpan WaitTime = TimeSpan.FromSeconds(.5);
        private bool _start;
        private bool _done;
        private bool _readyToStart;
        /// <summary>
        /// Game time at which the current pause began, or TimeSpan.MinValue while no pause is being
        /// tracked.
        /// </summary>
        private TimeSpan _paused = TimeSpan.MinValue;
        private bool _playerAdded;

        public PixelStage(string map) : base(map)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            // A separate batch scaled by Engine.Scale with point sampling, so the overlay is
            // enlarged without smoothing pixels.
            Engine.SpriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null, null, Matrix.CreateScale(Engine.Scale.X, Engine.Scale.Y, 1));
            // The button is drawn in its paused state while a pause is being tracked.
            PauseButton.Draw(gameTime, _paused != TimeSpan.MinValue, TransitionAlpha);
            Vector2 dim = new Vector2(Engine.ScreenWidth, Engine.ScreenHeight);
            if (!_start && !Settings.DisableTapToStart)
            {
                string displayString = "TAP TO START";
                
                Vector2 firstStringDim = _font.MeasureString(displayString);
                // Centers the prompt, e.g. an 800x480 screen and 200x20 text give (300, 230).
                Vector2 firstStringPos = (dim - firstStringDim)/2;
                Engine.SpriteBatch.DrawString(_font, displayString, firstStringPos, Color.White);
            }
            Engine.SpriteBatch.End();
        }

        public override void HandleInput(InputManager input)
        {
            // Before the start the base stage gets no input. Z only arms the start; Update turns
            // it into _start once _done is set.
            if (_start)
                base.HandleInput(input);
            else if (Engine.Input.IsNewKeyPress(Keys.Z))
            {
               _readyToStart = true;
            }
            // A tap counts only after the half-second wait, unlike Z, which is accepted at any
            // time before the start.
            if (Engine.Input.IsTouchTap() && _done)
            {
                _readyToStart=true;
            }
            PlayerIndex playerIndex;
            // Pausing is checked every frame, even before the stage has started.
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, PlayerIndex.One, out playerIndex))
            {
                Engine.Paused = true;

                PauseScreen screen = new PauseScreen();

                screen.Accepted += (x, y) => { Engine.Paused = false; };
                Engine.Screens.AddScreen(screen);
                if (!Settings.AreEffectsMuted)
                    Engine.Sounds.Get("Select").Play();
            }
            PauseButton.HandleInput();
        }

        public override void LoadContent()
        {
            base.LoadContent();
            
            if (Settings.IsMusicMuted)
                MediaPlayer.IsMuted = true;
            else
                MediaPlayer.IsMuted = false;
            // Resets the pause, stage-start and update timestamps so Update captures them afresh
            // after loading.
            _paused = TimeSpan.MinValue;
            _stageStart = TimeSpan.MinValue;
            Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");
            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            // Same pause path as the Escape branch in HandleInput; the select sound is handed to
            // the button to play.
            PauseButton = new PauseButton(()=>
                                              {
                                                  Engine.Paused = true;

                                                  PauseScreen screen = new PauseScreen();

                                                  screen.Accepted += (x, y) =>
                                                                         {
                                                                            Engine.Paused = false;
                                                                         };
                                                  Engine.Screens.AddScreen(screen);
                                              }, Engine.Sounds.Get("Select"));
            _start = false;
            Engine.Paused = false;
            _updateTime = TimeSpan.MinValue;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Captured once, on the first frame after the screen manager reports loading done.
            if (Engine.Screens.DoneLoading && _updateTime == TimeSpan.MinValue)
                _updateTime = gameTime.TotalGameTime;

            // The player is added to the stage exactly once, guarded by _playerAdded.
            if (Engine.Screens.DoneLoading && !_playerAdded)
            {
                Engine.Players.StartStage(this);
                _playerAdded = true;
            }

            // E.g. loading done at 10.0 s sets _updateTime to 10.0; at 10.6 s the 0.6 s gap
            // exceeds 0.5 s, so _done is set. At exactly 0.5 s it is not, because the comparison
            // is strict.
            if (Engine.Screens.DoneLoading && gameTime.TotalGameTime - _updateTime > WaitTime && !_done)
            {
                if (_stageStart == TimeSpan.MinValue)
                    _stageStart = gameTime.TotalGameTime;
                _done = true;
            }


            if (_done)
            {
                if (Settings.DisableTapToStart || _readyToStart)
                    _start = true;
            }
            if (_start)
            {
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                // On the first running frame after a pause, the pause length is added to
                // _stageStart, e.g. paused at 30 s and resumed at 42 s moves a start of 12 s to 24
                // s.
                if (!IsExiting && !Engine.Paused && !coveredByOtherScreen)
                {
                    if (_paused != TimeSpan.MinValue)
                    {
                        _stageStart += (gameTime.TotalGameTime - _paused);
                        _paused = TimeSpan.MinValue;
                    }
                }
                else if (Engine.Paused && _paused == TimeSpan.MinValue)
                    _paused = gameTime.TotalGameTime;
            }

        }

    }
}
