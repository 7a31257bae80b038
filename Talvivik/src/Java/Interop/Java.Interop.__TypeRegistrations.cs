/*
 * Registers one Java package with TypeManager together with a converter that maps a Java class
 * name in that package to its managed type. The converter builds a table of "javaName:ManagedName"
 * pairs on its first call and returns null when a name has no entry.
 */
using System;

using Android.Runtime;

namespace Java.Interop {
	class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{ "com/talvivik/org/codehaus/jackson/annotate" },
					new Converter <string, Type> [] {lookup_com_talvivik_org_codehaus_jackson_annotate_package});
		}

		static Type Lookup (string[] mappings, string javaType) {
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// A class missing from the table yields null rather than an error.
			if (t == null)
				return null;
			// With false, Type.GetType returns null instead of throwing when the managed type
			// cannot be loaded.
			return Type.GetType (t, false);
		}

		static string[] package_com_talvivik_org_codehaus_jackson_annotate_mappings;
		static Converter<string, Type> jf;

		static Type lookup_com_talvivik_org_codehaus_jackson_annotate_package (string klass)
		{
			// The mapping table is created on the first lookup and reused afterwards.
			if (package_com_talvivik_org_codehaus_jackson_annotate_mappings == null)
				package_com_talvivik_org_codehaus_jackson_annotate_mappings = new string[] {
				"com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$1:Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonAutoDetect1",
				"com/talvivik/org/codehaus/jackson/annotate/JsonAutoDetect$Visibility:Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonAutoDetectVisibility",
				"com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$As:Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonTypeInfoAs",
				"com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$Id:Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonTypeInfoId",
				"com/talvivik/org/codehaus/jackson/annotate/JsonTypeInfo$None:Com.Talvivik.Org.Codehaus.Jackson.Annotate.JsonTypeInfoNone",
			};
			return Lookup (package_com_talvivik_org_codehaus_jackson_annotate_mappings, klass);
		}
	}
}
