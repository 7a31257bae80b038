/*
 * Gives C# access to the constants and methods of the Java enum JsonAutoDetect$Visibility. Each
 * constant is a static property that reads or writes the matching static field of the Java class.
 * Field and method IDs are looked up on first use and cached in static fields, and they all
 * resolve against class_ref. class_ref finds the Java class once and keeps it in
 * java_class_handle. Getters wrap a freshly fetched reference on every read. IsVisible calls an
 * instance method on one constant, and ValueOf and Values call the class's static methods.
 */
using System;
using Android.Runtime;
using Java.Lang.Reflect;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility", DoNotGenerateAcw=true)]
	public sealed class JsonAutoDetectVisibility : Java.Lang.Enum
	{

		/// <summary>
		/// Zero until the first get or set of Any; both accessors share it, so whichever runs first
		/// does the lookup.
		/// </summary>
		static IntPtr ANY_jfieldId;

		[Register ("ANY")]
		public static JsonAutoDetectVisibility Any {
			get {
				if (ANY_jfieldId == IntPtr.Zero)
					ANY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANY", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				// Each read fetches the field again and wraps it with TransferLocalRef, so the
				// returned wrapper owns that local reference.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ANY_jfieldId);
				return GetObject<JsonAutoDetectVisibility> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ANY_jfieldId == IntPtr.Zero)
					ANY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANY", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				// The field keeps its own reference to the stored object, so the temporary local
				// handle made for value is deleted right after SetStaticField.
				IntPtr __arg = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, ANY_jfieldId, __arg);
				JNIEnv.DeleteLocalRef (__arg);
			}
		}
		static IntPtr DEFAULT_jfieldId;

		[Register ("DEFAULT")]
		public static JsonAutoDetectVisibility Default {
			get {
				if (DEFAULT_jfieldId == IntPtr.Zero)
					DEFAULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEFAULT_jfieldId);
				return GetObject<JsonAutoDetectVisibility> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DEFAULT_jfieldId == IntPtr.Zero)
					DEFAULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __arg = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DEFAULT_jfieldId, __arg);
				JNIEnv.DeleteLocalRef (__arg);
			}
		}
		/// <summary>
		/// Cached field ID for NONE, filled on first use by either accessor, like ANY's.
		/// </summary>
		static IntPtr NONE_jfieldId;

		[Register ("NONE")]
		public static JsonAutoDetectVisibility None {
			get {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
				return GetObject<JsonAutoDetectVisibility> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NONE_jfieldId == IntPtr.Zero)
					NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __arg = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NONE_jfieldId, __arg);
				JNIEnv.DeleteLocalRef (__arg);
			}
		}
		/// <summary>
		/// Cached field ID for NON_PRIVATE, same lazy pattern.
		/// </summary>
		static IntPtr NON_PRIVATE_jfieldId;

		[Register ("NON_PRIVATE")]
		public static JsonAutoDetectVisibility NonPrivate {
			get {
				if (NON_PRIVATE_jfieldId == IntPtr.Zero)
					NON_PRIVATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NON_PRIVATE", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NON_PRIVATE_jfieldId);
				return GetObject<JsonAutoDetectVisibility> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NON_PRIVATE_jfieldId == IntPtr.Zero)
					NON_PRIVATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NON_PRIVATE", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __arg = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NON_PRIVATE_jfieldId, __arg);
				JNIEnv.DeleteLocalRef (__arg);
			}
		}
		static IntPtr PROTECTED_AND_PUBLIC_jfieldId;

		[Register ("PROTECTED_AND_PUBLIC")]
		public static JsonAutoDetectVisibility ProtectedAndPublic {
			get {
				if (PROTECTED_AND_PUBLIC_jfieldId == IntPtr.Zero)
					PROTECTED_AND_PUBLIC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PROTECTED_AND_PUBLIC", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PROTECTED_AND_PUBLIC_jfieldId);
				return GetObject<JsonAutoDetectVisibility> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PROTECTED_AND_PUBLIC_jfieldId == IntPtr.Zero)
					PROTECTED_AND_PUBLIC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PROTECTED_AND_PUBLIC", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __arg = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PROTECTED_AND_PUBLIC_jfieldId, __arg);
				JNIEnv.DeleteLocalRef (__arg);
			}
		}
		/// <summary>
		/// Cached field ID for PUBLIC_ONLY, same lazy pattern.
		/// </summary>
		static IntPtr PUBLIC_ONLY_jfieldId;

		[Register ("PUBLIC_ONLY")]
		public static JsonAutoDetectVisibility PublicOnly {
			get {
				if (PUBLIC_ONLY_jfieldId == IntPtr.Zero)
					PUBLIC_ONLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PUBLIC_ONLY", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PUBLIC_ONLY_jfieldId);
				return GetObject<JsonAutoDetectVisibility> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (PUBLIC_ONLY_jfieldId == IntPtr.Zero)
					PUBLIC_ONLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PUBLIC_ONLY", "Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
				IntPtr __arg = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, PUBLIC_ONLY_jfieldId, __arg);
				JNIEnv.DeleteLocalRef (__arg);
			}
		}

		/// <summary>
		/// Passed by ref to FindClass, which can store the class handle it finds here and return it
		/// on later reads of class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility", ref java_class_handle);
			}
		}

		/// <summary>
		/// class_ref and the managed type are reported to the Java.Lang.Enum base as the pair this
		/// wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (JsonAutoDetectVisibility); }
		}

		/// <summary>
		/// Instances come from GetObject wrapping existing Java handles, and the transfer value
		/// tells the base whether it now owns javaReference.
		/// </summary>
		internal JsonAutoDetectVisibility (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_isVisible_Ljava_lang_reflect_Member_;
		[Register ("isVisible", "(Ljava/lang/reflect/Member;)Z", "")]
		public bool IsVisible (IMember p0)
		{
			if (id_isVisible_Ljava_lang_reflect_Member_ == IntPtr.Zero)
				id_isVisible_Ljava_lang_reflect_Member_ = JNIEnv.GetMethodID (class_ref, "isVisible", "(Ljava/lang/reflect/Member;)Z");

			// The member is passed as a JValue holding its handle; the boolean result needs no
			// release.
			var __result = JNIEnv.CallBooleanMethod (Handle, id_isVisible_Ljava_lang_reflect_Member_, new JValue (p0));
			return __result;
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "")]
		public static unsafe JsonAutoDetectVisibility ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			// valueOf takes a Java String, so a local one is made for p0 and deleted once the call
			// returns; for example, ValueOf("PUBLIC_ONLY") yields the same constant PublicOnly
			// reads.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JsonAutoDetectVisibility __result = GetObject<JsonAutoDetectVisibility> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __result;
		}

		static IntPtr id_values;
		[Register ("values", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "")]
		public static unsafe JsonAutoDetectVisibility[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;");
			// values() returns a new Java array, which GetArray copies into a managed array of
			// wrappers while taking over its local reference.
			return (JsonAutoDetectVisibility[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (JsonAutoDetectVisibility));
		}

	}
}
