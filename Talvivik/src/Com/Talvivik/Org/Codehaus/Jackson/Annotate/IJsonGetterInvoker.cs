/*
 * Bridges a Java object that implements the JsonGetter annotation interface, whose extra member
 * value returns a string, to managed callers over JNI. Construction first checks that the handle
 * really is a JsonGetter, then stores a global reference to the object's class. Calling out, each
 * method fetches its method ID on that class once and reuses it. Calling in, each n_ callback
 * wraps the raw Java pointer without owning it and forwards to the interface member. Dispose
 * deletes the global class reference and then disposes the base object.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	[global::Android.Runtime.Register ("com/talvivik/org/codehaus/jackson/annotate/JsonGetter", DoNotGenerateAcw=true)]
	internal class IJsonGetterInvoker : global::Java.Lang.Object, global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter
	{
		/// <summary>
		/// Found with FindClass during static initialization; its only use is the instance check in
		/// Validate.
		/// </summary>
		static IntPtr java_class_ref = global::Android.Runtime.JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonGetter");
		IntPtr class_ref;
		/// <summary>
		/// A handle whose Java object is not a JsonGetter throws here, before the base class can
		/// take ownership of it.
		/// </summary>
		public IJsonGetterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference must be global so it stays valid after this JNI frame ends, and
			// the temporary local one is deleted.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		public static global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// IsInstanceOf also accepts subclasses and implementers, so any class implementing
			// JsonGetter passes the check.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.talvivik.org.codehaus.jackson.annotate.JsonGetter"));
			return handle;
		}

		/// <summary>
		/// Deletes the global reference only when one is held, then clears the field so a repeated
		/// call does nothing.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Method lookups and base-class dispatch use this per-instance class reference.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Names this invoker as the managed type that goes with ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (IJsonGetterInvoker); }
		}


			static Delegate cb_value;
#pragma warning disable 0169
			/// <summary>
			/// CreateDelegate runs only while cb_value is null; later requests return the same
			/// wrapped delegate for n_Value.
			/// </summary>
			static Delegate GetValueHandler ()
			{
				if (cb_value == null)
					cb_value = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Value);
				return cb_value;
			}

			static IntPtr n_Value (IntPtr jnienv, IntPtr native__this)
			{
				// Maps the incoming pointer to its managed object without taking ownership,
				// because the caller keeps the reference.
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed string is copied into a new Java string, and its reference goes back
				// to the Java caller.
				return JNIEnv.NewString (__this.Value ());
			}
#pragma warning restore 0169
			IntPtr id_value;
			public string Value ()
			{
				// Cached after the first lookup; "()Ljava/lang/String;" means no parameters and a
				// String result.
				if (id_value == IntPtr.Zero)
					id_value = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "value", "()Ljava/lang/String;");
				// The local reference from CallObjectMethod is read into a managed string and
				// released under TransferLocalRef.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (((global::Java.Lang.Annotation.IAnnotation) __this).AnnotationType ());
			}
#pragma warning restore 0169
			IntPtr id_annotationType;
			public global::Java.Lang.Class AnnotationType ()
			{
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				// Under TransferLocalRef the returned local Class reference becomes owned by the
				// managed Class wrapper.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The other object is wrapped without ownership, and equality is decided by the
				// managed object seen as an IAnnotation.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return ((global::Java.Lang.Annotation.IAnnotation) __this).GetHashCode ();
			}
#pragma warning restore 0169
			IntPtr id_hashCode;
			public int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				// CallIntMethod returns the Java hashCode value as is, with no reference to
				// manage.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The result of ToString on the IAnnotation view goes back to Java as a new string
				// reference.
				return JNIEnv.NewString (((global::Java.Lang.Annotation.IAnnotation) __this).ToString ());
			}
#pragma warning restore 0169
			IntPtr id_toString;
			public string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// The same conversion as in Value: the returned local string reference is read
				// into a managed string and then freed.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toString), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
	}
}
