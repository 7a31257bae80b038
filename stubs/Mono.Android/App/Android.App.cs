// Stand-in for the Android app framework the game calls: the activity lifecycle (driven by the
// desktop launcher, ActivityLauncher), intents written to standard output instead of started, and
// the few widget, OS and net types passed around.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	/// <summary>What the manifest would hold for an activity; nothing on this host reads it.</summary>
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool AlwaysRetainTaskState { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public class Activity : Context
	{
		public View ContentView { get; private set; }

		protected internal virtual void OnCreate (Bundle savedInstanceState) { }
		protected internal virtual void OnStart () { }
		protected internal virtual void OnResume () { }
		protected internal virtual void OnPause () { }
		protected internal virtual void OnStop () { }
		protected internal virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }

		public void SetContentView (View view)
		{
			ContentView = view;
		}

		/// <summary>
		/// Nothing is opened on this host: the intent is written to standard output. Only web and
		/// store addresses have an app to take them; any other scheme has none.
		/// </summary>
		public void StartActivity (Intent intent)
		{
			var scheme = intent.Data?.ToString ().Split (':') [0];
			if (scheme != null && scheme != "http" && scheme != "https" && scheme != "market")
				throw new ActivityNotFoundException ();
			Console.WriteLine ("StartActivity: " + intent);
		}

		public void StartActivityForResult (Intent intent, int requestCode)
		{
			Console.WriteLine ("StartActivityForResult (" + requestCode + "): " + intent);
		}
	}

	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public class Dialog : Java.Lang.Object
	{
		readonly string message;

		public Dialog (string message)
		{
			this.message = message;
		}

		public void Show ()
		{
			Console.WriteLine ("Dialog: " + message);
		}
	}

	/// <summary>Android's part of the start, which the desktop Main does for the launcher activity.</summary>
	public static class ActivityLauncher
	{
		public static void Create (Activity activity) => activity.OnCreate (null);
		public static void Start (Activity activity) => activity.OnStart ();
		public static void Resume (Activity activity) => activity.OnResume ();
		public static void Pause (Activity activity) => activity.OnPause ();
		public static void Stop (Activity activity) => activity.OnStop ();

		static readonly System.Collections.Generic.Queue<Action> answers = new System.Collections.Generic.Queue<Action> ();

		/// <summary>
		/// The answer of an activity opened for a result comes back as on Android: not inside the
		/// call that opened it, but from the game's loop (Answer), which pauses this activity, gives
		/// it the result and resumes it.
		/// </summary>
		public static void Result (Activity activity, int requestCode, Result result) => answers.Enqueue (() => {
			Pause (activity);
			activity.OnActivityResult (requestCode, result, null);
			Resume (activity);
		});

		/// <summary>Called by the game's loop each frame: gives back the answers that came since the last one.</summary>
		public static void Answer ()
		{
			while (answers.Count > 0)
				answers.Dequeue () ();
		}
	}
}

namespace Android.Content
{
	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent (string action)
		{
			Action = action;
		}

		public string Action { get; }
		public Android.Net.Uri Data { get; private set; }

		public Intent SetData (Android.Net.Uri data)
		{
			Data = data;
			return this;
		}

		public override string ToString () => Action + (Data == null ? "" : " " + Data);
	}

	public class ActivityNotFoundException : Exception
	{
	}
}

namespace Android.Content.PM
{
	public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }

	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

	[Flags]
	public enum ConfigChanges { Keyboard = 16, KeyboardHidden = 32, Orientation = 128 }
}

namespace Android.OS
{
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public class Bundle : Java.Lang.Object
	{
	}
}

namespace Android.Net
{
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri (string text)
		{
			this.text = text;
		}

		public static Uri Parse (string text) => new Uri (text);

		/// <summary>Percent-escapes all but letters, digits and the unreserved _-!.~'()*.</summary>
		public static string Encode (string text) => System.Text.RegularExpressions.Regex.Replace (System.Uri.EscapeDataString (text), "%(21|27|28|29|2A)", m => System.Uri.UnescapeDataString (m.Value));

		public override string ToString () => text;
	}
}

namespace Android.Widget
{
	[Register ("android/widget/FrameLayout", DoNotGenerateAcw = true)]
	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context)
		{
		}
	}
}
