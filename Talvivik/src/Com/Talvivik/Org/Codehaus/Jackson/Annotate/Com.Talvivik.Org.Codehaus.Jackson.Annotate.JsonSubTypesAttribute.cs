using System;

using Android.Runtime;
using Java.Interop;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Annotation used to indicate other types that are subtypes of annotated type (class or
	// interface), and to associated type identifiers to use for subtypes.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonSubTypes")]
	public class JsonSubTypesAttribute : System.Attribute {
		/// <summary>
		/// This type has no members. The subtype list is reached through IJsonSubTypes.Value.
		/// </summary>
		public JsonSubTypesAttribute () : base ()
		{}

	}
}
