/*
 * Binds the Java annotation JsonWriteNullProperties, whose value member returns a Java boolean as
 * a .NET bool. The interface is marked Obsolete with the message shown.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonWriteNullProperties", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonWriteNullPropertiesInvoker")]
	[Obsolete ("This class is obsoleted in this android platform")]
	public interface IJsonWriteNullProperties : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonWriteNullPropertiesInvoker, Talvivik")]
		bool Value ();

	}
}
