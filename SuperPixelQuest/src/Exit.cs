/*
 * Runs the end-of-stage trigger: a physics rectangle placed from map data that reacts when the
 * player touches it. On contact it pauses the engine, stops the stage timer, plays the exit sound
 * unless effects are muted, records the score and shows a level-complete screen. Accepting that
 * screen calls LevelComplete. LevelComplete either starts the next stage or, for event 13 of acts
 * R, G or B with fewer than ten completed levels, shows the boss unlock screen. Update advances
 * the animated texture, and Draw shows it only while the object is in the camera's view.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Flat;
using Flat.Objects;
using Flat.Physics;
using Flat.Graphics;
using Flat.Screens;
using Flat.Sound;
using Flat.Interfaces;
using Flat.StoryEvents;

namespace SuperPixelQuest
{
    [ContactFilter(ContactObjectType.Solid)]
    public class Exit : DrawableStageActor
    {
        /// <summary>
        /// Map data that supplies this exit's rectangle, texture name and position; Draw reuses the
        /// rectangle size every frame.
        /// </summary>
        protected IMapObject _objectData;

        /// <summary>
        /// Animated exit sprite; Update advances it and Draw takes the current frame from its
        /// Source.
        /// </summary>
        protected AnimatedTexture _texture;

        public Exit(IMapObject objectData, ContentManager loader)
            : base(true) {
            this.TextureWidth = objectData.Rectangle.Width;
            this.TextureHeight = objectData.Rectangle.Height;

            this._objectData = objectData;

            // Create the body
            Engine.Physics.CreateRectangle(
                this,
                this._objectData.Rectangle,
                0f, 0f, 0f, 0f, 0f,
                true,
                true,
                false);

            // Loads the "@4x" variant of the map object's texture as an animation with 256 by 256
            // frames.
            this._texture = new AnimatedTexture(string.Concat(objectData.Texture, "@4x"), 256, 256, 0.2f, true);
            this._texture.LoadContent(loader);

            Engine.Sounds.Add(new SimpleSoundEffect("exit"), "exit");

            // Position comes from the map object, while the physics body was built from the map
            // rectangle.
            this.Position = this._objectData.Position;
        }

        public override void Draw(GameTime gameTime) {
            if (Engine.Cameras.ActiveCamera.IsObjectInView(this)) {
                Engine.SpriteBatch.Draw(
                    this._texture.BaseTexture,
                    new Rectangle(
                        (int)this.Position.X,
                        (int)this.Position.Y,
                        this._objectData.Rectangle.Width,
                        this._objectData.Rectangle.Height),
                    this._texture.Source,
                    Color.White);
            }
        }

        /// <summary>
        /// Anything that is not a PlayerObject is ignored, so only the player finishes the stage.
        /// </summary>
        protected override void OnBeginContact(GameTime gameTime, Flat.Physics.ContactPoint cp) {
            if (cp.Object is PlayerObject) {
                // The engine is paused before anything else, and nothing in this method unpauses
                // it.
                Engine.Paused = true;

                // The cast throws InvalidCastException if the current player is not a Player.
                Player p = (Player)Engine.Players.CurrentPlayer;

                p.StageTimer.Stop();

                if (!Settings.AreEffectsMuted) {
                    Engine.Sounds.Get("exit").Play();
                }

                string act = Engine.StoryEvents.CurrentAct.Name,
                    eventName = Engine.StoryEvents.CurrentEvent.Name;

                // Deaths from this attempt are added to the stored earlier ones; for example 2 now
                // and 3 stored gives a score of 5 deaths.
                int deaths = p.DeathsThisStage + p.ExistingDeathsThisStage;
                // The timer was stopped above, so this value is final; for example a 1 minute 5
                // second run gives 65000.
                Int64 time = p.StageTimer.ElapsedMilliseconds;

                SuperPixelQuest.AddScore(act, eventName, deaths, time);

                LevelCompleteScreen screen = new LevelCompleteScreen();
                // The next stage is chosen only after the player accepts the screen, through
                // LevelComplete.
                screen.Accepted += new EventHandler(LevelComplete);

                Engine.Input.IsTouchTap();

                Flat.Engine.Screens.AddScreen(screen);
            }
        }

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);

            this._texture.Update(gameTime);
        }

        private void LevelComplete(object sender, EventArgs e) {
            bool bossLocked = false;

            // Act and event are read again here because this runs later, when the screen is
            // accepted.
            string act = Engine.StoryEvents.CurrentAct.Name,
                     eventName = Engine.StoryEvents.CurrentEvent.Name;

            // Any other act name leaves bossLocked false and goes straight to the next stage.
            if (eventName == "13" && act != null) {
                // If the next event is the boss fight, only start the boss fight if the user has
                // unlocked it (by completing 10 levels/world), otherwise go to the unlock boss screen
                switch (act) {
                    case "R":
                        if (Settings.WorldRCompletedLevels < 10) bossLocked = true;
                        break;
                    case "G":
                        if (Settings.WorldGCompletedLevels < 10) bossLocked = true;
                        break;
                    case "B":
                        if (Settings.WorldBCompletedLevels < 10) bossLocked = true;
                        break;
                }
            }

            // For example, act "G" at event "13" with 7 completed G levels locks the boss and
            // shows the unlock screen; with 10 or more it starts the next stage.
            if (!bossLocked) {
                Engine.StoryEvents.StartNextStage();
            }
            else {
                UnlockBossScreen screen = new UnlockBossScreen();

                Engine.Screens.AddScreen(screen);
            }
        }
    }
}
