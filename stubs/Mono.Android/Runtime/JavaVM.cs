// Stand-in for the Java side of an Android device: Java classes found by name, their objects,
// arrays and enums. JNIEnv reaches these through handles; the device's SDK classes register here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
	/// <summary>A Java method body: the receiver (null for a static call) and the arguments.</summary>
	public delegate object JavaMethod (object self, object[] args);

	public class JavaClass
	{
		readonly Dictionary<string, JavaMethod> methods = new Dictionary<string, JavaMethod> ();

		public JavaClass (string name, JavaClass super, params string[] interfaces)
		{
			Name = name;
			Super = super;
			Interfaces = interfaces;
		}

		public string Name { get; }
		public JavaClass Super { get; }
		public string[] Interfaces { get; }
		public Dictionary<string, object> StaticFields { get; } = new Dictionary<string, object> ();

		/// <summary>Annotation types answer each of their members from the object's fields.</summary>
		public bool IsAnnotation { get; set; }

		public void Method (string name, string signature, JavaMethod body)
		{
			methods [name + signature] = body;
		}

		public JavaMethod FindMethod (string name, string signature)
		{
			for (var c = this; c != null; c = c.Super)
				if (c.methods.TryGetValue (name + signature, out var body))
					return body;
			if (IsAnnotation && signature.StartsWith ("()"))
				return (self, args) => ((JavaObject) self).Fields [name];
			return null;
		}

		public bool IsAssignableTo (string name)
		{
			for (var c = this; c != null; c = c.Super)
				if (c.Name == name || c.Interfaces.Contains (name))
					return true;
			return false;
		}
	}

	public class JavaObject
	{
		public JavaObject (JavaClass javaClass)
		{
			Class = javaClass;
		}

		public JavaClass Class { get; }
		public Dictionary<string, object> Fields { get; } = new Dictionary<string, object> ();

		/// <summary>Native state of a library object, such as the entries of a java.util.HashMap.</summary>
		public object Payload { get; set; }

		public override string ToString ()
		{
			var toString = Class.FindMethod ("toString", "()Ljava/lang/String;");
			return (string) toString (this, new object [0]);
		}
	}

	public static class JavaVM
	{
		static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass> ();

		static JavaVM ()
		{
			var obj = Define ("java/lang/Object", null);
			obj.Method ("equals", "(Ljava/lang/Object;)Z", (self, args) => ReferenceEquals (self, args [0]));
			obj.Method ("hashCode", "()I", (self, args) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (self));
			// Java's Object.toString adds "@" and the hex hash code; this stub gives only the
			// dotted class name.
			obj.Method ("toString", "()Ljava/lang/String;", (self, args) => ((JavaObject) self).Class.Name.Replace ('/', '.'));
			var en = Define ("java/lang/Enum", obj);
			en.Method ("name", "()Ljava/lang/String;", (self, args) => ((JavaObject) self).Fields ["name"]);
			en.Method ("ordinal", "()I", (self, args) => ((JavaObject) self).Fields ["ordinal"]);
			en.Method ("toString", "()Ljava/lang/String;", (self, args) => ((JavaObject) self).Fields ["name"]);
			Define ("java/lang/String", obj);
			Define ("java/lang/Class", obj);
			Define ("java/util/HashMap", obj, "java/util/Map");
			Device.TalvivikSdk.Define ();
		}

		public static JavaClass Define (string name, JavaClass super, params string[] interfaces)
		{
			lock (classes)
				return classes [name] = new JavaClass (name, super, interfaces);
		}

		public static JavaClass FindClass (string name)
		{
			lock (classes) {
				if (classes.TryGetValue (name, out var found))
					return found;
			}
			throw new InvalidOperationException ("java.lang.NoClassDefFoundError: " + name);
		}

		/// <summary>A Java enum: a constant per name in static fields, values() and valueOf().</summary>
		public static JavaClass DefineEnum (string name, params string[] constants)
		{
			var type = Define (name, FindClass ("java/lang/Enum"));
			var values = new object [constants.Length];
			for (int i = 0; i < constants.Length; i++) {
				var constant = new JavaObject (type);
				constant.Fields ["name"] = constants [i];
				constant.Fields ["ordinal"] = i;
				type.StaticFields [constants [i]] = values [i] = constant;
			}
			type.Method ("values", "()[L" + name + ";", (self, args) => values.Clone ());
			type.Method ("valueOf", "(Ljava/lang/String;)L" + name + ";", (self, args) => {
				int index = Array.IndexOf (constants, (string) args [0]);
				if (index < 0)
					throw new ArgumentException ("No enum constant " + name.Replace ('/', '.') + "." + args [0]);
				return values [index];
			});
			return type;
		}

		public static object EnumConstant (string enumClass, string name)
		{
			return FindClass (enumClass).StaticFields [name];
		}

		/// <summary>Calls a Java method on a Java object, or on a managed peer through its [Register]ed method.</summary>
		public static object Invoke (object target, string name, string signature, params object[] args)
		{
			if (target is Java.Lang.Object peer)
				return InvokePeer (peer, name, signature, args);
			var type = target as JavaClass ?? ClassOf (target);
			var body = type.FindMethod (name, signature)
				?? throw new InvalidOperationException ("java.lang.NoSuchMethodError: " + type.Name + "." + name + signature);
			return body (target is JavaClass ? null : target, args);
		}

		internal static JavaClass ClassOf (object target)
		{
			switch (target) {
			case JavaObject o:
				return o.Class;
			case string _:
				return FindClass ("java/lang/String");
			case JavaClass _:
				return FindClass ("java/lang/Class");
			default:
				return FindClass ("java/lang/Object");
			}
		}

		/// <summary>The Java names a managed peer answers to: [Register] on its classes and interfaces.</summary>
		internal static IEnumerable<string> JavaNames (Type type)
		{
			return type.GetInterfaces ().Concat (Ancestors (type))
				.Select (t => t.GetCustomAttributes (typeof (RegisterAttribute), false).Cast<RegisterAttribute> ().FirstOrDefault ()?.Name)
				.Where (n => n != null);
		}

		static IEnumerable<Type> Ancestors (Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
				yield return t;
		}

		static object InvokePeer (Java.Lang.Object peer, string name, string signature, object[] args)
		{
			var method = peer.GetType ().GetInterfaces ().Concat (Ancestors (peer.GetType ()))
				.SelectMany (t => t.GetMethods (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				.FirstOrDefault (m => m.GetCustomAttributes (typeof (RegisterAttribute), false).Cast<RegisterAttribute> ()
					.Any (r => r.Name == name && r.Signature == signature))
				?? throw new InvalidOperationException ("java.lang.AbstractMethodError: " + peer.GetType () + "." + name + signature);
			var parameters = method.GetParameters ();
			var managed = new object [args.Length];
			for (int i = 0; i < args.Length; i++) {
				var type = parameters [i].ParameterType;
				managed [i] = typeof (IJavaObject).IsAssignableFrom (type)
					? Java.Lang.Object.GetObject (JNIEnv.NewLocalRef (args [i]), JniHandleOwnership.TransferLocalRef, type)
					: args [i];
			}
			var result = method.Invoke (peer, managed);
			return result is IJavaObject javaObject ? JNIEnv.Resolve (javaObject.Handle) : result;
		}
	}
}
