/*
 * Exposes the static methods of the Java class com.talvivik.android.TalvivikAds to .NET over JNI,
 * and maps one Java listener onto nine .NET events. Each static wrapper looks up its Java method
 * ID on first use and caches it in a static field. It then turns string or dictionary arguments
 * into local JNI references, calls the static method on the cached class reference, and deletes
 * those references afterwards. All the events share one weakly held listener implementor. Adding a
 * handler creates the implementor if none is alive and registers it through SetAdListener.
 * Removing the last handler passes null to SetAdListener.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Interop;
using Java.Lang;
using Com.Talvivik.Android;
using System.Collections.Generic;

namespace Com.Talvivik.Android
{
	/// <summary>
	/// Binds the existing Java class com.talvivik.android.TalvivikAds. No Android callable wrapper is
	/// generated, so .NET code cannot subclass this type into new Java code.
	/// </summary>
	[Register ("com/talvivik/android/TalvivikAds", DoNotGenerateAcw = true)]
	public class TalvivikAds : global::Java.Lang.Object
	{
		/// <summary>
		/// Cached Java class handle that JNIEnv.FindClass fills in through its ref parameter. It
		/// stays IntPtr.Zero until class_ref is first read, and every wrapper below reaches the
		/// Java class through it.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Method ID caches, one per wrapped Java method, each named after the Java method and its
		/// JNI signature. Each starts as IntPtr.Zero and is set by the first call of its wrapper,
		/// so later calls skip the GetStaticMethodID lookup.
		/// </summary>
		static IntPtr id_clearLocation;
		static IntPtr id_clearTargetingKeywords;
		static IntPtr id_clearUserCookies;
		static IntPtr id_displayAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_;
		static IntPtr id_enableTestAds_Z;
		static IntPtr id_fetchAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_;
		static IntPtr id_getAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_J;
		static IntPtr id_initializeAds_Landroid_content_Context_;
		static IntPtr id_isAdAvailable_Landroid_content_Context_Ljava_lang_String_Lcom_talvivik_android_TalvivikAdSize_J;
		static IntPtr id_isAdReady_Ljava_lang_String_;
		static IntPtr id_removeAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_;
		static IntPtr id_setAdListener_Lcom_talvivik_android_TalvivikAdListener_;
		static IntPtr id_setAdLogUrl_Ljava_lang_String_;
		static IntPtr id_setAdServerUrl_Ljava_lang_String_;
		static IntPtr id_setLocation_FF;
		static IntPtr id_setTargetingKeywords_Ljava_util_Map_;
		static IntPtr id_setUserCookies_Ljava_util_Map_;

		/// <summary>
		/// Shared by all nine events, so a single implementor object collects every handler and
		/// only one Java listener is registered. It is held weakly, so if the implementor is
		/// collected, the next add builds a new one and registers it again.
		/// </summary>
		WeakReference weak_implementor_SetAdListener;

		/// <summary>
		/// Used by the binding runtime to wrap a Java object that already exists. The transfer
		/// value tells the base class how to treat ownership of javaReference.
		/// </summary>
		protected TalvivikAds (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The static wrappers use this as the target class for GetStaticMethodID and every Call.
		/// Passing java_class_handle by ref lets FindClass store the handle it resolves, so the
		/// lookup by name happens once and later reads return the stored handle.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/talvivik/android/TalvivikAds", ref java_class_handle); }
		}

		/// <summary>
		/// Together with ThresholdType, this gives the Java.Lang.Object base the Java class and
		/// managed type that this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TalvivikAds); }
		}

		/// <summary>
		/// Takes no arguments and returns nothing ("()V"), so the call passes no JValue array.
		/// </summary>
		[Register ("clearLocation", "()V", "")]
		public static void ClearLocation ()
		{
			// A zero ID means this wrapper has not run yet; the lookup result is kept for every
			// later call.
			if (id_clearLocation == IntPtr.Zero)
				id_clearLocation = JNIEnv.GetStaticMethodID (class_ref, "clearLocation", "()V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_clearLocation);
		}

		/// <summary>
		/// Follows the same lazy lookup and argument-free static call as ClearLocation.
		/// </summary>
		[Register ("clearTargetingKeywords", "()V", "")]
		public static void ClearTargetingKeywords ()
		{
			if (id_clearTargetingKeywords == IntPtr.Zero)
				id_clearTargetingKeywords = JNIEnv.GetStaticMethodID (class_ref, "clearTargetingKeywords", "()V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_clearTargetingKeywords);
		}

		/// <summary>
		/// Follows the same argument-free pattern as ClearLocation and ClearTargetingKeywords.
		/// </summary>
		[Register ("clearUserCookies", "()V", "")]
		public static void ClearUserCookies ()
		{
			if (id_clearUserCookies == IntPtr.Zero)
				id_clearUserCookies = JNIEnv.GetStaticMethodID (class_ref, "clearUserCookies", "()V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_clearUserCookies);
		}

		/// <summary>
		/// The Context and ViewGroup go to Java through their own handles. Only the string needs a
		/// new Java object, made by NewString.
		/// </summary>
		[Register ("displayAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;)V", "")]
		public static void DisplayAd (Context p0, string p1, ViewGroup p2)
		{
			if (id_displayAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_displayAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_ = JNIEnv.GetStaticMethodID (class_ref, "displayAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;)V");
			// NewString makes a local reference that this method owns, and it is released once the
			// Java call returns.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_displayAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_,
				new JValue [] { new JValue (p0), new JValue (native_p1), new JValue (p2) });
			// Deleting the local reference right after the call keeps the JNI local-reference
			// table from filling up when this is called many times from the same native frame.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// The C# bool is wrapped as a JNI jboolean to match the "(Z)V" signature.
		/// </summary>
		[Register ("enableTestAds", "(Z)V", "")]
		public static void EnableTestAds (bool p0)
		{
			if (id_enableTestAds_Z == IntPtr.Zero)
				id_enableTestAds_Z = JNIEnv.GetStaticMethodID (class_ref, "enableTestAds", "(Z)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_enableTestAds_Z, new JValue [] { new JValue (p0) });
		}

		/// <summary>
		/// Works like DisplayAd with one more argument: the TalvivikAdSize object, passed by its
		/// handle as the fourth JValue.
		/// </summary>
		[Register ("fetchAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;Lcom/talvivik/android/TalvivikAdSize;)V", "")]
		public static void FetchAd (Context p0, string p1, ViewGroup p2, TalvivikAdSize p3)
		{
			if (id_fetchAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_ == IntPtr.Zero)
				id_fetchAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_ = JNIEnv.GetStaticMethodID (class_ref, "fetchAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;Lcom/talvivik/android/TalvivikAdSize;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_fetchAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_,
				new JValue [] { new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3) });
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// The "J" at the end of the signature is a Java long, so p4 is passed as a 64-bit value.
		/// The trailing "Z" means Java returns a boolean.
		/// </summary>
		[Register ("getAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;Lcom/talvivik/android/TalvivikAdSize;J)Z", "")]
		public static bool GetAd (Context p0, string p1, ViewGroup p2, TalvivikAdSize p3, long p4)
		{
			if (id_getAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_J == IntPtr.Zero)
				id_getAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_J = JNIEnv.GetStaticMethodID (class_ref, "getAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;Lcom/talvivik/android/TalvivikAdSize;J)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The result is stored before DeleteLocalRef runs, so the string reference stays valid
			// for the whole Java call and is freed before the method returns.
			bool result = JNIEnv.CallStaticBooleanMethod (class_ref, id_getAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_Lcom_talvivik_android_TalvivikAdSize_J,
				new JValue [] { new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4) });
			JNIEnv.DeleteLocalRef (native_p1);
			return result;
		}

		/// <summary>
		/// Passes only the Context to Java; nothing here checks whether this has already been
		/// called.
		/// </summary>
		[Register ("initializeAds", "(Landroid/content/Context;)V", "")]
		public static void InitializeAds (Context p0)
		{
			if (id_initializeAds_Landroid_content_Context_ == IntPtr.Zero)
				id_initializeAds_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "initializeAds", "(Landroid/content/Context;)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_initializeAds_Landroid_content_Context_, new JValue [] { new JValue (p0) });
		}

		/// <summary>
		/// Follows the same steps as GetAd without a ViewGroup. Context, string, ad size and long
		/// fill the four JValue slots in signature order.
		/// </summary>
		[Register ("isAdAvailable", "(Landroid/content/Context;Ljava/lang/String;Lcom/talvivik/android/TalvivikAdSize;J)Z", "")]
		public static bool IsAdAvailable (Context p0, string p1, TalvivikAdSize p2, long p3)
		{
			if (id_isAdAvailable_Landroid_content_Context_Ljava_lang_String_Lcom_talvivik_android_TalvivikAdSize_J == IntPtr.Zero)
				id_isAdAvailable_Landroid_content_Context_Ljava_lang_String_Lcom_talvivik_android_TalvivikAdSize_J = JNIEnv.GetStaticMethodID (class_ref, "isAdAvailable", "(Landroid/content/Context;Ljava/lang/String;Lcom/talvivik/android/TalvivikAdSize;J)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			bool result = JNIEnv.CallStaticBooleanMethod (class_ref, id_isAdAvailable_Landroid_content_Context_Ljava_lang_String_Lcom_talvivik_android_TalvivikAdSize_J,
				new JValue [] { new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3) });
			JNIEnv.DeleteLocalRef (native_p1);
			return result;
		}

		/// <summary>
		/// The only wrapper whose sole argument is a string. Its local reference is made and freed
		/// around the call, and the boolean is returned after cleanup.
		/// </summary>
		[Register ("isAdReady", "(Ljava/lang/String;)Z", "")]
		public static bool IsAdReady (string p0)
		{
			if (id_isAdReady_Ljava_lang_String_ == IntPtr.Zero)
				id_isAdReady_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isAdReady", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool result = JNIEnv.CallStaticBooleanMethod (class_ref, id_isAdReady_Ljava_lang_String_, new JValue [] { new JValue (native_p0) });
			JNIEnv.DeleteLocalRef (native_p0);
			return result;
		}

		[Register ("removeAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;)V", "")]
		public static void RemoveAd (Context p0, string p1, ViewGroup p2)
		{
			if (id_removeAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_removeAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_ = JNIEnv.GetStaticMethodID (class_ref, "removeAd", "(Landroid/content/Context;Ljava/lang/String;Landroid/view/ViewGroup;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_removeAd_Landroid_content_Context_Ljava_lang_String_Landroid_view_ViewGroup_,
				new JValue [] { new JValue (p0), new JValue (native_p1), new JValue (p2) });
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// The listener is passed by its Java handle. The events' remove accessors call this with
		/// null to clear the listener registered on the Java class.
		/// </summary>
		[Register ("setAdListener", "(Lcom/talvivik/android/TalvivikAdListener;)V", "")]
		public static void SetAdListener (ITalvivikAdListener p0)
		{
			if (id_setAdListener_Lcom_talvivik_android_TalvivikAdListener_ == IntPtr.Zero)
				id_setAdListener_Lcom_talvivik_android_TalvivikAdListener_ = JNIEnv.GetStaticMethodID (class_ref, "setAdListener", "(Lcom/talvivik/android/TalvivikAdListener;)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_setAdListener_Lcom_talvivik_android_TalvivikAdListener_, new JValue [] { new JValue (p0) });
		}

		/// <summary>
		/// NewString creates the string argument, and DeleteLocalRef frees it after the void call.
		/// </summary>
		[Register ("setAdLogUrl", "(Ljava/lang/String;)V", "")]
		public static void SetAdLogUrl (string p0)
		{
			if (id_setAdLogUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdLogUrl_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setAdLogUrl", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setAdLogUrl_Ljava_lang_String_, new JValue [] { new JValue (native_p0) });
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Follows the same steps as SetAdLogUrl: string to local reference, static void call, then
		/// delete.
		/// </summary>
		[Register ("setAdServerUrl", "(Ljava/lang/String;)V", "")]
		public static void SetAdServerUrl (string p0)
		{
			if (id_setAdServerUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdServerUrl_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setAdServerUrl", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setAdServerUrl_Ljava_lang_String_, new JValue [] { new JValue (native_p0) });
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// The two floats are passed in order as the two "F" arguments of "(FF)V"; no range check
		/// is done on the .NET side.
		/// </summary>
		[Register ("setLocation", "(FF)V", "")]
		public static void SetLocation (float p0, float p1)
		{
			if (id_setLocation_FF == IntPtr.Zero)
				id_setLocation_FF = JNIEnv.GetStaticMethodID (class_ref, "setLocation", "(FF)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_setLocation_FF, new JValue [] { new JValue (p0), new JValue (p1) });
		}

		/// <summary>
		/// ToLocalJniHandle builds a java.util.Map local reference from the .NET dictionary,
		/// because the Java method takes a Map and not a .NET type.
		/// </summary>
		[Register ("setTargetingKeywords", "(Ljava/util/Map;)V", "")]
		public static void SetTargetingKeywords (IDictionary<string, string> p0)
		{
			if (id_setTargetingKeywords_Ljava_util_Map_ == IntPtr.Zero)
				id_setTargetingKeywords_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "setTargetingKeywords", "(Ljava/util/Map;)V");
			// This handle is a local reference owned by this method, which is why DeleteLocalRef
			// frees it after the call, just as with the strings.
			IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setTargetingKeywords_Ljava_util_Map_, new JValue [] { new JValue (native_p0) });
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Converts and frees the map exactly as SetTargetingKeywords does, but hands it to
		/// setUserCookies.
		/// </summary>
		[Register ("setUserCookies", "(Ljava/util/Map;)V", "")]
		public static void SetUserCookies (IDictionary<string, string> p0)
		{
			if (id_setUserCookies_Ljava_util_Map_ == IntPtr.Zero)
				id_setUserCookies_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "setUserCookies", "(Ljava/util/Map;)V");
			IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setUserCookies_Ljava_util_Map_, new JValue [] { new JValue (native_p0) });
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// On add, EventHelper reuses the live implementor held in weak_implementor_SetAdListener.
		/// If none is alive, it builds one with __CreateITalvivikAdListenerImplementor and
		/// registers it through SetAdListener. It then attaches the handler to OnAdClickedHandler.
		/// The eight events below repeat this pattern and differ only in the delegate they change.
		/// </summary>
		public event EventHandler<AdClickedEventArgs> AdClicked {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnAdClickedHandler += value);
			}
			// Detaches the handler. When ITalvivikAdListenerImplementor.__IsEmpty reports that no
			// handlers remain on any delegate, the lambda calls SetAdListener(null), so one event
			// with handlers left keeps the listener registered for all of them.
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnAdClickedHandler -= value);
			}
		}

		/// <summary>
		/// Shares the implementor with AdClicked, so adding here when AdClicked already has a
		/// handler does not register a second Java listener.
		/// </summary>
		public event EventHandler<AdClosedEventArgs> AdClosed {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnAdClosedHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnAdClosedHandler -= value);
			}
		}

		/// <summary>
		/// Works on OnAdOpenedHandler of the same shared implementor; removal clears the Java
		/// listener only when every delegate is empty.
		/// </summary>
		public event EventHandler<AdOpenedEventArgs> AdOpened {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnAdOpenedHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnAdOpenedHandler -= value);
			}
		}

		/// <summary>
		/// Changes OnApplicationExitHandler, using the shared add and remove steps described at
		/// AdClicked.
		/// </summary>
		public event EventHandler<ApplicationExitEventArgs> ApplicationExit {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnApplicationExitHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnApplicationExitHandler -= value);
			}
		}

		/// <summary>
		/// Changes OnRenderFailedHandler on the shared implementor.
		/// </summary>
		public event EventHandler<RenderFailedEventArgs> RenderFailed {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnRenderFailedHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnRenderFailedHandler -= value);
			}
		}

		/// <summary>
		/// Changes OnRenderedHandler on the shared implementor.
		/// </summary>
		public event EventHandler<RenderedEventArgs> Rendered {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnRenderedHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnRenderedHandler -= value);
			}
		}

		/// <summary>
		/// Changes OnVideoCompletedHandler on the shared implementor.
		/// </summary>
		public event EventHandler<VideoCompletedEventArgs> VideoCompleted {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.OnVideoCompletedHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.OnVideoCompletedHandler -= value);
			}
		}

		/// <summary>
		/// Unlike the On-prefixed events, this one changes ShouldDisplayAdHandler, but it goes
		/// through the same shared implementor and the same registration path.
		/// </summary>
		public event EventHandler<ShouldDisplayAdEventArgs> ShouldDisplayAd {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.ShouldDisplayAdHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.ShouldDisplayAdHandler -= value);
			}
		}

		/// <summary>
		/// Changes SpaceDidFailToReceiveAdHandler on the shared implementor.
		/// </summary>
		public event EventHandler<SpaceDidFailToReceiveAdEventArgs> SpaceDidFailToReceiveAd {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.SpaceDidFailToReceiveAdHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.SpaceDidFailToReceiveAdHandler -= value);
			}
		}

		/// <summary>
		/// The last of the nine events on the shared implementor. It changes
		/// SpaceDidReceiveAdHandler.
		/// </summary>
		public event EventHandler<SpaceDidReceiveAdEventArgs> SpaceDidReceiveAd {
			add {
				EventHelper.AddEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					__CreateITalvivikAdListenerImplementor,
					SetAdListener,
					__h => __h.SpaceDidReceiveAdHandler += value);
			}
			remove {
				EventHelper.RemoveEventHandler<ITalvivikAdListener, ITalvivikAdListenerImplementor> (
					ref weak_implementor_SetAdListener,
					ITalvivikAdListenerImplementor.__IsEmpty,
					__v => SetAdListener (null),
					__h => __h.SpaceDidReceiveAdHandler -= value);
			}
		}

		/// <summary>
		/// Factory that every add accessor passes to EventHelper. It hands this instance to the new
		/// implementor, which is then registered through SetAdListener.
		/// </summary>
		ITalvivikAdListenerImplementor __CreateITalvivikAdListenerImplementor ()
		{
			return new ITalvivikAdListenerImplementor (this);
		}
	}
}
