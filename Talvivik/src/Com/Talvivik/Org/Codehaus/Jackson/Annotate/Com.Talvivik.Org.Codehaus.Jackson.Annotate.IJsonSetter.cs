using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonSetter']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonSetter", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSetterInvoker")]
	public interface IJsonSetter : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonSetter']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSetterInvoker, Talvivik")]
		string Value ();

	}
}
