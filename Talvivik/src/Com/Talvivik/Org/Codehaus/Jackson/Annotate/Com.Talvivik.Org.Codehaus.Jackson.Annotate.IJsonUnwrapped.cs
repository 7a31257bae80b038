/*
 * Binds the Java annotation JsonUnwrapped; its member enabled returns a Java boolean (signature
 * ()Z) as a .NET bool.
 */
using System;
using Android.Runtime;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonUnwrapped", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonUnwrappedInvoker")]
	public interface IJsonUnwrapped : Java.Lang.Annotation.IAnnotation, IJavaObject, IDisposable {

		[Register ("enabled", "()Z", "GetEnabledHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonUnwrappedInvoker, Talvivik")]
		bool Enabled ();

	}
}
