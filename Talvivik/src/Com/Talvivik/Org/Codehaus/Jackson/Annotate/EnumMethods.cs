using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	/// <summary>
	/// Register binds this interface to the Java annotation's JNI type name, with '$' marking the
	/// nested Type class; the third argument names the invoker type that wraps Java instances, so
	/// renaming either side breaks lookup at runtime.
	/// </summary>
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonSubTypes$Type", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSubTypesTypeInvoker")]
	public interface IJsonSubTypesType : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		/// <summary>
		/// The JNI signature "()Ljava/lang/String;" must match the Java member exactly, and the
		/// handler string points at a static method on the invoker in the Talvivik assembly.
		/// </summary>
		[Register ("name", "()Ljava/lang/String;", "GetNameHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSubTypesTypeInvoker, Talvivik")]
		string Name ();

		[Register ("value", "()Ljava/lang/Class;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSubTypesTypeInvoker, Talvivik")]
		Java.Lang.Class Value ();

	}

	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker")]
	public interface IJsonTypeInfo : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("defaultImpl", "()Ljava/lang/Class;", "GetDefaultImplHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		Java.Lang.Class DefaultImpl ();

		/// <summary>
		/// The return signature names the nested Java enum JsonTypeInfo$As, which the binding
		/// surfaces as JsonTypeInfoAs; both names must stay in step with the Java type.
		/// </summary>
		[Register ("include", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$As;", "GetIncludeHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		JsonTypeInfoAs Include ();

		[Register ("property", "()Ljava/lang/String;", "GetPropertyHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		string Property ();

		[Register ("use", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$Id;", "GetUseHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		JsonTypeInfoId Use ();

	}

	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeName", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeNameInvoker")]
	public interface IJsonTypeName : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeNameInvoker, Talvivik")]
		string Value ();

	}

	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonUnwrapped", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonUnwrappedInvoker")]
	public interface IJsonUnwrapped : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		/// <summary>
		/// "()Z" is the JNI signature for a Java boolean returned with no arguments, mapped here to
		/// bool.
		/// </summary>
		[Register ("enabled", "()Z", "GetEnabledHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonUnwrappedInvoker, Talvivik")]
		bool Enabled ();

	}

	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonValue", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonValueInvoker")]
	public interface IJsonValue : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonValueInvoker, Talvivik")]
		bool Value ();

	}

	/// <summary>
	/// Obsolete only raises compiler warnings for managed callers; the Register mapping still binds
	/// the Java annotation.
	/// </summary>
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonWriteNullProperties", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonWriteNullPropertiesInvoker")]
	[Obsolete ("This class is obsoleted in this android platform")]
	public interface IJsonWriteNullProperties : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonWriteNullPropertiesInvoker, Talvivik")]
		bool Value ();

	}
}
