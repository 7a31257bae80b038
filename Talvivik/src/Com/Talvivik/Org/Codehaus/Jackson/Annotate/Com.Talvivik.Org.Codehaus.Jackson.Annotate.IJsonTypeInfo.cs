/*
 * Binds the Java annotation JsonTypeInfo as an interface. Each of its four members maps to the
 * Java member named in its Register attribute, with the exact JNI signature. Calls are routed
 * through the handler named there on IJsonTypeInfoInvoker.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker")]
	public interface IJsonTypeInfo : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("defaultImpl", "()Ljava/lang/Class;", "GetDefaultImplHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		Java.Lang.Class DefaultImpl ();

		/// <summary>
		/// Returns the wrapper of the nested Java enum JsonTypeInfo$As, as the signature's return
		/// type says.
		/// </summary>
		[Register ("include", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$As;", "GetIncludeHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		JsonTypeInfoAs Include ();

		[Register ("property", "()Ljava/lang/String;", "GetPropertyHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		string Property ();

		[Register ("use", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$Id;", "GetUseHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeInfoInvoker, Talvivik")]
		JsonTypeInfoId Use ();

	}
}
