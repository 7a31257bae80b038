using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonRawValue']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonRawValue", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonRawValueInvoker")]
	public interface IJsonRawValue : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonRawValue']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonRawValueInvoker, Talvivik")]
		bool Value ();

	}
}
