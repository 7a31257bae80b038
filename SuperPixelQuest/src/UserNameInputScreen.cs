/*
 * A popup that edits the user name, starting from Settings.UserName. Typed letters and digits are
 * appended up to 15 characters, and Backspace deletes the last one. Enter saves the text back to
 * Settings, raises Accepted, removes the popup and plays the select sound. Escape or gamepad B
 * remove it without saving. Draw sizes a dark box from the prompt text and shows the prompt above
 * a white field holding the current name in black.
 */
using System;
using System.Text;
using Flat;
using Flat.Graphics;
using Flat.Input;
using Flat.Screens;
using Flat.Sound;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SuperPixelQuest
{
    public class UserNameInputScreen : GameScreen
    {
        /// <summary>
        /// Pixels added around the prompt's box on each side; HorizontalPadding is used the same
        /// way left and right.
        /// </summary>
        private const int VerticalPadding = 15;
        private const int HorizontalPadding = 15;
        private SpriteFont _font;
        private Texture2D _blank;
        /// <summary>
        /// Raised only on Enter, after the name has been saved to Settings.
        /// </summary>
        public EventHandler Accepted;
        /// <summary>
        /// Working copy of the name; Settings is updated only when Enter is pressed.
        /// </summary>
        private StringBuilder _userName;
        
        public UserNameInputScreen()
        {
            IsPopup = true;
            _userName = new StringBuilder(Settings.UserName);
        }

        public override void Draw(GameTime gameTime)
        {
            Vector2 size = _font.MeasureString(Engine.ResourcesManager.GetString("Menu_UserNamePrompt"));
            float width = (size.X);
            // The box is one prompt wide and three prompt heights tall, centered on the screen.
            float height = size.Y * 3;

            Vector2 backgroundPosition = new Vector2((Engine.ScreenWidth / 2f) - (width / 2),
                                                     (Engine.ScreenHeight / 2f) - (height / 2));
            
            // E.g. a 300x20 prompt on an 800x480 screen puts the text at (250, 210) and the
            // background at (235, 195) sized 330x90.
            Rectangle background = new Rectangle((int)backgroundPosition.X - HorizontalPadding,
                                                 (int)backgroundPosition.Y - VerticalPadding,
                                                 (int)width + (HorizontalPadding*2),
                                                 (int)height + (VerticalPadding*2));
            Engine.SpriteBatch.Draw(_blank, background, Color.DarkGray);

            Engine.SpriteBatch.DrawString(_font, Engine.ResourcesManager.GetString("Menu_UserNamePrompt"), backgroundPosition, Color.White);

            // The input field starts one line below the prompt and is as wide as the prompt.
            backgroundPosition = new Vector2(backgroundPosition.X, backgroundPosition.Y + _font.LineSpacing);
            
            Engine.SpriteBatch.Draw(_blank, new Rectangle((int)backgroundPosition.X, (int)backgroundPosition.Y, (int)(size.X), _font.LineSpacing), Color.White);
            Engine.SpriteBatch.DrawString(_font, _userName.ToString(), new Vector2((int)backgroundPosition.X, (int)backgroundPosition.Y), Color.Black);
        }

        public override void HandleInput(InputManager input)
        {
            base.HandleInput(input);

            Keys key;
            // Only one of the typing, Backspace and Enter branches runs per frame. At 15
            // characters a letter press no longer matches here, so the Backspace and Enter checks
            // are reached instead.
            if (Engine.Input.IsNewAlphaNumericKeyPress(out key) && _userName.Length<15)
            {
                // Digit keys are mapped explicitly because their enum names are "D0" or "NumPad0";
                // other keys append their enum name, so Keys.A adds "A".
                switch (key)
                {
                    case Keys.D0:
                        _userName.Append("0");
                        break;
                    case Keys.D1:
                        _userName.Append("1");
                        break;
                    case Keys.D2:
                        _userName.Append("2");
                        break;
                    case Keys.D3:
                        _userName.Append("3");
                        break;
                    case Keys.D4:
                        _userName.Append("4");
                        break;
                    case Keys.D5:
                        _userName.Append("5");
                        break;
                    case Keys.D6:
                        _userName.Append("6");
                        break;
                    case Keys.D7:
                        _userName.Append("7");
                        break;
                    case Keys.D8:
                        _userName.Append("8");
                        break;
                    case Keys.D9:
                        _userName.Append("9");
                        break;
                    case Keys.NumPad0:
                        _userName.Append("0");
                        break;
                    case Keys.NumPad1:
                        _userName.Append("1");
                        break;
                    case Keys.NumPad2:
                        _userName.Append("2");
                        break;
                    case Keys.NumPad3:
                        _userName.Append("3");
                        break;
                    case Keys.NumPad4:
                        _userName.Append("4");
                        break;
                    case Keys.NumPad5:
                        _userName.Append("5");
                        break;
                    case Keys.NumPad6:
                        _userName.Append("6");
                        break;
                    case Keys.NumPad7:
                        _userName.Append("7");
                        break;
                    case Keys.NumPad8:
                        _userName.Append("8");
                        break;
                    case Keys.NumPad9:
                        _userName.Append("9");
                        break;
                    default:
                        _userName.Append(key.ToString());
                        break;

                }
            }
            else if(Engine.Input.IsNewKeyPress(Keys.Back))
            {
                // Backspace on an empty name does nothing.
                if (_userName.Length > 0)
                    _userName.Remove(_userName.Length - 1, 1);
            }
            else if (Engine.Input.IsNewKeyPress(Keys.Enter))
            {
                // Saved before Accepted is raised, so handlers read the new name from Settings.
                Settings.UserName = _userName.ToString();
                if (Accepted != null)
                    Accepted.Invoke(this, new EventArgs());
                Engine.Screens.RemoveScreen(this);
                if (!Settings.AreEffectsMuted)
                    Engine.Sounds.Get("Select").Play();
            }

            PlayerIndex playerIndex;
            // Checked every frame, apart from the branches above; it closes the popup and leaves
            // Settings.UserName unchanged.
            if (input.IsNewKeyPress(Keys.Escape) || Engine.Input.IsNewButtonPress(Buttons.B, PlayerIndex.One, out playerIndex))
            {
                Engine.Screens.RemoveScreen(this);
                if (!Settings.AreEffectsMuted)
                    Engine.Sounds.Get("Select").Play();
            }

        }

        public override void LoadContent()
        {
            base.LoadContent();
            _font = FontTransporter.Load(Engine.Content, "Fonts/Menu");
            _blank = Engine.Content.Load<Texture2D>("Graphics/blank");
            // Registers the sound under "Select", the name both exit paths look up.
            Engine.Sounds.Add(new SimpleSoundEffect("select"), "Select");
        }
    }
}
