/*
 * Lets C# code call a Java object that implements the JsonAutoDetect annotation interface through
 * IJsonAutoDetect, and lets Java call back into a managed IJsonAutoDetect. The constructor checks
 * the handle against a class reference found once for the whole type. It then keeps a global
 * reference to the object's own runtime class, which every method ID lookup uses, and Dispose
 * releases that reference. Each Java method has a pair of members. The managed caller looks up its
 * method ID on first use, calls it through JNI and wraps the returned local reference. The static
 * n_ callback, reached through a lazily built delegate, finds the managed peer without taking
 * ownership and converts the result back to a JNI value.
 */
using System;
using System.Text;
using Android.Runtime;

using Java.Lang;
using Java.Lang.Reflect;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	/// <summary>
	/// DoNotGenerateAcw tells the build not to make a Java callable wrapper for this class, so the
	/// Java side stays the existing JsonAutoDetect type.
	/// </summary>
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect", DoNotGenerateAcw=true)]
	internal class IJsonAutoDetectInvoker : Java.Lang.Object, IJsonAutoDetect {
		/// <summary>
		/// Found once when the type initializes and used only by Validate for the instance check;
		/// method lookups use the per-instance class_ref instead.
		/// </summary>
		static readonly IntPtr java_class_ref = JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect");

		/// <summary>
		/// Global reference to the wrapped object's concrete class, holding zero after Dispose;
		/// method IDs below are resolved against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Validate runs inside the base-constructor call, so a handle of the wrong type throws
		/// before the base takes ownership of it.
		/// </summary>
		public IJsonAutoDetectInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference that is only valid in the current JNI frame,
			// so it is promoted to a global one and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Hides the inherited GetObject so callers get the wrapper already typed as
		/// IJsonAutoDetect.
		/// </summary>
		public static new IJsonAutoDetect GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IJsonAutoDetect> (handle, transfer);
		}

		/// <summary>
		/// A handle whose object is not an instance of the annotation interface throws
		/// InvalidCastException, and the message names the object's actual class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new System.InvalidCastException (string .Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.talvivik.org.codehaus.jackson.annotate.JsonAutoDetect"));
			return handle;
		}

		/// <summary>
		/// The zero check and reset make a second Dispose skip DeleteGlobalRef instead of freeing
		/// the same global reference twice; base.Dispose then handles Handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Reported to the Java.Lang.Object base as the Java class and managed type this wrapper
		/// stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IJsonAutoDetectInvoker); }
		}

		/// <summary>
		/// Built on first request by the handler method below and reused after that; warning 0169
		/// about unused members is switched off around these handlers.
		/// </summary>
		static Delegate cb_creatorVisibility;
