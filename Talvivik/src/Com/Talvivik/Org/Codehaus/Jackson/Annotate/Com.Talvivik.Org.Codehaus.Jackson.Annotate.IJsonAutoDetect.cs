using Android.Runtime;
using Java.Lang.Annotation;

namespace Com.Talvivik.Org.Codehaus.Jackson.Annotate
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']"
        [Register ("com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect", "", "Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker")]
	public interface IJsonAutoDetect : IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']/method[@name='creatorVisibility' and count(parameter)=0]"
		[Register ("creatorVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "GetCreatorVisibilityHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker, Talvivik")]
		JsonAutoDetectVisibility CreatorVisibility ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']/method[@name='fieldVisibility' and count(parameter)=0]"
		[Register ("fieldVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "GetFieldVisibilityHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker, Talvivik")]
		JsonAutoDetectVisibility FieldVisibility ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']/method[@name='getterVisibility' and count(parameter)=0]"
		[Register ("getterVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "GetGetterVisibilityHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker, Talvivik")]
		JsonAutoDetectVisibility GetterVisibility ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']/method[@name='isGetterVisibility' and count(parameter)=0]"
		[Register ("isGetterVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "GetIsGetterVisibilityHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker, Talvivik")]
		JsonAutoDetectVisibility IsGetterVisibility ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']/method[@name='setterVisibility' and count(parameter)=0]"
		[Register ("setterVisibility", "()Lcom/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility;", "GetSetterVisibilityHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker, Talvivik")]
		JsonAutoDetectVisibility SetterVisibility ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvivik.org.codehaus.jackson.annotate']/class[@name='JsonAutoDetect']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()[Lcom/talvivik/org/codehaus/jackson/annotate/JsonMethod;", "GetValueHandler:Com.Talvivik.Org.Codehaus.Jackson.Annotate.IJsonAutoDetectInvoker, Talvivik")]
		JsonMethod[] Value ();

	}
}
