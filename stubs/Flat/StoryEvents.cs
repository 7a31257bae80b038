// Stand-in for Flat's story events and players: the story XML (acts of events: stages played on a
// map, or screens such as story text), the current act and event, and starting, restarting and
// advancing through them; the players of a stage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Flat.Interfaces;
using Flat.Screens;
using Microsoft.Xna.Framework;

namespace Flat.StoryEvents
{
	public class StoryEvent
	{
		public string Name { get; internal set; }
		internal StoryAct Act;
		internal XElement Element;

		/// <summary>The screens the event shows, built anew each time from the story XML.</summary>
		internal IEnumerable<GameScreen> CreateScreens ()
		{
			foreach (var screen in Element.Elements ("Screen")) {
				var args = screen.Elements ("Arg").Select (a => (object) ((string) a.Attribute ("Type") == "int" ? (object) int.Parse (a.Value) : a.Value)).ToArray ();
				yield return (GameScreen) Activator.CreateInstance (Engine.FindType ((string) screen.Attribute ("Type")), args);
			}
		}
	}

	/// <summary>A stage: its map, played on a stage screen of the story's stage type.</summary>
	public class GameplayStoryEvent : StoryEvent
	{
		public string Map => (string) Element.Attribute ("Map");
	}

	public class StoryAct : StoryEvent
	{
		internal readonly List<StoryEvent> Events = new List<StoryEvent> ();

		public IEnumerable<StoryEvent> GetEvents () => Events;
	}

	public class StoryEventCollection
	{
		internal readonly List<StoryAct> Acts = new List<StoryAct> ();
		internal string StageType, LoadingScreenType;

		public StoryAct GetAct (string name) => Acts.First (a => a.Name == name);

		/// <summary>
		/// &lt;StoryEvents Stage="type" LoadingScreen="type"&gt;&lt;Act Name&gt; of &lt;Stage Name Map&gt; and
		/// &lt;Screens Name&gt;, each holding &lt;Screen Type&gt;&lt;Arg Type="int"?&gt; elements.
		/// </summary>
		public static StoryEventCollection Read (System.IO.Stream stream)
		{
			var root = XDocument.Load (stream).Root;
			var story = new StoryEventCollection { StageType = (string) root.Attribute ("Stage"), LoadingScreenType = (string) root.Attribute ("LoadingScreen") };
			foreach (var actElement in root.Elements ("Act")) {
				var act = new StoryAct { Name = (string) actElement.Attribute ("Name"), Element = actElement };
				foreach (var e in actElement.Elements ()) {
					StoryEvent evt = e.Name == "Stage" ? new GameplayStoryEvent () : new StoryEvent ();
					evt.Name = (string) e.Attribute ("Name");
					evt.Element = e;
					evt.Act = act;
					act.Events.Add (evt);
				}
				story.Acts.Add (act);
			}
			return story;
		}
	}

	public class StoryEventManager
	{
		public StoryEventCollection Events { get; private set; }
		public StoryAct CurrentAct { get; private set; }
		public StoryEvent CurrentEvent { get; private set; }

		public void Initialize (StoryEventCollection events)
		{
			Events = events;
			ResetAll ();
		}

		/// <summary>Back to before the first event of the first act.</summary>
		public void ResetAll ()
		{
			CurrentAct = Events.Acts [0];
			CurrentEvent = null;
		}

		public void StartStage (GameplayStoryEvent stage, PlayerIndex player) => Start (stage, Engine.FindType (Events.LoadingScreenType));

		public void StartNextStage () => StartNextStage (PlayerIndex.One);

		/// <summary>The event after the current one, through the acts in story order.</summary>
		public void StartNextStage (PlayerIndex player)
		{
			var all = Events.Acts.SelectMany (a => a.Events).ToList ();
			int next = CurrentEvent == null ? all.IndexOf (CurrentAct.Events [0]) : all.IndexOf (CurrentEvent) + 1;
			if (next < all.Count)
				Start (all [next], Engine.FindType (Events.LoadingScreenType));
		}

		public void RestartEvent (PlayerIndex player) => RestartEvent (Engine.FindType (Events.LoadingScreenType), player);

		public void RestartEvent (Type loadingScreenType, PlayerIndex player) => Start (CurrentEvent, loadingScreenType);

		void Start (StoryEvent evt, Type loadingScreenType)
		{
			CurrentAct = evt.Act;
			CurrentEvent = evt;
			Engine.Paused = false;
			var screens = evt.CreateScreens ().ToList ();
			if (evt is GameplayStoryEvent stage)
				screens.Add ((GameScreen) Activator.CreateInstance (Engine.FindType (Events.StageType), stage.Map));
			Engine.Screens.Load (null, loadingScreenType, screens.ToArray ());
		}
	}
}

namespace Flat.Interfaces
{
	public interface IPlayer
	{
		Vector2 Position { get; }
		Vector2 Velocity { get; }
		bool Dead { get; set; }
		int Deaths { get; set; }
		int Health { get; }
		int DeathsThisStage { get; set; }
		int ExistingDeathsThisStage { get; set; }
		long TimeThisStage { get; set; }
		bool IsActive { get; set; }
		PlayerIndex Index { get; set; }
		void HandleInput (GameTime gameTime);
		void StartStage (Stage stage);
		void ExitStage ();
	}
}

namespace Flat
{
	public class PlayerManager
	{
		readonly List<IPlayer> players = new List<IPlayer> ();

		public IPlayer CurrentPlayer => players.FirstOrDefault ();

		internal IEnumerable<IPlayer> All => players;

		public IPlayer this [int index] => players [index];

		public void Add (IPlayer player) => players.Add (player);

		public void StartStage (Stage stage)
		{
			foreach (var player in players)
				player.StartStage (stage);
		}
	}
}
