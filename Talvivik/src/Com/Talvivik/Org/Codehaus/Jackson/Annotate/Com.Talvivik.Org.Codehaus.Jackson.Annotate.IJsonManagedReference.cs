using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonManagedReference']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonManagedReference", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonManagedReferenceInvoker")]
	public interface IJsonManagedReference : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonManagedReference']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonManagedReferenceInvoker, Talvivik")]
		string Value ();

	}
}
