/*
 * Wraps the Java enum TalvivikAdSize so .NET code can pass its constants to the SDK. Fullscreen is
 * the only constant exposed. Its value is read from the Java static field on every access, while
 * the field ID and the class handle are looked up once and cached in static fields.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Android
{
	/// <summary>
	/// Binds the Java enum com.talvivik.android.TalvivikAdSize: the size of the ad a space shows.
	/// </summary>
	[Register ("com/talvivik/android/TalvivikAdSize", DoNotGenerateAcw=true)]
	public sealed class TalvivikAdSize : Java.Lang.Enum
	{
		static IntPtr FULLSCREEN_jfieldId;

		[Register ("FULLSCREEN")]
		public static TalvivikAdSize Fullscreen {
			get {
				if (FULLSCREEN_jfieldId == IntPtr.Zero)
					FULLSCREEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FULLSCREEN", "Lcom/talvivik/android/TalvivikAdSize;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FULLSCREEN_jfieldId);
				// TransferLocalRef hands the local reference from GetStaticObjectField over to the
				// returned wrapper.
				return GetObject<TalvivikAdSize> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/talvivik/android/TalvivikAdSize", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TalvivikAdSize); }
		}

		internal TalvivikAdSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
