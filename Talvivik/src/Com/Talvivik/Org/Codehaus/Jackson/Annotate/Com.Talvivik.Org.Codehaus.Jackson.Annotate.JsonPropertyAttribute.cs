using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Marker annotation that can be used to define a non-static, public field as class member,
	// to be recognized as "virtual" property in similar way as if it was a regular getter/setter
	// pair (or just getter).
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonProperty")]
	public class JsonPropertyAttribute : System.Attribute {
		/// <summary>
		/// This is a managed mirror of the Java annotation named in AnnotationAttribute. It carries
		/// values only and has no behaviour of its own.
		/// </summary>
		public JsonPropertyAttribute () : base ()
		{}

		//
		// If the property is to be recognized as property (uncluding additional visibility
		// changes possibly made using JsonAutoDetect}, what should it's
		// name be? If not specified, defaults to field or method name.
		//
		[Register ("value")]
		public string Value {
			get;
			set;
		}
	}
}
