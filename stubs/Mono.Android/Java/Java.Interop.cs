// Stand-in for Xamarin.Android's Java.Interop helpers: the Java-to-managed type registry that each
// binding assembly's __TypeRegistrations feeds, and the shared-listener event plumbing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Java.Interop
{
	public static class TypeManager
	{
		static readonly Dictionary<string, List<Converter<string, Type>>> packages = new Dictionary<string, List<Converter<string, Type>>> ();
		static readonly HashSet<Assembly> registered = new HashSet<Assembly> ();

		public static void RegisterPackages (string[] packageNames, Converter<string, Type>[] lookups)
		{
			lock (packages)
				for (int i = 0; i < packageNames.Length; i++) {
					if (!packages.TryGetValue (packageNames [i], out var list))
						packages [packageNames [i]] = list = new List<Converter<string, Type>> ();
					list.Add (lookups [i]);
				}
		}

		/// <summary>The managed name of a "java/Name:Managed.Name" entry, or null.</summary>
		public static string LookupTypeMapping (string[] mappings, string javaType)
		{
			foreach (var mapping in mappings)
				if (mapping.StartsWith (javaType + ":", StringComparison.Ordinal))
					return mapping.Substring (javaType.Length + 1);
			return null;
		}

		/// <summary>As the runtime does at start: each loaded binding assembly registers its packages once.</summary>
		internal static Type GetJavaToManagedType (string javaClass)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
				lock (registered)
					if (!registered.Add (assembly))
						continue;
				assembly.GetType ("Java.Interop.__TypeRegistrations")
					?.GetMethod ("RegisterPackages", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke (null, null);
			}
			var package = javaClass.Substring (0, Math.Max (0, javaClass.LastIndexOf ('/')));
			List<Converter<string, Type>> lookups;
			lock (packages)
				if (!packages.TryGetValue (package, out lookups))
					return null;
			foreach (var lookup in lookups) {
				var type = lookup (javaClass);
				if (type != null)
					return type;
			}
			return null;
		}
	}

	public static class EventHelper
	{
		/// <summary>Creates the shared implementor and hands it to Java on the first handler.</summary>
		public static void AddEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor> creator,
			Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var current = implementor?.Target as TImplementor;
			if (current == null) {
				current = creator ();
				implementor = new WeakReference (current, true);
				setListener (current);
			}
			add (current);
		}

		/// <summary>Takes the handler off; with none left, Java's listener is unset and the implementor dropped.</summary>
		public static void RemoveEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor, bool> empty,
			Action<TInterface> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var current = implementor?.Target as TImplementor;
			if (current == null)
				return;
			remove (current);
			if (empty (current)) {
				unsetListener (current);
				current.Dispose ();
				implementor = null;
			}
		}
	}
}
