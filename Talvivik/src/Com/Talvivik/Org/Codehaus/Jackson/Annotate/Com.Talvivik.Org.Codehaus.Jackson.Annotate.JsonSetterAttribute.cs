using System;

using Android.Runtime;


namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate {
	// Marker annotation similar to {@link JsonGetter}, which is used to define "setter"
	// methods, explicit mapping between methods and external property names,
	// to deal with per-class naming oddities and variations.
	//
	[global::Android.Runtime.AnnotationAttribute ("com.talvivik.org.codehaus.jackson.annotate.JsonSetter")]
	public class JsonSetterAttribute : System.Attribute {
		public JsonSetterAttribute () : base ()
		{}

		/// <summary>
		/// This is the external property name that the setter maps to.
		/// </summary>
		[Register ("value")]
		public string Value {
			get;
			set;
		}
	}
}
