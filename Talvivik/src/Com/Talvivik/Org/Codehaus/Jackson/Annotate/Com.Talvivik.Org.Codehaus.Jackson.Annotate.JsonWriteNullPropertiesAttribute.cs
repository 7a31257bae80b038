using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Marker annotation that is deprecated as of Jackson 1.1, in favor of use of
	// <tt>JsonSerialize.Inclusion.NON_NULL</tt>.
	// Annotation is taken into account to see if "null valued properties" (JavaBean
	// properties that return null) should be serialized or not.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonWriteNullProperties")]
	public class JsonWriteNullPropertiesAttribute : System.Attribute {
		public JsonWriteNullPropertiesAttribute () : base ()
		{}

		/// <summary>
		/// This decides whether properties whose value is null are written at all.
		/// </summary>
		[Register ("value")]
		public bool Value {
			get;
			set;
		}
	}
}
