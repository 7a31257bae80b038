using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnoreType']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonIgnoreType", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnoreTypeInvoker")]
	public interface IJsonIgnoreType : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnoreType']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnoreTypeInvoker, Talvivik")]
		bool Value ();

	}
}
