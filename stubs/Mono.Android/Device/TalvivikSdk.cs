// Stand-in for the device's copy of the Talvivik ads and analytics SDK (its Java classes), which
// JNIEnv finds by name: ads that a fetch makes ready and a display shows, one listener, analytics
// lines on standard output, the SDK's enums and the annotations its classes carry.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Device
{
	public static class TalvivikSdk
	{
		const string Ads = "com/talvivik/android/TalvivikAds";
		const string Annotate = "com/talvivik/org/codehaus/jackson/annotate/";

		static readonly HashSet<string> ready = new HashSet<string> ();
		static readonly Dictionary<string, JavaObject> annotations = new Dictionary<string, JavaObject> ();

		/// <summary>With this set (or TALVIVIK_NO_FILL=1), the ad server has no ad to give.</summary>
		public static bool NoFill { get; set; } = Environment.GetEnvironmentVariable ("TALVIVIK_NO_FILL") == "1";

		/// <summary>The SDK's own settings, as the last calls left them.</summary>
		public static IReadOnlyDictionary<string, object> State => JavaVM.FindClass (Ads).StaticFields;

		internal static void Define ()
		{
			JavaVM.DefineEnum ("com/talvivik/android/TalvivikAdSize", "BANNER", "FULLSCREEN");
			JavaVM.DefineEnum ("com/talvivik/android/TalvivikAdType", "STATIC", "VIDEO");
			var visibility = JavaVM.DefineEnum (Annotate + "JsonAutoDetect$Visibility", "ANY", "NON_PRIVATE", "PROTECTED_AND_PUBLIC", "PUBLIC_ONLY", "NONE", "DEFAULT");
			// isVisible ignores the member here and is true for ANY alone, unlike Jackson, where
			// NON_PRIVATE, PROTECTED_AND_PUBLIC and PUBLIC_ONLY test the member's modifiers and so
			// can be true for a member.
			visibility.Method ("isVisible", "(Ljava/lang/reflect/Member;)Z", (self, args) => (string) ((JavaObject) self).Fields ["name"] == "ANY");
			JavaVM.DefineEnum (Annotate + "JsonMethod", "GETTER", "SETTER", "CREATOR", "FIELD", "IS_GETTER", "NONE", "ALL");
			JavaVM.DefineEnum (Annotate + "JsonTypeInfo$As", "PROPERTY", "WRAPPER_OBJECT", "WRAPPER_ARRAY", "EXTERNAL_PROPERTY");
			JavaVM.DefineEnum (Annotate + "JsonTypeInfo$Id", "NONE", "CLASS", "MINIMAL_CLASS", "NAME", "CUSTOM");

			Annotation ("JsonAutoDetect", ("creatorVisibility", "ANY"), ("fieldVisibility", "PUBLIC_ONLY"), ("getterVisibility", "PUBLIC_ONLY"),
				("isGetterVisibility", "NONE"), ("setterVisibility", "DEFAULT"));
			annotations ["JsonAutoDetect"].Fields ["value"] = new [] { JavaVM.EnumConstant (Annotate + "JsonMethod", "GETTER"), JavaVM.EnumConstant (Annotate + "JsonMethod", "SETTER") };
			Annotation ("JsonBackReference", ("value", "defaultReference"));
			Annotation ("JsonCreator");
			Annotation ("JsonGetter", ("value", "adSpace"));

			var ads = JavaVM.Define (Ads, JavaVM.FindClass ("java/lang/Object"));
			Static (ads, "initializeAds", "(Landroid/content/Context;)V", a => Set ("initialized", true));
			Static (ads, "enableTestAds", "(Z)V", a => Set ("testAds", a [0]));
			Static (ads, "setAdServerUrl", "(Ljava/lang/String;)V", a => Set ("adServerUrl", a [0]));
			Static (ads, "setAdLogUrl", "(Ljava/lang/String;)V", a => Set ("adLogUrl", a [0]));
			Static (ads, "setLocation", "(FF)V", a => Set ("location", new [] { (float) a [0], (float) a [1] }));
			Static (ads, "clearLocation", "()V", a => Set ("location", null));
			Static (ads, "setTargetingKeywords", "(Ljava/util/Map;)V", a => Set ("targetingKeywords", Map (a [0])));
			Static (ads, "clearTargetingKeywords", "()V", a => Set ("targetingKeywords", null));
			Static (ads, "setUserCookies", "(Ljava/util/Map;)V", a => Set ("userCookies", Map (a [0])));
			Static (ads, "clearUserCookies", "()V", a => Set ("userCookies", null));
			Static (ads, "setAdListener", "(Lcom/talvivik/android/TalvivikAdListener;)V", a => Set ("adListener", a [0]));
			Static (ads, "fetchAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;Lcom/talvivik/android/TalvivikAdSize;)V", a => Fetch ((string) a [1]));
			Static (ads, "getAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;Lcom/talvivik/android/TalvivikAdSize;J)Z", a => Fetch ((string) a [1]));
			Static (ads, "isAdReady", "(Ljava/lang/String;)Z", a => { lock (ready) return ready.Contains ((string) a [0]); });
			Static (ads, "isAdAvailable", "(Landroid/content/Context;Ljava/lang/String;Lcom/talvivik/android/TalvivikAdSize;J)Z", a => !NoFill);
			Static (ads, "removeAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;)V", a => { lock (ready) return ready.Remove ((string) a [1]); });
			Static (ads, "displayAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;)V", a => Display ((string) a [1]));

			var agent = JavaVM.Define ("com/talvivik/android/TalvivikAgent", JavaVM.FindClass ("java/lang/Object"));
			Static (agent, "onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V", a => Log ("onStartSession " + a [1]));
			Static (agent, "onEndSession", "(Landroid/content/Context;)V", a => Log ("onEndSession"));
			Static (agent, "setCaptureUncaughtExceptions", "(Z)V", a => Log ("setCaptureUncaughtExceptions " + a [0].ToString ().ToLowerInvariant ()));
			Static (agent, "logEvent", "(Ljava/lang/String;)V", a => Log ("logEvent " + a [0]));
			Static (agent, "logEvent", "(Ljava/lang/String;Ljava/util/Map;)V", a => Log ("logEvent " + a [0] + " {"
				+ string.Join (", ", Map (a [1]).Select (p => p.Key + "=" + p.Value)) + "}"));
		}

		/// <summary>A local handle to the annotation of the given type that the SDK's classes carry.</summary>
		public static IntPtr AnnotationOf (string annotationType)
		{
			JavaVM.FindClass (Annotate + annotationType);
			return JNIEnv.NewLocalRef (annotations [annotationType]);
		}

		static void Annotation (string name, params (string Member, string Value)[] members)
		{
			var type = JavaVM.Define (Annotate + name, JavaVM.FindClass ("java/lang/Object"), "java/lang/annotation/Annotation");
			type.IsAnnotation = true;
			var annotation = new JavaObject (type);
			annotation.Fields ["annotationType"] = type;
			foreach (var m in members)
				annotation.Fields [m.Member] = m.Member.EndsWith ("Visibility") ? JavaVM.EnumConstant (Annotate + "JsonAutoDetect$Visibility", m.Value) : m.Value;
			annotations [name] = annotation;
		}

		static void Static (JavaClass type, string name, string signature, Func<object[], object> body)
		{
			type.Method (name, signature, (self, args) => body (args));
		}

		static object Set (string key, object value)
		{
			var fields = JavaVM.FindClass (Ads).StaticFields;
			lock (fields)
				fields [key] = value;
			return null;
		}

		static Dictionary<string, string> Map (object map) => (Dictionary<string, string>) ((JavaObject) map)?.Payload;

		static object Log (string line)
		{
			Console.WriteLine ("TalvivikAgent: " + line);
			return null;
		}

		static object Listener => State.TryGetValue ("adListener", out var listener) ? listener : null;

		static bool Fetch (string space)
		{
			if (NoFill) {
				Callback ("spaceDidFailToReceiveAd", space);
				return false;
			}
			lock (ready)
				ready.Add (space);
			Callback ("spaceDidReceiveAd", space);
			return true;
		}

		/// <summary>Shows a ready ad; spaces named for rewarded ads play a video first.</summary>
		static object Display (string space)
		{
			lock (ready)
				if (!ready.Remove (space))
					return null;
			Console.WriteLine ("TalvivikAds: displayAd " + space);
			if (space.Contains ("Rewarded"))
				Callback ("onVideoCompleted", space);
			Callback ("onAdClosed", space);
			return null;
		}

		static void Callback (string name, string space)
		{
			if (Listener != null)
				JavaVM.Invoke (Listener, name, "(Ljava/lang/String;)V", space);
		}
	}
}
