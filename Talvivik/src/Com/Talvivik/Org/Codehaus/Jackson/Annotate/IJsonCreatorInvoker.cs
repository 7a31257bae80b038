/*
 * Lets managed code use a Java object implementing the JsonCreator annotation interface, which
 * exposes only the four annotation members annotationType, equals, hashCode and toString. The
 * constructor validates the handle and pins the object's runtime class with a global reference.
 * Outgoing methods resolve and cache their method IDs on that class the first time they run. The
 * static n_ methods take the opposite path, mapping a Java call onto the managed object. Dispose
 * gives the class reference back.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	[global::Android.Runtime.Register ("com/talvivik/org/codehaus/jackson/annotate/JsonCreator", DoNotGenerateAcw=true)]
	internal class IJsonCreatorInvoker : global::Java.Lang.Object, global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator
	{
		/// <summary>
		/// Resolved once per type, when the class is first used, and shared by every instance for
		/// the type check in Validate.
		/// </summary>
		static IntPtr java_class_ref = global::Android.Runtime.JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonCreator");
		IntPtr class_ref;
		/// <summary>
		/// The type check has to happen inside the base call, before the base constructor adopts
		/// the handle.
		/// </summary>
		public IJsonCreatorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is released right after it is made global, so only the
			// global one outlives this constructor.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		public static global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator> (handle, transfer);
		}

		/// <summary>
		/// Accepts any object whose class is an instance of JsonCreator; any other object raises
		/// InvalidCastException.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.talvivik.org.codehaus.jackson.annotate.JsonCreator"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the global class reference before the base class disposes the object handle
			// itself.
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Gives the base class the class reference that method lookups use.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IJsonCreatorInvoker); }
		}


			static Delegate cb_annotationType;
#pragma warning disable 0169
			/// <summary>
			/// Lazily wraps n_AnnotationType once and reuses the cached delegate on later requests.
			/// </summary>
			static Delegate GetAnnotationTypeHandler ()
			{
				if (cb_annotationType == null)
					cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
				return cb_annotationType;
			}

			static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
			{
				// Ownership of native__this stays with the Java caller, hence DoNotTransfer.
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (((global::Java.Lang.Annotation.IAnnotation) __this).AnnotationType ());
			}
#pragma warning restore 0169
			IntPtr id_annotationType;
			public global::Java.Lang.Class AnnotationType ()
			{
				// The method ID is cached per instance because class_ref, the class it is looked
				// up on, is also per instance.
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				// The Class result comes back as a local reference owned by the new wrapper.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
				// The managed obj is wrapped in a JValue so it can be passed as the single JNI
				// argument.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return ((global::Java.Lang.Annotation.IAnnotation) __this).GetHashCode ();
			}
#pragma warning restore 0169
			IntPtr id_hashCode;
			public int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				// hashCode returns a primitive int, so no JNI reference is created or released.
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
				global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator __this = global::Java.Lang.Object.GetObject<global::Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (((global::Java.Lang.Annotation.IAnnotation) __this).ToString ());
			}
#pragma warning restore 0169
			IntPtr id_toString;
			public string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// GetString with TransferLocalRef turns the returned java.lang.String into a
				// managed string and frees its local reference.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toString), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
	}
}
