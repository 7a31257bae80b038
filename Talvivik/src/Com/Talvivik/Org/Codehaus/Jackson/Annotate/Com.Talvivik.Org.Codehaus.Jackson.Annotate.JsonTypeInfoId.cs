/*
 * Wraps the nested Java enum JsonTypeInfo$Id, the type IJsonTypeInfo.Use () returns. class_ref
 * finds the Java class by name on first use and keeps the handle in java_class_handle.
 * ThresholdClass and ThresholdType tie this wrapper to that Java class and .NET type.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	/// <summary>
	/// Binds the nested Java enum JsonTypeInfo$Id, which IJsonTypeInfo.Use () returns.
	/// </summary>
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$Id", DoNotGenerateAcw=true)]
	public sealed class JsonTypeInfoId : Java.Lang.Enum
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$Id", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (JsonTypeInfoId); }
		}

		internal JsonTypeInfoId (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
