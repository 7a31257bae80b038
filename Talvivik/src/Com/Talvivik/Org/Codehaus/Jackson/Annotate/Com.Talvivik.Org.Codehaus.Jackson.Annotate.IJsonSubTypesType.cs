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
}
