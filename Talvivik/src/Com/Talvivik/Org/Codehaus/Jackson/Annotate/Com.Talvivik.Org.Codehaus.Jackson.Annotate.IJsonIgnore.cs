using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnore']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonIgnore", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnoreInvoker")]
	public interface IJsonIgnore : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonIgnore']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()Z", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonIgnoreInvoker, Talvivik")]
		bool Value ();

	}
}
