using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonProperty']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonProperty", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonPropertyInvoker")]
	public interface IJsonProperty : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonProperty']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonPropertyInvoker, Talvivik")]
		string Value ();

	}
}
