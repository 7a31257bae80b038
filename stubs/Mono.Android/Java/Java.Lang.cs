// Stand-in for Xamarin.Android's Java.Lang binding types: the peer base class that ties a .NET
// object to a handle of JNIEnv's object table, and the few Java types the bindings name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject
	{
		/// <summary>Wrappers of Java objects, so one Java object keeps one wrapper.</summary>
		static readonly Dictionary<object, Object> peers = new Dictionary<object, Object> (ReferenceEqualityComparer.Instance);

		/// <summary>A managed peer: a .NET object that Java code sees as a Java object.</summary>
		public Object ()
		{
			Handle = JNIEnv.NewLocalRef (this);
		}

		/// <summary>Wraps an existing Java object; the transfer says who owns the reference.</summary>
		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			Handle = transfer == JniHandleOwnership.TransferGlobalRef ? handle : JNIEnv.NewGlobalRef (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
			lock (peers)
				peers [JNIEnv.Resolve (Handle)] = this;
		}

		public IntPtr Handle { get; private set; }

		protected virtual IntPtr ThresholdClass => IntPtr.Zero;

		protected virtual System.Type ThresholdType => GetType ();

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		/// <summary>
		/// The existing peer of the handle's object if there is one; else a new wrapper of the most
		/// derived registered type, built with its (IntPtr, JniHandleOwnership) constructor, or for
		/// an interface with the invoker that its [Register] names.
		/// </summary>
		public static object GetObject (IntPtr handle, JniHandleOwnership transfer, System.Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			var target = JNIEnv.Resolve (handle);
			Object peer = target as Object;
			if (peer == null)
				lock (peers)
					peers.TryGetValue (target, out peer);
			if (peer != null && type.IsInstanceOfType (peer)) {
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JNIEnv.DeleteLocalRef (handle);
				return peer;
			}
			var wrapper = type;
			var mapped = target is JavaObject javaObject ? Java.Interop.TypeManager.GetJavaToManagedType (javaObject.Class.Name) : null;
			if (mapped != null && type.IsAssignableFrom (mapped))
				wrapper = mapped;
			if (wrapper.IsInterface) {
				var invoker = wrapper.GetCustomAttribute<RegisterAttribute> ().Connector;
				wrapper = wrapper.Assembly.GetType (invoker, true);
			}
			var constructor = wrapper.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null);
			try {
				return constructor.Invoke (new object [] { handle, transfer });
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (Handle == IntPtr.Zero)
				return;
			lock (peers) {
				var target = JNIEnv.Resolve (Handle);
				if (peers.TryGetValue (target, out var peer) && peer == this)
					peers.Remove (target);
			}
			JNIEnv.DeleteGlobalRef (Handle);
			Handle = IntPtr.Zero;
		}
	}

	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object
	{
		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override string ToString ()
		{
			return (string) JavaVM.Invoke (JNIEnv.Resolve (Handle), "name", "()Ljava/lang/String;");
		}
	}

	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed class Class : Object
	{
		public Class (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public string Name => ((JavaClass) JNIEnv.Resolve (Handle)).Name.Replace ('/', '.');
	}
}

namespace Java.Lang.Annotation
{
	[Register ("java/lang/annotation/Annotation", "", "")]
	public interface IAnnotation : IJavaObject
	{
		Java.Lang.Class AnnotationType ();
		bool Equals (Java.Lang.Object obj);
		int GetHashCode ();
		string ToString ();
	}
}

namespace Java.Lang.Reflect
{
	[Register ("java/lang/reflect/Member", "", "")]
	public interface IMember : IJavaObject
	{
	}
}
