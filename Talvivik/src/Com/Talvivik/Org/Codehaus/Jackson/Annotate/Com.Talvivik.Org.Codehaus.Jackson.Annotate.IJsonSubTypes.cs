using System;

using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonSubTypes']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonSubTypes", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSubTypesInvoker")]
	public interface IJsonSubTypes : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonSubTypes']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonSubTypes$Type;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonSubTypesInvoker, Talvivik")]
		IJsonSubTypesType[] Value ();

	}
}
