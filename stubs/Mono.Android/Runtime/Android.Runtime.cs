// Stand-in for Xamarin.Android's Android.Runtime types: attributes, handle ownership and the JNI
// argument struct that the bindings use. JNIEnv itself is in JNIEnv.cs.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
			: this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AnnotationAttribute : Attribute
	{
		public AnnotationAttribute (string javaName)
		{
			JavaName = javaName;
		}

		public string JavaName { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	/// <summary>One JNI call argument: a primitive, or a handle into the object table.</summary>
	public struct JValue
	{
		internal readonly object Value;

		public JValue (bool value) { Value = value; }
		public JValue (int value) { Value = value; }
		public JValue (long value) { Value = value; }
		public JValue (float value) { Value = value; }
		public JValue (double value) { Value = value; }
		public JValue (IntPtr handle) { Value = handle; }
		public JValue (IJavaObject value) { Value = value == null ? IntPtr.Zero : value.Handle; }
	}

	public static class JNINativeWrapper
	{
		/// <summary>Java calls into managed code straight through the delegate on this host.</summary>
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}

	/// <summary>A java.util.Map seen from .NET.</summary>
	public static class JavaDictionary<K, V>
	{
		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			var map = new JavaObject (JavaVM.FindClass ("java/util/HashMap"));
			var copy = new Dictionary<string, string> ();
			foreach (var pair in dictionary)
				copy [pair.Key.ToString ()] = pair.Value?.ToString ();
			map.Payload = copy;
			return JNIEnv.NewLocalRef (map);
		}
	}
}
