using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Marker annotation that indicates that the annotated method or field should be serialized
	// without any escaping. This is a work-around to allow injecting of pre-encoded content.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonRawValue")]
	public class JsonRawValueAttribute : System.Attribute {
		public JsonRawValueAttribute () : base ()
		{}

		/// <summary>
		/// When this is false, the member is serialized with normal escaping.
		/// </summary>
		[Register ("value")]
		public bool Value {
			get;
			set;
		}
	}
}
