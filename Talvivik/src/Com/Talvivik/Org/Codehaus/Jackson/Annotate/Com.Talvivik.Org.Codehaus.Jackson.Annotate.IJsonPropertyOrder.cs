using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonPropertyOrder']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonPropertyOrder", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonPropertyOrderInvoker")]
	public interface IJsonPropertyOrder : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonPropertyOrder']/method[@name='alphabetic' and count(parameter)=0]"
		[Register ("alphabetic", "()Z", "GetAlphabeticHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonPropertyOrderInvoker, Talvivik")]
		bool Alphabetic ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonPropertyOrder']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()[Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonPropertyOrderInvoker, Talvivik")]
		string[] Value ();

	}
}
