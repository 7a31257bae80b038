/*
 * Binds the Java annotation JsonValue, whose value member returns a Java boolean (signature ()Z)
 * as a .NET bool.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonValue", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonValueInvoker")]
	public interface IJsonValue : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonValueInvoker, Talvivik")]
		bool Value ();

	}
}
