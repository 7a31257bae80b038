/*
 * Turns the Java ad listener callbacks into .NET events. One implementor object is created with a
 * sender and implements ITalvivikAdListener. Each callback copies its handler field and, if it is
 * set, calls it with that sender and a new event-args object carrying the arguments Java passed.
 * ShouldDisplayAd is the one callback that returns a value, taken from the args after the handlers
 * have run. __IsEmpty tells whether no handler is set on any of the ten callbacks.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Android {

	// Event arguments of the TalvivikAds events; each carries the ad space name the SDK passed.
	public partial class AdClickedEventArgs : global::System.EventArgs {
		public AdClickedEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class AdClosedEventArgs : global::System.EventArgs {
		public AdClosedEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class AdOpenedEventArgs : global::System.EventArgs {
		public AdOpenedEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class ApplicationExitEventArgs : global::System.EventArgs {
		public ApplicationExitEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class RenderFailedEventArgs : global::System.EventArgs {
		public RenderFailedEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class RenderedEventArgs : global::System.EventArgs {
		public RenderedEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class VideoCompletedEventArgs : global::System.EventArgs {
		public VideoCompletedEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	/// <summary>
	/// The handler sets Handled to the answer given back to Java.
	/// </summary>
	public partial class ShouldDisplayAdEventArgs : global::System.EventArgs {
		/// <summary>
		/// handled starts as the value the caller passes. The implementor passes true, so a handler
		/// that never touches Handled answers true.
		/// </summary>
		public ShouldDisplayAdEventArgs (bool handled, string p0, TalvivikAdType p1) { this.handled = handled; this.p0 = p0; this.p1 = p1; }
		bool handled;
		public bool Handled { get { return handled; } set { handled = value; } }
		string p0;
		public string P0 { get { return p0; } }
		TalvivikAdType p1;
		public TalvivikAdType P1 { get { return p1; } }
	}

	public partial class SpaceDidFailToReceiveAdEventArgs : global::System.EventArgs {
		public SpaceDidFailToReceiveAdEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	public partial class SpaceDidReceiveAdEventArgs : global::System.EventArgs {
		public SpaceDidReceiveAdEventArgs (string p0) { this.p0 = p0; }
		string p0;
		public string P0 { get { return p0; } }
	}

	/// <summary>
	/// The one listener object behind the TalvivikAds events: each Java callback raises the
	/// handlers added to its list, with the sender given at creation.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/talvivik/android/TalvivikAdListenerImplementor")]
	internal sealed partial class ITalvivikAdListenerImplementor : global::Java.Lang.Object, ITalvivikAdListener {

		/// <summary>
		/// Handed to every handler as its sender argument; it is set once, in the constructor, and
		/// never changed.
		/// </summary>
		object sender;

		public ITalvivikAdListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		/// <summary>
		/// These are public delegate fields, not events, so any code that can reach them may
		/// combine or remove handlers directly. A null field means nothing listens for that
		/// callback.
		/// </summary>
		public EventHandler<AdClickedEventArgs> OnAdClickedHandler;

		public void OnAdClicked (string p0)
		{
			// The field is copied to a local before the null check. Then a handler removed on
			// another thread between the check and the call cannot turn the call into a call on
			// null.
			var __h = OnAdClickedHandler;
			if (__h != null)
				__h (sender, new AdClickedEventArgs (p0));
		}

		public EventHandler<AdClosedEventArgs> OnAdClosedHandler;

		public void OnAdClosed (string p0)
		{
			var __h = OnAdClosedHandler;
			if (__h != null)
				__h (sender, new AdClosedEventArgs (p0));
		}

		public EventHandler<AdOpenedEventArgs> OnAdOpenedHandler;

		public void OnAdOpened (string p0)
		{
			var __h = OnAdOpenedHandler;
			if (__h != null)
				__h (sender, new AdOpenedEventArgs (p0));
		}

		public EventHandler<ApplicationExitEventArgs> OnApplicationExitHandler;

		public void OnApplicationExit (string p0)
		{
			var __h = OnApplicationExitHandler;
			if (__h != null)
				__h (sender, new ApplicationExitEventArgs (p0));
		}

		public EventHandler<RenderFailedEventArgs> OnRenderFailedHandler;

		public void OnRenderFailed (string p0)
		{
			var __h = OnRenderFailedHandler;
			if (__h != null)
				__h (sender, new RenderFailedEventArgs (p0));
		}

		public EventHandler<RenderedEventArgs> OnRenderedHandler;

		public void OnRendered (string p0)
		{
			var __h = OnRenderedHandler;
			if (__h != null)
				__h (sender, new RenderedEventArgs (p0));
		}

		public EventHandler<VideoCompletedEventArgs> OnVideoCompletedHandler;

		public void OnVideoCompleted (string p0)
		{
			var __h = OnVideoCompletedHandler;
			if (__h != null)
				__h (sender, new VideoCompletedEventArgs (p0));
		}

		public EventHandler<ShouldDisplayAdEventArgs> ShouldDisplayAdHandler;

		/// <summary>
		/// With no handler the answer is false, as for every generated bool callback.
		/// </summary>
		public bool ShouldDisplayAd (string p0, TalvivikAdType p1)
		{
			// With no handler at all, Java gets false, so no handler means the answer is no.
			var __h = ShouldDisplayAdHandler;
			if (__h == null)
				return false;
			// Every combined handler sees this same args object, so the last one to set Handled
			// decides. For example, if one handler sets false and a later one sets true, Java gets
			// true.
			var __e = new ShouldDisplayAdEventArgs (true, p0, p1);
			__h (sender, __e);
			return __e.Handled;
		}

		public EventHandler<SpaceDidFailToReceiveAdEventArgs> SpaceDidFailToReceiveAdHandler;

		public void SpaceDidFailToReceiveAd (string p0)
		{
			var __h = SpaceDidFailToReceiveAdHandler;
			if (__h != null)
				__h (sender, new SpaceDidFailToReceiveAdEventArgs (p0));
		}

		public EventHandler<SpaceDidReceiveAdEventArgs> SpaceDidReceiveAdHandler;

		public void SpaceDidReceiveAd (string p0)
		{
			var __h = SpaceDidReceiveAdHandler;
			if (__h != null)
				__h (sender, new SpaceDidReceiveAdEventArgs (p0));
		}

		/// <summary>
		/// True only when all ten handler fields are null; one handler on any single callback makes
		/// it false.
		/// </summary>
		internal static bool __IsEmpty (ITalvivikAdListenerImplementor value)
		{
			return value.OnAdClickedHandler == null && value.OnAdClosedHandler == null && value.OnAdOpenedHandler == null
				&& value.OnApplicationExitHandler == null && value.OnRenderFailedHandler == null && value.OnRenderedHandler == null
				&& value.OnVideoCompletedHandler == null && value.ShouldDisplayAdHandler == null
				&& value.SpaceDidFailToReceiveAdHandler == null && value.SpaceDidReceiveAdHandler == null;
		}
	}
}
