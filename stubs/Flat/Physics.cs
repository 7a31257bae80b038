// Stand-in for Flat's 2D physics, plain but enough to play the levels: axis-aligned rectangles,
// static, kinematic and dynamic as [PhysicsObjectType] says, gravity on dynamic bodies with mass
// (one without stands still and is solid), impulses, the hero's feet and hand sensors, sensors that
// overlap without pushing, contact begin, end, pre (false skips the contact) and post with the
// shapes and the world normal, path joints and world bounds. Velocities are in meters a second,
// 16 pixels to the meter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Flat.Objects;
using Microsoft.Xna.Framework;

namespace Flat.Physics
{
	public enum PhysicsObjectType { Static, Kinematic, Dynamic }

	public enum ContactObjectType { Solid, Object, Player, Acid }

	public enum ShapeType { Rectangle, Feet, LeftHand, RightHand }

	[AttributeUsage (AttributeTargets.Class)]
	public class PhysicsObjectTypeAttribute : Attribute
	{
		public PhysicsObjectTypeAttribute (PhysicsObjectType type) { Type = type; }
		public PhysicsObjectType Type { get; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ContactFilterAttribute : Attribute
	{
		public ContactFilterAttribute (ContactObjectType type) { Type = type; }
		public ContactObjectType Type { get; }
	}

	public class ContactPoint
	{
		/// <summary>The other object of the contact.</summary>
		public DrawableStageActor Object { get; internal set; }
		/// <summary>This object's shape in the contact.</summary>
		public ShapeType Shape { get; internal set; }
		public ShapeType OtherShape { get; internal set; }
		/// <summary>From this object towards the other.</summary>
		public Vector2 WorldNormal { get; internal set; }
	}

	public class PhysicsManager
	{
		public const float PixelsPerMeter = 16f;
		public const float Gravity = 15f;

		class Body
		{
			public DrawableStageActor Actor;
			public PhysicsObjectType Type;
			public bool Sensor, Player;
			public float Mass;
			public Vector2 Size;
			public Rectangle? Path;
		}

		readonly List<Body> bodies = new List<Body> ();
		HashSet<(Body, ShapeType, Body)> touching = new HashSet<(Body, ShapeType, Body)> ();

		public int WorldWidth { get; private set; }
		public int WorldHeight { get; private set; }

		internal void Reset (int width, int height)
		{
			bodies.Clear ();
			touching.Clear ();
			WorldWidth = width;
			WorldHeight = height;
		}

		Body Add (DrawableStageActor actor, Rectangle rectangle, float density, bool isSensor)
		{
			var type = actor.GetType ().GetCustomAttribute<PhysicsObjectTypeAttribute> ()?.Type ?? PhysicsObjectType.Static;
			var body = new Body { Actor = actor, Type = type, Sensor = isSensor, Size = new Vector2 (rectangle.Width, rectangle.Height),
				Mass = density * rectangle.Width * rectangle.Height / (PixelsPerMeter * PixelsPerMeter) };
			actor.Position = new Vector2 (rectangle.X, rectangle.Y);
			actor.TextureWidth = rectangle.Width;
			actor.TextureHeight = rectangle.Height;
			bodies.Add (body);
			return body;
		}

		/// <summary>
		/// In this stub only density and isSensor reach the body: friction, restitution, both
		/// dampings, fixedRotation and isBullet are ignored, and every body stays an unrotated box.
		/// </summary>
		public void CreateRectangle (DrawableStageActor actor, Rectangle rectangle, float density, float friction, float restitution,
			float linearDamping, float angularDamping, bool fixedRotation = true, bool isSensor = false, bool isBullet = false)
		{
			Add (actor, rectangle, density, isSensor);
		}

		/// <summary>
		/// The corner radii are ignored here as well, so a rounded rectangle is the same
		/// square-cornered box as CreateRectangle.
		/// </summary>
		public void CreateRoundedRectangle (DrawableStageActor actor, Rectangle rectangle, float xRadius, float yRadius, float friction,
			float restitution, float density, float linearDamping, bool fixedRotation, bool isSensor, bool isBullet)
		{
			Add (actor, rectangle, density, isSensor);
		}

		/// <summary>The hero: a body with feet below it and a hand at each side.</summary>
		public void CreatePlayer (DrawableStageActor actor, Rectangle rectangle, float density, float friction, float restitution,
			float linearDamping, float angularDamping, bool fixedRotation, bool isSensor, bool isBullet)
		{
			Add (actor, rectangle, density, isSensor).Player = true;
		}

		/// <summary>Keeps the actor on the segment between the two points.</summary>
		public void CreatePathJoint (DrawableStageActor actor, Vector2 start, Vector2 end)
		{
			var min = Vector2.Min (start, end);
			var max = Vector2.Max (start, end);
			bodies.First (b => b.Actor == actor).Path = new Rectangle ((int) min.X, (int) min.Y, (int) (max.X - min.X), (int) (max.Y - min.Y));
		}

		public void DestroyBody (DrawableStageActor actor)
		{
			bodies.RemoveAll (b => b.Actor == actor);
			touching.RemoveWhere (t => t.Item1.Actor == actor || t.Item3.Actor == actor);
		}

		internal void ApplyImpulse (DrawableStageActor actor, Vector2 impulse)
		{
			var body = bodies.FirstOrDefault (b => b.Actor == actor);
			if (body != null && body.Mass > 0)
				actor.Velocity += impulse / body.Mass;
		}

		static RectangleF Box (Body b) => new RectangleF (b.Actor.Position.X, b.Actor.Position.Y, b.Size.X, b.Size.Y);

		static IEnumerable<(ShapeType, RectangleF)> Shapes (Body b)
		{
			var r = Box (b);
			yield return (ShapeType.Rectangle, r.Inflate (0.5f));
			if (!b.Player)
				yield break;
			yield return (ShapeType.Feet, new RectangleF (r.X + 2, r.Bottom - 1, r.Width - 4, 2.5f));
			yield return (ShapeType.LeftHand, new RectangleF (r.X - 1.5f, r.Y + 3, 2.5f, r.Height - 6));
			yield return (ShapeType.RightHand, new RectangleF (r.Right - 1, r.Y + 3, 2.5f, r.Height - 6));
		}

		internal void Step (GameTime gameTime)
		{
			float dt = (float) gameTime.ElapsedGameTime.TotalSeconds;
			foreach (var body in bodies.ToList ().Where (b => b.Type != PhysicsObjectType.Static)) {
				var actor = body.Actor;
				if (body.Type == PhysicsObjectType.Dynamic && body.Mass > 0)
					actor.Velocity += new Vector2 (0, Gravity * dt);
				Move (gameTime, body, new Vector2 (actor.Velocity.X * PixelsPerMeter * dt, 0));
				Move (gameTime, body, new Vector2 (0, actor.Velocity.Y * PixelsPerMeter * dt));
				if (body.Path is Rectangle path)
					actor.Position = Vector2.Clamp (actor.Position, new Vector2 (path.Left, path.Top), new Vector2 (path.Right, path.Bottom));
			}
			Contacts (gameTime);
		}

		/// <summary>Moves a dynamic body and pushes it back out of the solid bodies it runs into.</summary>
		void Move (GameTime gameTime, Body body, Vector2 delta)
		{
			var actor = body.Actor;
			actor.Position += delta;
			if (body.Type != PhysicsObjectType.Dynamic || body.Sensor || delta == Vector2.Zero)
				return;
			foreach (var other in bodies.ToList ()) {
				if (other == body || other.Sensor || other.Type == PhysicsObjectType.Dynamic && other.Mass > 0 || !Box (body).Intersects (Box (other)))
					continue;
				var normal = Vector2.Normalize (delta);
				var cp = new ContactPoint { Object = other.Actor, Shape = ShapeType.Rectangle, OtherShape = ShapeType.Rectangle, WorldNormal = normal };
				if (!actor.OnPreContact (gameTime, cp))
					continue;
				var b = Box (other);
				if (delta.X > 0) actor.Position = new Vector2 (b.X - body.Size.X, actor.Position.Y);
				else if (delta.X < 0) actor.Position = new Vector2 (b.Right, actor.Position.Y);
				else if (delta.Y > 0) actor.Position = new Vector2 (actor.Position.X, b.Y - body.Size.Y);
				else actor.Position = new Vector2 (actor.Position.X, b.Bottom);
				var impulse = delta.X != 0 ? new Vector2 (-actor.Velocity.X, 0) : new Vector2 (0, -actor.Velocity.Y);
				actor.Velocity += impulse;
				actor.OnPostContact (gameTime, cp, ref impulse);
			}
		}

		/// <summary>Begin and end of each touch between a shape of a moving body and another body.</summary>
		void Contacts (GameTime gameTime)
		{
			var now = new HashSet<(Body, ShapeType, Body)> ();
			foreach (var a in bodies.Where (b => b.Type != PhysicsObjectType.Static))
				foreach (var (shape, area) in Shapes (a))
					foreach (var b in bodies)
						if (b != a && area.Intersects (Box (b)) && (shape == ShapeType.Rectangle || !b.Sensor))
							now.Add ((a, shape, b));
			foreach (var t in now.Where (t => !touching.Contains (t)).ToList ())
				Report (gameTime, t, true);
			foreach (var t in touching.Where (t => !now.Contains (t)).ToList ())
				Report (gameTime, t, false);
			touching = now;
		}

		void Report (GameTime gameTime, (Body A, ShapeType Shape, Body B) t, bool begin)
		{
			var normal = Box (t.B).Center - Box (t.A).Center;
			normal = Math.Abs (normal.X) * t.A.Size.Y > Math.Abs (normal.Y) * t.A.Size.X ? new Vector2 (Math.Sign (normal.X), 0) : new Vector2 (0, Math.Sign (normal.Y));
			var forA = new ContactPoint { Object = t.B.Actor, Shape = t.Shape, OtherShape = ShapeType.Rectangle, WorldNormal = normal };
			var forB = new ContactPoint { Object = t.A.Actor, Shape = ShapeType.Rectangle, OtherShape = t.Shape, WorldNormal = -normal };
			if (begin) {
				t.A.Actor.OnBeginContact (gameTime, forA);
				t.B.Actor.OnBeginContact (gameTime, forB);
			} else {
				t.A.Actor.OnEndContact (gameTime, forA);
				t.B.Actor.OnEndContact (gameTime, forB);
			}
		}

		struct RectangleF
		{
			public float X, Y, Width, Height;
			public RectangleF (float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
			public float Right => X + Width;
			public float Bottom => Y + Height;
			public Vector2 Center => new Vector2 (X + Width / 2, Y + Height / 2);
			public RectangleF Inflate (float by) => new RectangleF (X - by, Y - by, Width + 2 * by, Height + 2 * by);
			public bool Intersects (RectangleF o) => X < o.Right && o.X < Right && Y < o.Bottom && o.Y < Bottom;
		}
	}
}
