/*
 * Binds the Java annotation JsonTypeName, whose one member, value, returns a string through the
 * handler on IJsonTypeNameInvoker.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonTypeName", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeNameInvoker")]
	public interface IJsonTypeName : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonTypeNameInvoker, Talvivik")]
		string Value ();

	}
}
