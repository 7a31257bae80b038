/*
 * Tracks one player's state across stages. StartStage builds a fresh PlayerObject at the stage's
 * start point, loads per-level death counts and starts the stage stopwatch. ExitStage drops that
 * object. Each frame, HandleInput turns the chat pad Z key or a single touch into a jump, then up
 * to two long jumps while the input stays held. After exactly ten deaths on one level it can pause
 * the game once for a skip prompt.
 */
using System;
using Flat;
using Flat.Input;
using Flat.Interfaces;
using Flat.Objects;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;

namespace SuperPixelQuest
{
	public class Player : IPlayer
	{
		private PlayerObject _obj;
		private string _currentLevelName;

		private TimeSpan _keyHeldStart;
		/// <summary>
		/// Hold interval between long jumps: each full 125 ms the jump input stays held triggers at
		/// most one further long jump.
		/// </summary>
		private readonly TimeSpan _keyHeldLimit = TimeSpan.FromMilliseconds(125.0);
		private int _longJumpCount;
		private const int MaxLongJumpCount = 2;
		internal Stopwatch StageTimer = new Stopwatch();

		public Player(PlayerIndex index)
		{
			Index = index;
			IsActive = false;
		}

		Vector2 IPlayer.Position
		{
			get
			{
				// With no player object, such as between ExitStage and the next StartStage, the
				// position reads as zero.
				return _obj == null ? Vector2.Zero : _obj.Position;
			}
		}

		Vector2 IPlayer.Velocity
		{
			get { return _obj.Velocity; }
		}

		/// <summary>
		/// The player added to the engine at that index.
		/// </summary>
		public static Player Get(int index)
		{
			return (Player)Engine.Players[index];
		}

		public bool Dead { get; set; }

		public int Deaths
		{
			get { return Settings.TotalDeaths; }
			set { Settings.TotalDeaths = value; }
		}

		public int Health
		{
			get
			{
				// Health is 1 while a player object exists and 0 otherwise.
				return _obj == null ? 0 : 1;
			}
		}

		public int DeathsThisStage { get; set; }
		public int ExistingDeathsThisStage { get; set; }

		public long TimeThisStage { get; set; }

		public bool IsActive { get; set; }

		public PlayerIndex Index { get; set; }

		public void HandleInput(GameTime gameTime)
		{
			if (Engine.Paused)
			{
				// While paused, the hold timing is cleared so that time spent paused never counts
				// as holding the jump.
				if (_obj != null)
				{
					_obj.WasPaused = true;
				}

				_keyHeldStart = TimeSpan.Zero;
				_longJumpCount = 0;

				return;
			}

			if (_obj == null)
			{
				return;
			}

			// A new press is Z down now but up last frame, or a touch count going from 0 to 1.
			// Touches inside the 30 px square at the top-right corner are ignored.
			if (Engine.Input.CurrentChatPadStates[PlayerIndex.One].IsKeyDown(Keys.Z) &&
			    Engine.Input.LastChatPadStates[PlayerIndex.One].IsKeyUp(Keys.Z) ||
			    (Engine.Input.CurrentMultiTouchState.IsConnected && 
			    Engine.Input.CurrentMultiTouchState.Count == 1 &&
			    Engine.Input.LastMultiTouchState.Count == 0 &&
			    !(Engine.Input.CurrentMultiTouchState[0].Position.X > Engine.ScreenWidth - 30 &&
			      Engine.Input.CurrentMultiTouchState[0].Position.Y < 30)))
			{
				_longJumpCount = 0;
				_keyHeldStart = gameTime.TotalGameTime;
				_obj.Jump(gameTime);
			}
			else if (Engine.Input.LastChatPadStates[PlayerIndex.One].IsKeyDown(Keys.Z) &&
			         Engine.Input.CurrentChatPadStates[PlayerIndex.One].IsKeyDown(Keys.Z) ||
			         (Engine.Input.CurrentMultiTouchState.IsConnected &&
			          Engine.Input.CurrentMultiTouchState.Count == 1 &&
			          Engine.Input.LastMultiTouchState.Count == 1 &&
			          !(Engine.Input.CurrentMultiTouchState[0].Position.X > Engine.ScreenWidth - 30 &&
			            Engine.Input.CurrentMultiTouchState[0].Position.Y < 30)))
			{
				// Example: press at 1.000 s, long jumps at 1.125 and 1.250. At 1.375 the count
				// becomes 3, above MaxLongJumpCount, so no more follow until the next press.
				if (_keyHeldLimit != TimeSpan.Zero &&
				    gameTime.TotalGameTime - _keyHeldStart >= _keyHeldLimit)
				{
					_keyHeldStart = gameTime.TotalGameTime;

					if (++_longJumpCount <= MaxLongJumpCount)
					{
						_obj.LongJump();
					}
				}
			}
			else
			{
				// Input released or not matching: the next hold must start from a fresh press.
				_keyHeldStart = TimeSpan.Zero;
				_longJumpCount = 0;
			}
		}

		public void StartStage(Stage stage)
		{
			IsActive = false;

			// Levels are keyed as "act:event"; this key indexes the stored death counts and trial
			// timers.
			var currLevel = string.Format("{0}:{1}", Engine.StoryEvents.CurrentAct.Name, Engine.StoryEvents.CurrentEvent.Name);

			if (_currentLevelName == null)
			{
				DeathsThisStage = 0;
				_currentLevelName = currLevel;
				
				// In TRIALS, a stored stamp older than five minutes resets that level's saved
				// death count to 0.
				if (Engine.StoryEvents.CurrentAct.Name == "TRIALS" && Settings.TrialsTimers.ContainsKey(currLevel))
				{
					if (Settings.TrialsTimers[currLevel] < DateTime.UtcNow - TimeSpan.FromMinutes(5))
					{
						ExistingDeathsThisStage = 0;
						Settings.SetLevelDeathCount(currLevel, 0);
					}
				}

				// A stored count of -1 means nothing is saved for this level, so it is treated as
				// 0.
				if (Settings.GetLevelDeathCount(currLevel) != -1)
				{
					ExistingDeathsThisStage = Settings.GetLevelDeathCount(currLevel);
				}
				else
				{
					ExistingDeathsThisStage = 0;
				}
			}

			// Restarting the same level keeps DeathsThisStage; only a change of level key zeroes
			// it.
			if (currLevel != _currentLevelName)
			{
				DeathsThisStage = 0;
				_currentLevelName = currLevel;
				if (Settings.GetLevelDeathCount(currLevel) != -1)
				{
					ExistingDeathsThisStage = Settings.GetLevelDeathCount(currLevel);
				} else {
					ExistingDeathsThisStage = 0;
				}
			}

			Dead = false;

			var startPosition = stage.FindStartPlayerStartPosition();

			_obj = new PlayerObject(startPosition);

			
			stage.AddPlayerObjectToStage(_obj);

			IsActive = true;

			StageTimer.Reset();

			// On exactly ten deaths, the first time only, the game pauses and shows the skip
			// screen. The timer then starts only when the prompt is accepted.
			if (DeathsThisStage == 10 && !Settings.SkippedLevelPrompt)
			{
				var skipScreen = new SkipScreen();
				Settings.SkippedLevelPrompt = true;
				skipScreen.Accepted += (x, y) =>
					{
						Engine.Paused = false;
						StageTimer.Start();
					};

				Engine.Paused = true;
				Engine.Screens.AddScreen(
					skipScreen
				);
				return;
			}

			StageTimer.Start();
		}

		public void ExitStage()
		{
			// With the object cleared, HandleInput returns early until the next StartStage.
			_obj = null;
			IsActive = false;
		}
	}
}
