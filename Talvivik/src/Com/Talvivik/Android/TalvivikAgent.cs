/*
 * Static .NET wrappers that call the SDK's Java analytics methods through JNI. Each method looks
 * up its Java method ID on its first call and keeps it in a static field. It then turns .NET
 * strings and dictionaries into local JNI references, makes the static call, and deletes the local
 * references it made. Context arguments go to JValue as they are.
 */
using System;
using Android.Content;
using Android.Runtime;
using System.Collections.Generic;

namespace Com.Talvivik.Android
{
	/// <summary>
	/// Binds the existing Java class com.talvivik.android.TalvivikAgent, the SDK's analytics:
	/// sessions and events.
	/// </summary>
	[Register ("com/talvivik/android/TalvivikAgent", DoNotGenerateAcw = true)]
	public class TalvivikAgent : global::Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		/// <summary>
		/// One method ID for each overload; each stays zero until the first call of that method.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_;
		static IntPtr id_logEvent_Ljava_lang_String_Ljava_util_Map_;
		static IntPtr id_onEndSession_Landroid_content_Context_;
		static IntPtr id_onStartSession_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_setCaptureUncaughtExceptions_Z;

		protected TalvivikAgent (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/talvivik/android/TalvivikAgent", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TalvivikAgent); }
		}

		[Register ("logEvent", "(Ljava/lang/String;)V", "")]
		public static void LogEvent (string p0)
		{
			if (id_logEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "logEvent", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_logEvent_Ljava_lang_String_, new JValue [] { new JValue (native_p0) });
			// NewString made a local reference, so it is freed right after the call. Without this,
			// repeated calls would pile up local references on the calling thread.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		[Register ("logEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static void LogEvent (string p0, IDictionary<string, string> p1)
		{
			if (id_logEvent_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "logEvent", "(Ljava/lang/String;Ljava/util/Map;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The dictionary is converted into a local Java map handle for the call; it is freed
			// afterwards like the string.
			IntPtr native_p1 = JavaDictionary<string, string>.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_logEvent_Ljava_lang_String_Ljava_util_Map_, new JValue [] { new JValue (native_p0), new JValue (native_p1) });
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		[Register ("onEndSession", "(Landroid/content/Context;)V", "")]
		public static void OnEndSession (Context p0)
		{
			if (id_onEndSession_Landroid_content_Context_ == IntPtr.Zero)
				id_onEndSession_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "onEndSession", "(Landroid/content/Context;)V");
			// p0 goes straight into a JValue, so no local reference is made here and none is
			// deleted.
			JNIEnv.CallStaticVoidMethod (class_ref, id_onEndSession_Landroid_content_Context_, new JValue [] { new JValue (p0) });
		}

		[Register ("onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static void OnStartSession (Context p0, string p1)
		{
			if (id_onStartSession_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_onStartSession_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_onStartSession_Landroid_content_Context_Ljava_lang_String_, new JValue [] { new JValue (p0), new JValue (native_p1) });
			JNIEnv.DeleteLocalRef (native_p1);
		}

		[Register ("setCaptureUncaughtExceptions", "(Z)V", "")]
		public static void SetCaptureUncaughtExceptions (bool p0)
		{
			if (id_setCaptureUncaughtExceptions_Z == IntPtr.Zero)
				id_setCaptureUncaughtExceptions_Z = JNIEnv.GetStaticMethodID (class_ref, "setCaptureUncaughtExceptions", "(Z)V");
			// The bool is passed as a JNI boolean, matching the (Z)V signature.
			JNIEnv.CallStaticVoidMethod (class_ref, id_setCaptureUncaughtExceptions_Z, new JValue [] { new JValue (p0) });
		}
	}
}
