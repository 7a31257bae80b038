using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonGetter']"
	[global::System.Obsolete ("This class is obsoleted in this android platform")]
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonGetter", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetterInvoker")]
	public interface IJsonGetter : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonGetter']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonGetterInvoker, Talvivik")]
		string Value ();

	}
}
