/*
 * These xUnit tests drive the C# wrappers for the ads and analytics SDK against a simulated VM,
 * then check what the calls leave in `TalvivikSdk.State`, which events fire and what reaches the
 * console. Tests share static state: the `State` entries, the `NoFill` flag and `Console.Out`. The
 * assembly attribute turns off parallel runs so one test's changes cannot leak into another
 * mid-run. Ad tests build a wrapper with `NewAds`, subscribe to its events and then call the
 * static API. Other tests read enum constants and annotation members through their wrappers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Runtime;
using Com.Talvivik.Android;
using Com.Talvivik.Org.Codehaus.Jackson.Annotate;
using Device;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	public class TalvivikTests
	{
		/// <summary>
		/// Builds a Java instance of the ads class found by name and takes a new local reference to
		/// it. `TransferLocalRef` makes the returned wrapper own that reference.
		/// </summary>
		static TalvivikAds NewAds () => Java.Lang.Object.GetObject<TalvivikAds> (
			JNIEnv.NewLocalRef (new JavaObject (JavaVM.FindClass ("com/talvivik/android/TalvivikAds"))), JniHandleOwnership.TransferLocalRef);

		/// <summary>
		/// Runs `action` with `Console.Out` pointed at a `StringWriter` and returns the captured
		/// text. The `finally` block restores the previous writer even when `action` throws. In
		/// that case the exception propagates and nothing is returned.
		/// </summary>
		internal static string Output (Action action)
		{
			var old = Console.Out;
			var writer = new StringWriter ();
			Console.SetOut (writer);
			try {
				action ();
			} finally {
				Console.SetOut (old);
			}
			return writer.ToString ();
		}

		[Fact]
		public void ShownVideoAdRaisesEventsThroughTheImplementorAndLastRemovalClearsTheListener ()
		{
			var ads = NewAds ();
			var seen = new List<string> ();
			EventHandler<VideoCompletedEventArgs> video = (s, e) => seen.Add ("video " + e.P0);
			EventHandler<AdClosedEventArgs> closed = (s, e) => seen.Add ("closed " + e.P0);
			// Subscribing to either event puts a listener into `State["adListener"]`, which the
			// last assertions inspect.
			ads.VideoCompleted += video;
			ads.AdClosed += closed;

			TalvivikAds.FetchAd (null, "Rewarded Ad", null, TalvivikAdSize.Fullscreen);
			Assert.True (TalvivikAds.IsAdReady ("Rewarded Ad"));
			// Displaying a fetched space raises the video event and then the closed event, each
			// with the space name as `P0`. Afterwards the space no longer counts as ready.
			TalvivikAds.DisplayAd (null, "Rewarded Ad", null);

			Assert.Equal (new [] { "video Rewarded Ad", "closed Rewarded Ad" }, seen);
			Assert.False (TalvivikAds.IsAdReady ("Rewarded Ad"));
			// The listener stays while any handler is still attached. Only removing the last one,
			// here `video`, clears it.
			ads.AdClosed -= closed;
			Assert.NotNull (TalvivikSdk.State ["adListener"]);
			ads.VideoCompleted -= video;
			Assert.Null (TalvivikSdk.State ["adListener"]);
		}

		[Fact]
		public void FetchWithNoFillLeavesTheSpaceNotReadyAndReportsTheFailure ()
		{
			var ads = NewAds ();
			string failed = null;
			EventHandler<SpaceDidFailToReceiveAdEventArgs> handler = (s, e) => failed = e.P0;
			ads.SpaceDidFailToReceiveAd += handler;
			// `NoFill` is static, so the `finally` block resets it and detaches the handler even
			// if an assertion fails. Otherwise later fetches in other tests would also fail.
			TalvivikSdk.NoFill = true;
			try {
				TalvivikAds.FetchAd (null, "Death Ad", null, TalvivikAdSize.Fullscreen);
				Assert.False (TalvivikAds.IsAdReady ("Death Ad"));
				Assert.False (TalvivikAds.IsAdAvailable (null, "Death Ad", TalvivikAdSize.Fullscreen, 0));
				Assert.False (TalvivikAds.GetAd (null, "Death Ad", null, TalvivikAdSize.Fullscreen, 1000L));
			} finally {
				TalvivikSdk.NoFill = false;
				ads.SpaceDidFailToReceiveAd -= handler;
			}
			// Checked after cleanup: the failure event carried the space name that was fetched.
			Assert.Equal ("Death Ad", failed);
		}

		[Fact]
		public void StaticCallsReachTheSdkClass ()
		{
			TalvivikAds.InitializeAds (null);
			TalvivikAds.EnableTestAds (true);
			TalvivikAds.SetAdServerUrl ("http://localhost/ads");
			TalvivikAds.SetAdLogUrl ("http://localhost/log");
			TalvivikAds.SetLocation (1.5f, -2.5f);
			TalvivikAds.SetTargetingKeywords (new Dictionary<string, string> { { "genre", "platformer" } });
			TalvivikAds.SetUserCookies (new Dictionary<string, string> { { "id", "7" } });
			// `State` is read once and checked again after the Clear calls, so those calls must
			// change this same object.
			var state = TalvivikSdk.State;
			Assert.Equal (true, state ["initialized"]);
			Assert.Equal (true, state ["testAds"]);
			Assert.Equal ("http://localhost/ads", state ["adServerUrl"]);
			Assert.Equal ("http://localhost/log", state ["adLogUrl"]);
			Assert.Equal (new [] { 1.5f, -2.5f }, state ["location"]);
			Assert.Equal ("platformer", ((Dictionary<string, string>) state ["targetingKeywords"]) ["genre"]);
			Assert.Equal ("7", ((Dictionary<string, string>) state ["userCookies"]) ["id"]);

			// With fill enabled, `GetAd` returns true. After `RemoveAd` the space is no longer
			// ready.
			Assert.True (TalvivikAds.GetAd (null, "Banner", null, TalvivikAdSize.Fullscreen, 1000L));
			TalvivikAds.RemoveAd (null, "Banner", null);
			Assert.False (TalvivikAds.IsAdReady ("Banner"));
			TalvivikAds.ClearLocation ();
			TalvivikAds.ClearTargetingKeywords ();
			TalvivikAds.ClearUserCookies ();
			Assert.Null (state ["location"]);
			Assert.Null (state ["targetingKeywords"]);
			Assert.Null (state ["userCookies"]);
		}

		[Fact]
		public void AgentWritesSessionsAndEventsWithTheirParameters ()
		{
			var output = Output (() => {
				TalvivikAgent.OnStartSession (null, "KEY");
				TalvivikAgent.LogEvent ("Death");
				TalvivikAgent.LogEvent ("World_Completed", new Dictionary<string, string> { { "Name", "R" }, { "Deaths", "3" } });
				TalvivikAgent.OnEndSession (null);
			});
			// Event parameters print in insertion order as `{Name=R, Deaths=3}`, and each call
			// writes one line ending in `\n`.
			Assert.Equal ("TalvivikAgent: onStartSession KEY\nTalvivikAgent: logEvent Death\n"
				+ "TalvivikAgent: logEvent World_Completed {Name=R, Deaths=3}\nTalvivikAgent: onEndSession\n", output);
		}

		[Fact]
		public void EnumWrappersReadConstantsValuesAndValueOf ()
		{
			// `Assert.Same` requires `ValueOf` to return the same wrapper instance as the static
			// constant, not an equal copy.
			Assert.Same (JsonAutoDetectVisibility.Any, JsonAutoDetectVisibility.ValueOf ("ANY"));
			Assert.Equal ("PUBLIC_ONLY", JsonAutoDetectVisibility.PublicOnly.ToString ());
			Assert.Equal (new [] { "ANY", "NON_PRIVATE", "PROTECTED_AND_PUBLIC", "PUBLIC_ONLY", "NONE", "DEFAULT" },
				Array.ConvertAll (JsonAutoDetectVisibility.Values (), v => v.ToString ()));
			Assert.Same (JsonMethod.All, JsonMethod.ValueOf ("ALL"));
			// Name lookup is case-sensitive. A lowercase name is unknown and throws
			// `ArgumentException`.
			Assert.Throws<ArgumentException> (() => JsonAutoDetectVisibility.ValueOf ("any"));
		}

		[Fact]
		public void AnnotationInvokersReadTheMembersOfTheSdksAnnotations ()
		{
			// `AnnotationOf` yields a local reference, and `TransferLocalRef` gives its ownership
			// to the interface wrapper.
			var autoDetect = Java.Lang.Object.GetObject<IJsonAutoDetect> (TalvivikSdk.AnnotationOf ("JsonAutoDetect"), JniHandleOwnership.TransferLocalRef);
			Assert.Same (JsonAutoDetectVisibility.PublicOnly, autoDetect.FieldVisibility ());
			Assert.Same (JsonAutoDetectVisibility.Any, autoDetect.CreatorVisibility ());
			Assert.Same (JsonAutoDetectVisibility.Default, autoDetect.SetterVisibility ());
			Assert.Equal (new [] { JsonMethod.Getter, JsonMethod.Setter }, autoDetect.Value ());
			Assert.Equal ("com.talvivik.org.codehaus.jackson.annotate.JsonAutoDetect", autoDetect.AnnotationType ().Name);

			var getter = Java.Lang.Object.GetObject<IJsonGetter> (TalvivikSdk.AnnotationOf ("JsonGetter"), JniHandleOwnership.TransferLocalRef);
			Assert.Equal ("adSpace", getter.Value ());
			var backReference = Java.Lang.Object.GetObject<IJsonBackReference> (TalvivikSdk.AnnotationOf ("JsonBackReference"), JniHandleOwnership.TransferLocalRef);
			Assert.Equal ("defaultReference", backReference.Value ());
			// Wrapping one annotation as a different annotation interface fails with
			// `InvalidCastException` instead of returning a wrapper.
			Assert.Throws<InvalidCastException> (() =>
				Java.Lang.Object.GetObject<IJsonCreator> (TalvivikSdk.AnnotationOf ("JsonGetter"), JniHandleOwnership.TransferLocalRef));
		}

		[Fact]
		public void TypeRegistrationsMapThePackagesJavaClassesToTheirWrappers ()
		{
			// The nested Java enum is named with `$`. Asking for a plain `Java.Lang.Object` still
			// returns the registered `JsonTypeInfoAs` wrapper type.
			var constant = JavaVM.EnumConstant ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$As", "PROPERTY");
			var wrapper = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.NewLocalRef (constant), JniHandleOwnership.TransferLocalRef);
			Assert.IsType<JsonTypeInfoAs> (wrapper);
			Assert.Equal ("PROPERTY", wrapper.ToString ());
		}
	}
}
