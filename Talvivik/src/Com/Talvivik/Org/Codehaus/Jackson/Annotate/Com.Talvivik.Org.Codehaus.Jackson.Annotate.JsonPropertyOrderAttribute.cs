using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Annotation used for configuring ordering of properties for purpose of
	// serialization (writing out as JSON). Ordering may be defined for all
	// properties of a Bean (when annotating for
	// class), or just for subset of properties (via annotating fields
	// and/or methods).
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonPropertyOrder")]
	public class JsonPropertyOrderAttribute : System.Attribute {
		public JsonPropertyOrderAttribute () : base ()
		{}

		//
		// Specific ordering of properties.
		//
		[Register ("value")]
		public string[] Value {
			get;
			set;
		}

		//
		// Whether properties should be ordered using standard Java
		// <code>Properties.compareTo(String)</code> or not (true means "yes",
		// false "no" -- use default orderings, which may or may not be sorted;
		// usually order properties are detected in may be seen as more or less
		// random)
		//
		[Register ("alphabetic")]
		public bool Alphabetic {
			get;
			set;
		}
	}
}
