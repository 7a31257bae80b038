/*
 * Wraps a Java object that implements the JsonBackReference annotation interface so managed code
 * can call it through JNI, and carries the reverse path for calls arriving from Java. The
 * constructor checks the handle's type and then keeps a global reference to the object's runtime
 * class. Each outgoing method looks up its method ID on that class once, caches it in a field of
 * this instance, and invokes it on Handle. Each n_ method receives raw JNI pointers, turns them
 * back into a managed object and calls the matching interface member.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	[global::Android.Runtime.Register ("com/talvivik/org/codehaus/jackson/annotate/JsonBackReference", DoNotGenerateAcw=true)]
	internal class IJsonBackReferenceInvoker : global::Java.Lang.Object, global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference
	{
		static IntPtr java_class_ref = global::Android.Runtime.JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonBackReference");
		/// <summary>
		/// Global reference to the wrapped object's own runtime class, which may be a concrete
		/// class rather than the interface itself; every method ID below is resolved against it,
		/// and it is zero after Dispose.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Validate runs as the base constructor argument, so a handle of the wrong type throws
		/// before the base object takes ownership of it under the given transfer mode.
		/// </summary>
		public IJsonBackReferenceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference, and the local copy is deleted at once
			// so it does not hold a slot in the local reference table.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		public static global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// On a mismatch the message names the instance's actual Java class next to the
			// expected annotation type, which makes a wrong cast easy to trace.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.talvivik.org.codehaus.jackson.annotate.JsonBackReference"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after deletion makes a second Dispose skip DeleteGlobalRef instead of
			// deleting the same reference twice.
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IJsonBackReferenceInvoker); }
		}


			static Delegate cb_value;
#pragma warning disable 0169
			/// <summary>
			/// Builds the JNINativeWrapper delegate around n_Value only on the first request and
			/// returns the cached one afterwards, so every Java call shares one delegate.
			/// </summary>
			static Delegate GetValueHandler ()
			{
				if (cb_value == null)
					cb_value = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Value);
				return cb_value;
			}

			static IntPtr n_Value (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer because the Java caller still owns native__this, and the wrapper
				// must not release it.
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.Value ());
			}
#pragma warning restore 0169
			IntPtr id_value;
			public string Value ()
			{
				// Resolved lazily on the first call; the signature "()Ljava/lang/String;" means no
				// arguments and a String result.
				if (id_value == IntPtr.Zero)
					id_value = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "value", "()Ljava/lang/String;");
				// CallObjectMethod yields a local reference, and TransferLocalRef lets GetString
				// convert it to a managed string and release that reference.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_value), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_annotationType;
#pragma warning disable 0169
			static Delegate GetAnnotationTypeHandler ()
			{
				if (cb_annotationType == null)
					cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
				return cb_annotationType;
			}

			static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (((global::Java.Lang.Annotation.IAnnotation) __this).AnnotationType ());
			}
#pragma warning restore 0169
			IntPtr id_annotationType;
			public global::Java.Lang.Class AnnotationType ()
			{
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				// The local Class reference is handed to the Class wrapper under TransferLocalRef,
				// so the wrapper becomes its owner.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_annotationType), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetEquals_Ljava_lang_Object_Handler ()
			{
				if (cb_equals_Ljava_lang_Object_ == null)
					cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Equals_Ljava_lang_Object_);
				return cb_equals_Ljava_lang_Object_;
			}

			static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
			{
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
				bool __ret = ((global::Java.Lang.Annotation.IAnnotation) __this).Equals (obj);
				return __ret;
			}
#pragma warning restore 0169
			IntPtr id_equals_Ljava_lang_Object_;
			public bool Equals (global::Java.Lang.Object obj)
			{
				if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
					id_equals_Ljava_lang_Object_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
				// equals(Object) takes one argument, passed as a one-element JValue array; the
				// trailing Z in the signature marks a boolean result.
				global::Android.Runtime.JValue[] __args = new global::Android.Runtime.JValue [1];
				__args [0] = new global::Android.Runtime.JValue (obj);
				bool __ret = global::Android.Runtime.JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_equals_Ljava_lang_Object_, __args);
				return __ret;
			}

			static Delegate cb_hashCode;
#pragma warning disable 0169
			static Delegate GetGetHashCodeHandler ()
			{
				if (cb_hashCode == null)
					cb_hashCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHashCode);
				return cb_hashCode;
			}

			static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return ((global::Java.Lang.Annotation.IAnnotation) __this).GetHashCode ();
			}
#pragma warning restore 0169
			IntPtr id_hashCode;
			public int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				// "()I" means no arguments and an int result, which CallIntMethod returns directly
				// with no reference to free.
				return global::Android.Runtime.JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_hashCode);
			}

			static Delegate cb_toString;
#pragma warning disable 0169
			static Delegate GetToStringHandler ()
			{
				if (cb_toString == null)
					cb_toString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToString);
				return cb_toString;
			}

			static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (((global::Java.Lang.Annotation.IAnnotation) __this).ToString ());
			}
#pragma warning restore 0169
			IntPtr id_toString;
			public string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// The local string reference returned by toString is converted and released in the
				// same way as in Value.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toString), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
	}
}
