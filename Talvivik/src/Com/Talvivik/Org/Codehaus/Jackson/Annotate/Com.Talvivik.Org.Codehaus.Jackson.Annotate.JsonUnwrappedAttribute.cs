using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Marker annotation that can be used to define that a bean property is
	// "unwrapped" during serialization. The second part ("wrapping") must use
	// custom serializer implementation.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonUnwrapped")]
	public class JsonUnwrappedAttribute : System.Attribute {
		public JsonUnwrappedAttribute () : base ()
		{}

		/// <summary>
		/// Setting this to false turns unwrapping off for the member.
		/// </summary>
		[Register ("enabled")]
		public bool Enabled {
			get;
			set;
		}
	}
}
