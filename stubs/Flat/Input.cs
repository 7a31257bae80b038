// Stand-in for Flat's input: keyboard, gamepad buttons, and touch with the mouse as the finger, in
// logical screen coordinates. The device reads (keyboard, mouse) can be swapped, as a test's fingers.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Flat.Input
{
	public class InputManager
	{
		public static Func<KeyboardState> ReadKeyboard = Keyboard.GetState;
		public static Func<MouseState> ReadMouse = Mouse.GetState;

		public KeyboardState CurrentKeyboardState { get; private set; }
		public KeyboardState LastKeyboardState { get; private set; }
		public Dictionary<PlayerIndex, KeyboardState> CurrentChatPadStates { get; } = new Dictionary<PlayerIndex, KeyboardState> ();
		public Dictionary<PlayerIndex, KeyboardState> LastChatPadStates { get; } = new Dictionary<PlayerIndex, KeyboardState> ();
		public TouchCollection CurrentMultiTouchState { get; private set; } = new TouchCollection (new TouchLocation [0]);
		public TouchCollection LastMultiTouchState { get; private set; } = new TouchCollection (new TouchLocation [0]);

		public InputManager ()
		{
			foreach (PlayerIndex index in Enum.GetValues (typeof (PlayerIndex)))
				CurrentChatPadStates [index] = LastChatPadStates [index] = new KeyboardState ();
		}

		internal void Update (bool windowActive)
		{
			LastKeyboardState = CurrentKeyboardState;
			LastMultiTouchState = CurrentMultiTouchState;
			CurrentKeyboardState = windowActive ? ReadKeyboard () : new KeyboardState ();
			foreach (PlayerIndex index in Enum.GetValues (typeof (PlayerIndex))) {
				LastChatPadStates [index] = CurrentChatPadStates [index];
				CurrentChatPadStates [index] = CurrentKeyboardState;
			}
			var mouse = windowActive ? ReadMouse () : new MouseState ();
			if (mouse.LeftButton == ButtonState.Pressed) {
				var position = new Vector2 (mouse.X / Engine.Scale.X, mouse.Y / Engine.Scale.Y);
				var state = LastMultiTouchState.Count == 0 ? TouchLocationState.Pressed : TouchLocationState.Moved;
				CurrentMultiTouchState = new TouchCollection (new [] { new TouchLocation (1, state, position) });
			} else {
				CurrentMultiTouchState = new TouchCollection (new TouchLocation [0]);
			}
		}

		public bool IsNewKeyPress (Keys key) => CurrentKeyboardState.IsKeyDown (key) && LastKeyboardState.IsKeyUp (key);

		/// <summary>A letter, digit or space key newly pressed, and which.</summary>
		public bool IsNewAlphaNumericKeyPress (out Keys key)
		{
			foreach (var pressed in CurrentKeyboardState.GetPressedKeys ())
				if ((pressed >= Keys.A && pressed <= Keys.Z || pressed >= Keys.D0 && pressed <= Keys.D9 || pressed == Keys.Space) && IsNewKeyPress (pressed)) {
					key = pressed;
					return true;
				}
			key = Keys.None;
			return false;
		}

		/// <summary>
		/// This stub reads no gamepad: it always answers false and gives controllingPlayer, or
		/// PlayerIndex.One when that is null, so no button press is ever reported.
		/// </summary>
		public bool IsNewButtonPress (Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			playerIndex = controllingPlayer ?? PlayerIndex.One;
			return false;
		}

		/// <summary>A finger that touched down this frame.</summary>
		public bool IsTouchTap () => CurrentMultiTouchState.Count == 1 && LastMultiTouchState.Count == 0;
	}
}
