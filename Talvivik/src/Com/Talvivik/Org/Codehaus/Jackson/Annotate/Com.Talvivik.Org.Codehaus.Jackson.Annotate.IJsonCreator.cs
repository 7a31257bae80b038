using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonCreator']"
	[Register ("com/talvivik/org/codehaus/jackson/annotate/JsonCreator", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonCreatorInvoker")]
	public interface IJsonCreator : IAnnotation
	{
	}
}
