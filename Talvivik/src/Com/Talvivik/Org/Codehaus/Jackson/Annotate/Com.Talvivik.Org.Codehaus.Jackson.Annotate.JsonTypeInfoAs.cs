/*
 * Wraps the nested Java enum JsonTypeInfo$As, the type IJsonTypeInfo.Include () returns. class_ref
 * finds the Java class by name on first use and keeps the handle in java_class_handle.
 * ThresholdClass and ThresholdType tie this wrapper to that Java class and .NET type.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	/// <summary>
	/// Binds the nested Java enum JsonTypeInfo$As, which IJsonTypeInfo.Include () returns.
	/// </summary>
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$As", DoNotGenerateAcw=true)]
	public sealed class JsonTypeInfoAs : Java.Lang.Enum
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$As", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (JsonTypeInfoAs); }
		}

		internal JsonTypeInfoAs (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
