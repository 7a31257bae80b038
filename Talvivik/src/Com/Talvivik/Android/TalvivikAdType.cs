using System;
using Android.Runtime;

namespace Com.Talvivik.Android
{
	/// <summary>
	/// Binds the Java enum com.talvivik.android.TalvivikAdType: the kind of ad the SDK asks to show.
	/// </summary>
	[Register ("com/talvivik/android/TalvivikAdType", DoNotGenerateAcw=true)]
	public sealed class TalvivikAdType : Java.Lang.Enum
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/talvivik/android/TalvivikAdType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TalvivikAdType); }
		}

		internal TalvivikAdType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
