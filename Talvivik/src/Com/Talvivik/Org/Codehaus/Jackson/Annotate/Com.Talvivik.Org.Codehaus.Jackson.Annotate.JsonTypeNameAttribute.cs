using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Annotation used to define logical type name to use for annotated class.
	// Type name is usually accessible and used for 
	// serialization (and sometimes deserialization).
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonTypeName")]
	public class JsonTypeNameAttribute : System.Attribute {
		public JsonTypeNameAttribute () : base ()
		{}

		/// <summary>
		/// When left empty, the logical type name is taken from the class.
		/// </summary>
		[Register ("value")]
		public string Value {
			get;
			set;
		}
	}
}
