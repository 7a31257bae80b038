using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Annotation used for configuring details of if and how type information is
	// used with JSON serialization and deserialization, to preserve information
	// about actual class of Object instances.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonTypeInfo")]
	public class JsonTypeInfoAttribute : System.Attribute {
		public JsonTypeInfoAttribute () : base ()
		{}

		//
		// Name of property that contains type information, if included as
		// JsonTypeInfo.As.PROPERTY (used for all other inclusion mechanisms).
		//
		[Register ("property")]
		public string Property {
			get;
			set;
		}

		//
		// Default class used if type id data (usually type name) does not give
		// name.
		//
		[Register ("defaultImpl")]
		public Java.Lang.Class DefaultImpl {
			get;
			set;
		}
	}
}
