// Stand-in for Flat's stage: an Ogmo map (XML) whose entities are created by type name from the
// registered assemblies, each with its IMapObject; the engine's own blocks and world bounds; the
// camera following the hero; stage actors moved by the physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Flat.Interfaces;
using Flat.Objects;
using Flat.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flat.Interfaces
{
	public interface IMapValue<T>
	{
		T Value { get; }
	}

	public interface IMapObject
	{
		Vector2 Position { get; }
		Rectangle Rectangle { get; }
		string Texture { get; }
		Rectangle? TextureOffset { get; }
		List<Vector2> Nodes { get; }
		T GetProperty<T> (string name);
	}
}

namespace Flat.Ogmo
{
	class MapValue<T> : IMapValue<T>
	{
		public T Value { get; set; }
	}

	class MapObject : IMapObject
	{
		readonly XElement element;

		public MapObject (XElement element)
		{
			this.element = element;
			Nodes = element.Elements ("node").Select (n => new Vector2 (Number (n, "x"), Number (n, "y"))).ToList ();
		}

		static float Number (XElement e, string name) => float.Parse ((string) e.Attribute (name) ?? "0", CultureInfo.InvariantCulture);

		public Vector2 Position => new Vector2 (Number (element, "x"), Number (element, "y"));
		public Rectangle Rectangle => new Rectangle ((int) Position.X, (int) Position.Y, (int) Number (element, "width"), (int) Number (element, "height"));
		public string Texture => (string) element.Attribute ("Texture");
		/// <summary>
		/// In this stub the texture offset is always the whole entity rectangle placed at the
		/// origin, whatever the map entity holds.
		/// </summary>
		public Rectangle? TextureOffset => new Rectangle (0, 0, Rectangle.Width, Rectangle.Height);
		public List<Vector2> Nodes { get; }

		/// <summary>A typed property from the entity's attribute: IMapValue of float, int, string or bool.</summary>
		public T GetProperty<T> (string name)
		{
			var text = (string) element.Attribute (name);
			var type = typeof (T).GetGenericArguments () [0];
			var value = Activator.CreateInstance (typeof (MapValue<>).MakeGenericType (type));
			value.GetType ().GetProperty ("Value").SetValue (value, Convert.ChangeType (text, type, CultureInfo.InvariantCulture));
			return (T) value;
		}
	}

	/// <summary>An Ogmo level: its size and its entities, read from Content/{map}.oel.</summary>
	public class OgmoLevel
	{
		public OgmoLevel (string map)
		{
			var root = XDocument.Load (TitleContainer.OpenStream (Path.Combine (Engine.Content.RootDirectory, map + ".oel"))).Root;
			Width = (int) root.Attribute ("width");
			Height = (int) root.Attribute ("height");
			Entities = root.Descendants ().Where (e => e.Attribute ("x") != null && e.Name != "node").ToList ();
		}

		public int Width { get; }
		public int Height { get; }
		internal List<XElement> Entities { get; }
		internal static IMapObject ObjectData (XElement element) => new MapObject (element);
	}
}

namespace Flat
{
	public class Stage : GameScreen
	{
		readonly string map;
		readonly List<object> objects = new List<object> ();
		Vector2 start;
		DrawableStageActor hero;

		public Stage (string map)
		{
			this.map = map;
		}

		public override void LoadContent ()
		{
			var level = new Ogmo.OgmoLevel (map);
			Engine.Physics.Reset (level.Width, level.Height);
			Engine.Cameras.ActiveCamera.Position = Vector2.Zero;
			foreach (var entity in level.Entities) {
				var data = Ogmo.OgmoLevel.ObjectData (entity);
				if (entity.Name == "PlayerStart")
					start = data.Position;
				else
					objects.Add (Activator.CreateInstance (Engine.FindType (entity.Name.LocalName), data, Engine.Content));
			}
		}

		public override void UnloadContent ()
		{
			Engine.Screens.Exit ();
		}

		public Vector2 FindStartPlayerStartPosition () => start;

