using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonBackReference']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonBackReference", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReferenceInvoker")]
	public interface IJsonBackReference : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonBackReference']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonBackReferenceInvoker, Talvivik")]
		string Value ();

	}
}
