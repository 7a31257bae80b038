using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnoreProperties']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonIgnoreProperties", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnorePropertiesInvoker")]
	public interface IJsonIgnoreProperties : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnoreProperties']/method[@name='ignoreUnknown' and count(parameter)=0]"
		[Register ("ignoreUnknown", "()Z", "GetIgnoreUnknownHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnorePropertiesInvoker, Talvivik")]
		bool IgnoreUnknown ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnoreProperties']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()[Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnorePropertiesInvoker, Talvivik")]
		string[] Value ();

	}
}