#pragma warning disable 0169
		static Delegate GetCreatorVisibilityHandler ()
		{
			if (cb_creatorVisibility == null)
				cb_creatorVisibility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreatorVisibility);
			return cb_creatorVisibility;
		}

		/// <summary>
		/// Java-to-managed path: the peer is looked up with DoNotTransfer because the Java caller
		/// still owns native__this, and the result goes back as a new local JNI handle.
		/// </summary>
		static IntPtr n_CreatorVisibility (IntPtr jnienv, IntPtr native__this)
		{
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreatorVisibility ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache, where zero means the ID has not been looked up yet.
		/// </summary>
		IntPtr id_creatorVisibility;
		public JsonAutoDetectVisibility CreatorVisibility ()
		{
			if (id_creatorVisibility == IntPtr.Zero)
				id_creatorVisibility = JNIEnv.GetMethodID (class_ref, "creatorVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			// TransferLocalRef hands the local reference from CallObjectMethod to the returned
			// wrapper, so it is not deleted here.
			return GetObject<JsonAutoDetectVisibility> (JNIEnv.CallObjectMethod (Handle, id_creatorVisibility), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_fieldVisibility;
#pragma warning disable 0169
		static Delegate GetFieldVisibilityHandler ()
		{
			if (cb_fieldVisibility == null)
				cb_fieldVisibility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FieldVisibility);
			return cb_fieldVisibility;
		}

		static IntPtr n_FieldVisibility (IntPtr jnienv, IntPtr native__this)
		{
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FieldVisibility ());
		}
#pragma warning restore 0169

		IntPtr id_fieldVisibility;
		/// <summary>
		/// Same lazy-ID and ownership pattern as CreatorVisibility, for the fieldVisibility
		/// element.
		/// </summary>
		public JsonAutoDetectVisibility FieldVisibility ()
		{
			if (id_fieldVisibility == IntPtr.Zero)
				id_fieldVisibility = JNIEnv.GetMethodID (class_ref, "fieldVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			return GetObject<JsonAutoDetectVisibility> (JNIEnv.CallObjectMethod (Handle, id_fieldVisibility), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_getterVisibility;
#pragma warning disable 0169
		static Delegate GetGetterVisibilityHandler ()
		{
			if (cb_getterVisibility == null)
				cb_getterVisibility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetterVisibility);
			return cb_getterVisibility;
		}

		static IntPtr n_GetterVisibility (IntPtr jnienv, IntPtr native__this)
		{
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetterVisibility ());
		}
#pragma warning restore 0169

		IntPtr id_getterVisibility;
		/// <summary>
		/// Same pattern, for the getterVisibility element.
		/// </summary>
		public JsonAutoDetectVisibility GetterVisibility ()
		{
			if (id_getterVisibility == IntPtr.Zero)
				id_getterVisibility = JNIEnv.GetMethodID (class_ref, "getterVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			return GetObject<JsonAutoDetectVisibility> (JNIEnv.CallObjectMethod (Handle, id_getterVisibility), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_isGetterVisibility;
#pragma warning disable 0169
		static Delegate GetIsGetterVisibilityHandler ()
		{
			if (cb_isGetterVisibility == null)
				cb_isGetterVisibility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_IsGetterVisibility);
			return cb_isGetterVisibility;
		}

		static IntPtr n_IsGetterVisibility (IntPtr jnienv, IntPtr native__this)
		{
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.IsGetterVisibility ());
		}
#pragma warning restore 0169

		IntPtr id_isGetterVisibility;
		/// <summary>
		/// Same pattern, for the isGetterVisibility element.
		/// </summary>
		public JsonAutoDetectVisibility IsGetterVisibility ()
		{
			if (id_isGetterVisibility == IntPtr.Zero)
				id_isGetterVisibility = JNIEnv.GetMethodID (class_ref, "isGetterVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			return GetObject<JsonAutoDetectVisibility> (JNIEnv.CallObjectMethod (Handle, id_isGetterVisibility), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_setterVisibility;
#pragma warning disable 0169
		static Delegate GetSetterVisibilityHandler ()
		{
			if (cb_setterVisibility == null)
				cb_setterVisibility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SetterVisibility);
			return cb_setterVisibility;
		}

		static IntPtr n_SetterVisibility (IntPtr jnienv, IntPtr native__this)
		{
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetterVisibility ());
		}
#pragma warning restore 0169

		IntPtr id_setterVisibility;
		/// <summary>
		/// Same pattern, for the setterVisibility element.
		/// </summary>
		public JsonAutoDetectVisibility SetterVisibility ()
		{
			if (id_setterVisibility == IntPtr.Zero)
				id_setterVisibility = JNIEnv.GetMethodID (class_ref, "setterVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			return GetObject<JsonAutoDetectVisibility> (JNIEnv.CallObjectMethod (Handle, id_setterVisibility), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_value;
#pragma warning disable 0169
		static Delegate GetValueHandler ()
		{
			if (cb_value == null)
				cb_value = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Value);
			return cb_value;
		}

		static IntPtr n_Value (IntPtr jnienv, IntPtr native__this)
		{
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed JsonMethod[] is copied into a new Java array, and that array's handle is
			// returned to the Java caller.
			return JNIEnv.NewArray (__this.Value ());
		}
#pragma warning restore 0169

		IntPtr id_value;
		public JsonMethod[] Value ()
		{
			if (id_value == IntPtr.Zero)
				id_value = JNIEnv.GetMethodID (class_ref, "value", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
			// The Java array returned by value() is converted into a managed JsonMethod[] element
			// by element, and the local array reference passes to GetArray.
			return (JsonMethod[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_value), JniHandleOwnership.TransferLocalRef, typeof (JsonMethod));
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
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The cast binds the call to the IAnnotation member, the interface that declares
			// annotationType.
			return JNIEnv.ToLocalJniHandle (((Java.Lang.Annotation.IAnnotation)__this).AnnotationType ());
		}
#pragma warning restore 0169

		IntPtr id_annotationType;
		public Java.Lang.Class AnnotationType ()
		{
			if (id_annotationType == IntPtr.Zero)
				id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
			return GetObject<Java.Lang.Class> (JNIEnv.CallObjectMethod (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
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
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Object obj = GetObject<Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			// The cast to IAnnotation selects the Java.Lang.Object overload of Equals rather than
			// System.Object.Equals; obj is also resolved without taking ownership.
			bool __ret = ((Java.Lang.Annotation.IAnnotation)__this).Equals (obj);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_equals_Ljava_lang_Object_;
		public bool Equals (Java.Lang.Object obj)
		{
			if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
				id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
			// obj goes over as a JValue that carries its handle; the boolean comes back directly,
			// so there is no reference to release.
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_equals_Ljava_lang_Object_, new JValue (obj));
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
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Goes through IAnnotation so the call reaches the interface's GetHashCode.
			int __ret = ((Java.Lang.Annotation.IAnnotation)__this).GetHashCode ();
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_hashCode;
		public int GetHashCode ()
		{
			if (id_hashCode == IntPtr.Zero)
				id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
			// hashCode returns a primitive int, so CallIntMethod is used and nothing needs
			// releasing.
			int __ret = JNIEnv.CallIntMethod (Handle, id_hashCode);
			return __ret;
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
			IJsonAutoDetect __this = GetObject<IJsonAutoDetect> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is turned into a new Java String whose local handle is returned
			// to the caller.
			return JNIEnv.NewString (((Java.Lang.Annotation.IAnnotation)__this).ToString ());
		}
#pragma warning restore 0169

		IntPtr id_toString;
		public string ToString ()
		{
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			// GetString reads the returned Java String into a managed string and, with
			// TransferLocalRef, frees its local reference.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}
	}
}
