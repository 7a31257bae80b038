// Stand-in for Xamarin.Android's JNIEnv: a small in-process object table. A handle names a Java
// object, string, class or array of JavaVM, or a managed peer; method and field ids name a member by
// class, name and signature.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
	public static class JNIEnv
	{
		static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<IntPtr, (string Name, string Signature)> members = new Dictionary<IntPtr, (string, string)> ();
		static long nextHandle;

		/// <summary>A new handle to a Java value of JavaVM (or a managed peer).</summary>
		public static IntPtr NewLocalRef (object target)
		{
			if (target == null)
				return IntPtr.Zero;
			lock (refs) {
				// Local and global references are the same kind of table entry in this stub and
				// stay until deleted, unlike JNI, where local references also lapse when the
				// native call returns.
				var handle = new IntPtr (++nextHandle);
				refs [handle] = target;
				return handle;
			}
		}

		/// <summary>The object a handle names; an unknown or deleted handle is a JNI error.</summary>
		public static object Resolve (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (refs) {
				if (refs.TryGetValue (handle, out var target))
					return target;
			}
			throw new InvalidOperationException ("JNI ERROR: use of deleted or invalid reference " + handle);
		}

		public static IntPtr NewGlobalRef (IntPtr handle) => NewLocalRef (Resolve (handle));

		public static void DeleteLocalRef (IntPtr handle)
		{
			lock (refs)
				refs.Remove (handle);
		}

		public static void DeleteGlobalRef (IntPtr handle) => DeleteLocalRef (handle);

		public static IntPtr FindClass (string name) => NewLocalRef (JavaVM.FindClass (name));

		public static IntPtr FindClass (string name, ref IntPtr cachedHandle)
		{
			if (cachedHandle == IntPtr.Zero)
				cachedHandle = FindClass (name);
			return cachedHandle;
		}

		public static IntPtr GetObjectClass (IntPtr handle) => NewLocalRef (JavaVM.ClassOf (Resolve (handle)));

		public static bool IsInstanceOf (IntPtr handle, IntPtr classHandle)
		{
			var name = ((JavaClass) Resolve (classHandle)).Name;
			var target = Resolve (handle);
			if (target is Java.Lang.Object peer)
				return name == "java/lang/Object" || JavaVM.JavaNames (peer.GetType ()).Contains (name);
			return JavaVM.ClassOf (target).IsAssignableTo (name);
		}

		public static string GetClassNameFromInstance (IntPtr handle)
		{
			var target = Resolve (handle);
			var name = target is Java.Lang.Object peer ? JavaVM.JavaNames (peer.GetType ()).FirstOrDefault () : JavaVM.ClassOf (target).Name;
			return name?.Replace ('/', '.');
		}

		static IntPtr MemberId (IntPtr classHandle, string name, string signature)
		{
			Resolve (classHandle);
			lock (members) {
				// Every lookup makes a new id, and nothing checks that the class has such a
				// member. This is unlike JNI, whose GetMethodID and GetStaticFieldID give the same
				// id for the same member and fail for a member the class lacks.
				var id = new IntPtr (-1 - members.Count);
				members [id] = (name, signature);
				return id;
			}
		}

		static (string Name, string Signature) Member (IntPtr id)
		{
			lock (members)
				return members [id];
		}

		public static IntPtr GetMethodID (IntPtr classHandle, string name, string signature) => MemberId (classHandle, name, signature);
		public static IntPtr GetStaticMethodID (IntPtr classHandle, string name, string signature) => MemberId (classHandle, name, signature);
		public static IntPtr GetStaticFieldID (IntPtr classHandle, string name, string signature) => MemberId (classHandle, name, signature);

		static object Call (IntPtr target, IntPtr methodId, JValue[] args)
		{
			var member = Member (methodId);
			var values = (args ?? new JValue [0]).Select (a => a.Value is IntPtr h ? Resolve (h) : a.Value).ToArray ();
			return JavaVM.Invoke (Resolve (target), member.Name, member.Signature, values);
		}

		public static bool CallBooleanMethod (IntPtr self, IntPtr methodId, params JValue[] args) => (bool) Call (self, methodId, args);
		public static int CallIntMethod (IntPtr self, IntPtr methodId, params JValue[] args) => (int) Call (self, methodId, args);
		public static IntPtr CallObjectMethod (IntPtr self, IntPtr methodId, params JValue[] args) => NewLocalRef (Call (self, methodId, args));
		public static void CallStaticVoidMethod (IntPtr classHandle, IntPtr methodId, params JValue[] args) => Call (classHandle, methodId, args);
		public static bool CallStaticBooleanMethod (IntPtr classHandle, IntPtr methodId, params JValue[] args) => (bool) Call (classHandle, methodId, args);
		public static IntPtr CallStaticObjectMethod (IntPtr classHandle, IntPtr methodId, params JValue[] args) => NewLocalRef (Call (classHandle, methodId, args));

		public static IntPtr GetStaticObjectField (IntPtr classHandle, IntPtr fieldId)
		{
			var type = (JavaClass) Resolve (classHandle);
			return NewLocalRef (type.StaticFields [Member (fieldId).Name]);
		}

		public static void SetStaticField (IntPtr classHandle, IntPtr fieldId, IntPtr value)
		{
			var type = (JavaClass) Resolve (classHandle);
			type.StaticFields [Member (fieldId).Name] = Resolve (value);
		}

		public static IntPtr NewString (string text) => NewLocalRef (text);

		public static string GetString (IntPtr handle, JniHandleOwnership transfer)
		{
			var text = (string) Resolve (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (handle);
			return text;
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : NewGlobalRef (value.Handle);

		public static IntPtr NewArray<T> (T[] array) where T : IJavaObject
		{
			return array == null ? IntPtr.Zero : NewLocalRef (array.Select (e => Resolve (e.Handle)).ToArray ());
		}

		public static Array GetArray (IntPtr handle, JniHandleOwnership transfer, Type elementType)
		{
			if (handle == IntPtr.Zero)
				return null;
			var items = (object[]) Resolve (handle);
			var array = Array.CreateInstance (elementType, items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue (Java.Lang.Object.GetObject (NewLocalRef (items [i]), JniHandleOwnership.TransferLocalRef, elementType), i);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (handle);
			return array;
		}
	}
}
