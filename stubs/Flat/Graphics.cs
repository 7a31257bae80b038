// Stand-in for Flat's graphics helpers: fonts from the content pipeline, animated textures cut
// into frames (a strip of frames, or rows of animations for MultiAnimatedTexture), and cameras.
using System;
using Flat.Objects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flat.Screens
{
	public static class FontTransporter
	{
		public static SpriteFont Load (ContentManager content, string name) => content.Load<SpriteFont> (name);
	}
}

namespace Flat.Graphics
{
	/// <summary>Frames of frameWidth by frameHeight, left to right, each shown for frameTime seconds.</summary>
	public class AnimatedTexture
	{
		readonly string name;
		protected int FrameWidth, FrameHeight, Frame, StartFrame, Row, Rows = 1;
		protected float FrameTime;
		protected bool Loop;
		TimeSpan shown;

		public AnimatedTexture (string name, int frameWidth, int frameHeight, float frameTime, bool loop)
		{
			this.name = name;
			FrameWidth = frameWidth;
			FrameHeight = frameHeight;
			FrameTime = frameTime;
			Loop = loop;
		}

		public Texture2D BaseTexture { get; private set; }

		public Rectangle Source => new Rectangle (Frame * FrameWidth, Row * FrameHeight, FrameWidth, FrameHeight);

		protected int Frames => Math.Max (1, BaseTexture.Width / FrameWidth);

		public void LoadContent (ContentManager content)
		{
			BaseTexture = content.Load<Texture2D> ("Graphics/" + name);
			if (FrameWidth == 0)
				FrameWidth = FrameHeight = BaseTexture.Height / Rows;
		}

		public void Update (GameTime gameTime)
		{
			if (FrameTime <= 0)
				return;
			shown += gameTime.ElapsedGameTime;
			while (shown.TotalSeconds >= FrameTime) {
				shown -= TimeSpan.FromSeconds (FrameTime);
				Frame = Frame + 1 < Frames ? Frame + 1 : Loop ? StartFrame : Frame;
			}
		}
	}

	/// <summary>One animation a row; Reset picks the row.</summary>
	public class MultiAnimatedTexture : AnimatedTexture
	{
		public MultiAnimatedTexture (string name, int frameWidth, int frameHeight, float frameTime, bool loop, int animations)
			: base (name, frameWidth, frameHeight, frameTime, loop)
		{
			Rows = animations;
		}

		/// <summary>Square frames as high as a row.</summary>
		public MultiAnimatedTexture (string name, float frameTime, bool loop, int animations)
			: base (name, 0, 0, frameTime, loop)
		{
			Rows = animations;
		}

		public void Reset (int animation, bool loop) => Reset (animation, FrameTime, loop);

		public void Reset (int animation, float frameTime, bool loop)
		{
			Row = Math.Min (animation, Rows - 1);
			FrameTime = frameTime;
			Loop = loop;
			Frame = StartFrame;
		}

		public void SetStartFrame (int frame)
		{
			StartFrame = Frame = frame;
		}
	}
}

namespace Flat
{
	public class Camera
	{
		public Vector2 Position { get; set; }

		Rectangle View => new Rectangle ((int) Position.X, (int) Position.Y, Engine.ScreenWidth, Engine.ScreenHeight);

		public bool IsObjectInView (DrawableStageActor actor) => View.Intersects (actor.Bounds);

		/// <summary>In the part of the view the player sees (the player view around the camera).</summary>
		public bool IsObjectInViewOfPlayer (DrawableStageActor actor)
		{
			var width = Engine.PlayerViewWidth > 0 ? Engine.PlayerViewWidth : Engine.ScreenWidth;
			var height = Engine.PlayerViewHeight > 0 ? Engine.PlayerViewHeight : Engine.ScreenHeight;
			return new Rectangle ((int) Position.X, (int) Position.Y, width, height).Intersects (actor.Bounds);
		}
	}

	public class CameraManager
	{
		public Camera ActiveCamera { get; set; } = new Camera ();
	}
}
