/*
 * Wraps a Java enum so that C# code can read and write its constants and call its static valueOf
 * and values methods. Every member goes through JNI against the class handle that class_ref
 * resolves. Each JNI field or method id is looked up on first use and then kept in a static IntPtr
 * for reuse. Local JNI references created on the way are either passed to a managed wrapper
 * through TransferLocalRef or deleted right after the call, so repeated access does not pile up
 * references.
 */
using System;

using Android.Runtime;
using Java.Interop;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Annotation that can be used to define which method kinds auto-detection should occur for
	// Can be used with classes, and select which type of methods can be auto-detected
	// for that type only (either base class, or specific derived class)
	//
	// Note that the values given here can be further modified using
	// {@link JsonIgnore} and {@link JsonProperty}; however, these only modify it and
	// can not be used toauto-detect additional items.
	//
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonMethod", DoNotGenerateAcw=true)]
	public sealed class JsonMethod : Java.Lang.Enum {
		// Method that matches all kinds of methods JsonMethod.Field, JsonMethod.Getter, JsonMethod.IsGetter, JsonMethod.Setter and JsonMethod.Creator.
		//
		[Register ("ALL")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod All {
			get {
				// IntPtr.Zero marks an id that has not been looked up yet. The first access
				// resolves "ALL" with the enum's own type signature, and later accesses reuse the
				// cached id.
				if (ALL_jfieldId == IntPtr.Zero)
					ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				// GetStaticObjectField returns a fresh local reference to the Java enum instance.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALL_jfieldId);
				// TransferLocalRef hands that local reference to GetObject, which takes ownership
				// of it. The getter therefore does no cleanup of its own, unlike the setter below.
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (ALL_jfieldId == IntPtr.Zero)
					ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				// The cast lets ToLocalJniHandle take the Java handle behind the managed wrapper
				// and produce a new local reference that JNI can store.
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, ALL_jfieldId, local_value);
				// The field now holds its own reference to the object, so the temporary local
				// reference is released here instead of staying alive until the native frame ends.
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		/// <summary>
		/// Creator exposes the Java CREATOR constant through the same lazy-id getter and the same
		/// setter pattern as All.
		/// </summary>
		[Register ("CREATOR")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod Creator {
			get {
				if (CREATOR_jfieldId == IntPtr.Zero)
					CREATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CREATOR", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CREATOR_jfieldId);
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (CREATOR_jfieldId == IntPtr.Zero)
					CREATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CREATOR", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, CREATOR_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		// Method that matches specifically only field introspection
		[Register ("FIELD")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod Field {
			get {
				if (FIELD_jfieldId == IntPtr.Zero)
					FIELD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FIELD", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FIELD_jfieldId);
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (FIELD_jfieldId == IntPtr.Zero)
					FIELD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FIELD", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, FIELD_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		// Method that matches specifically only "regular" getter introspection
		[Register ("GETTER")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod Getter {
			get {
				if (GETTER_jfieldId == IntPtr.Zero)
					GETTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GETTER", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GETTER_jfieldId);
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (GETTER_jfieldId == IntPtr.Zero)
					GETTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GETTER", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, GETTER_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		// Method that matches specifically only "is getter" introspection
		[Register ("IS_GETTER")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod IsGetter {
			get {
				if (IS_GETTER_jfieldId == IntPtr.Zero)
					IS_GETTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IS_GETTER", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IS_GETTER_jfieldId);
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (IS_GETTER_jfieldId == IntPtr.Zero)
					IS_GETTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IS_GETTER", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, IS_GETTER_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		// Method that matches no methods; used to indicate that auto-detection
		// for this type should NOT be done; even if super type would indicate
		// otherwise.
		//
		[Register ("NONE")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod None {
			get {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, NONE_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		// Method that matches specifically only "setter" introspection
		[Register ("SETTER")]
		public static Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod Setter {
			get {
				if (SETTER_jfieldId == IntPtr.Zero)
					SETTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTER", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SETTER_jfieldId);
				return Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			set {
				if (SETTER_jfieldId == IntPtr.Zero)
					SETTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SETTER", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle ( ((global::Android.Runtime.IJavaObject) value));
				JNIEnv.SetStaticField (class_ref, SETTER_jfieldId, local_value);
				JNIEnv.DeleteLocalRef (local_value);
				}
		}

		/// <summary>
		/// Every JNI call in this class resolves the Java class through this property. FindClass is
		/// passed java_class_handle by ref, so it can store the handle it finds there and reuse it
		/// on later calls.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonMethod", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// which managed type this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (JsonMethod); }
		}

		/// <summary>
		/// Cached global class handle written by FindClass through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// One cached static field id per enum constant, each starting at IntPtr.Zero until its
		/// property is first used.
		/// </summary>
		static IntPtr ALL_jfieldId;
		static IntPtr CREATOR_jfieldId;
		static IntPtr FIELD_jfieldId;
		static IntPtr GETTER_jfieldId;
		static IntPtr IS_GETTER_jfieldId;
		static IntPtr NONE_jfieldId;
		static IntPtr SETTER_jfieldId;

		/// <summary>
		/// Wraps an existing Java enum instance. GetObject reaches this constructor when it
		/// materialises a constant, and transfer states who owns javaReference.
		/// </summary>
		internal JsonMethod (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached JNI method id for valueOf, filled on the first call.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonMethod']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;", "")]
		public static unsafe Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
			// The managed string is copied into a new Java string. Its local reference must
			// outlive the call that follows.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The returned local reference is transferred to the wrapper, as in the property
			// getters.
			Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod __ret = Java.Lang.Object.GetObject<Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releases the argument string only after valueOf has returned, since Java needed it
			// during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static IntPtr id_values;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonMethod']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;", "")]
		public static unsafe Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonMethod[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;");
			// GetArray converts the returned Java array into a managed JsonMethod[].
			// TransferLocalRef lets it take over the array reference, so no separate
			// DeleteLocalRef is needed.
			return (JsonMethod[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (JsonMethod));
		}
	}
}