		public void AddPlayerObjectToStage (DrawableStageActor player)
		{
			hero = player;
			objects.Add (player);
		}

		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			foreach (var player in Engine.Players.All)
				player.HandleInput (gameTime);
			if (Engine.Paused)
				return;
			Engine.Physics.Step (gameTime);
			foreach (var o in objects.ToList ().TakeWhile (o => !IsExiting))
				switch (o) {
				case DrawableStageActor actor:
					actor.Update (gameTime);
					break;
				case DrawableDynamicStageObject thing:
					thing.Update (gameTime);
					break;
				}
			if (hero != null) {
				var x = MathHelper.Clamp (hero.Position.X - Engine.ScreenWidth / 3f, 0, Math.Max (0, Engine.Physics.WorldWidth - Engine.ScreenWidth));
				var y = MathHelper.Clamp (hero.Position.Y - Engine.ScreenHeight / 2f, 0, Math.Max (0, Engine.Physics.WorldHeight - Engine.ScreenHeight));
				Engine.Cameras.ActiveCamera.Position = new Vector2 (x, y);
			}
		}

		public override void Draw (GameTime gameTime)
		{
			var camera = Engine.Cameras.ActiveCamera.Position;
			var transform = Matrix.CreateTranslation (-camera.X, -camera.Y, 0) * Matrix.CreateScale (Engine.Scale.X, Engine.Scale.Y, 1);
			Engine.SpriteBatch.Begin (SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, transform);
			foreach (var o in objects)
				switch (o) {
				case DrawableStageActor actor:
					actor.Draw (gameTime);
					break;
				case DrawableDynamicStageObject thing:
					thing.Draw (gameTime);
					break;
				}
			Engine.SpriteBatch.End ();
		}
	}
}

namespace Flat.Objects
{
	/// <summary>A map object that moves itself and takes no part in the physics.</summary>
	public abstract class DrawableDynamicStageObject
	{
		public Vector2 Position { get; set; }
		public abstract int Width { get; }
		public abstract int Height { get; }
		public abstract void Update (GameTime gameTime);
		public abstract void Draw (GameTime gameTime);
	}

	/// <summary>A map object with a body in the physics, told of its contacts.</summary>
	public abstract class DrawableStageActor
	{
		/// <summary>
		/// The active argument is ignored in this stub.
		/// </summary>
		protected DrawableStageActor (bool active)
		{
		}

		public Vector2 Position { get; set; }
		public Vector2 Velocity { get; set; }
		public int TextureWidth { get; set; }
		public int TextureHeight { get; set; }

		internal Rectangle Bounds => new Rectangle ((int) Position.X, (int) Position.Y, Math.Max (1, TextureWidth), Math.Max (1, TextureHeight));

		public void ApplyImpulse (Vector2 impulse) => Engine.Physics.ApplyImpulse (this, impulse);

		public virtual void Update (GameTime gameTime) { }
		public virtual void Draw (GameTime gameTime) { }
		protected internal virtual void OnBeginContact (GameTime gameTime, Physics.ContactPoint cp) { }
		protected internal virtual void OnEndContact (GameTime gameTime, Physics.ContactPoint cp) { }
		protected internal virtual bool OnPreContact (GameTime gameTime, Physics.ContactPoint cp) => true;
		protected internal virtual void OnPostContact (GameTime gameTime, Physics.ContactPoint cp, ref Vector2 impulse) { }
	}

	/// <summary>The engine's solid block of the map, drawn with its texture.</summary>
	public class Block : DrawableStageActor
	{
		readonly Texture2D texture;

		public Block (IMapObject data, ContentManager content) : base (true)
		{
			Position = data.Position;
			TextureWidth = data.Rectangle.Width;
			TextureHeight = data.Rectangle.Height;
			texture = content.Load<Texture2D> ("Graphics/" + (data.Texture ?? "blank"));
			Engine.Physics.CreateRectangle (this, data.Rectangle, 0f, 0f, 0f, 0f, 0f);
		}

		public override void Draw (GameTime gameTime)
		{
			Engine.SpriteBatch.Draw (texture, Bounds, Color.White);
		}
	}

	public class RoundedBlock : Block
	{
		public RoundedBlock (IMapObject data, ContentManager content) : base (data, content)
		{
		}
	}

	/// <summary>An invisible wall at the edge of the world.</summary>
	public class Boundary : DrawableStageActor
	{
		public Boundary (IMapObject data, ContentManager content) : base (true)
		{
			Position = data.Position;
			TextureWidth = data.Rectangle.Width;
			TextureHeight = data.Rectangle.Height;
			Engine.Physics.CreateRectangle (this, data.Rectangle, 0f, 0f, 0f, 0f, 0f);
		}
	}
}
