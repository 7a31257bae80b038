using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Marker annotation that indicates that annotated method is to be used as the
	// "value instance" of serialization; serialized using method return value
	// annotation is used with. Implications for deserialization (mapping from JSON to Objects)
	// dependon form of object.
	//
	// Annotation has only one optional property ("enabled") which can be used to enable/disable
	// feature (mostly useful when feature is to be disabled); this is usefult for dynamic
	// overrides.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonValue")]
	public class JsonValueAttribute : System.Attribute {
		public JsonValueAttribute () : base ()
		{}

		/// <summary>
		/// This is the single "enabled" switch described above. Setting it to false disables the
		/// value-method behaviour, which is useful for overrides.
		/// </summary>
		[Register ("value")]
		public bool Value {
			get;
			set;
		}
	}
}
