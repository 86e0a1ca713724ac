// Stand-in of Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): a Java class is the C# class of the same full name (any loaded assembly or "Plugins"); members are called by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
		internal readonly Type type;
		internal readonly object target;

		public AndroidJavaObject(string className, params object[] args)
		{
			type = Resolve(className);
			object[] a = Unwrap(args);
			ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | Any).FirstOrDefault(c => Fits(c.GetParameters(), a));
			if (ctor == null) throw new MissingMethodException("java: no constructor of " + className + " takes these arguments");
			target = ctor.Invoke(Convert(ctor.GetParameters(), a));
		}
		internal AndroidJavaObject(Type type, object target) { this.type = type; this.target = target; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, false, args); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, false, args)); }
		public T GetStatic<T>(string fieldName) { return Result<T>(Member(fieldName, true)); }
		/// <summary>
		/// Does nothing in this stub, whereas Unity's Dispose releases the reference to the Java
		/// object.
		/// </summary>
		public void Dispose() { }

		/// <summary>The C# class of a Java class name ("a.b.C", nested "a.b.C$D").</summary>
		internal static Type Resolve(string className)
		{
			string name = className.Replace('/', '.').Replace('$', '+');
			if (classes.TryGetValue(name, out Type t)) return t;
			t = Find(name);
			if (t == null) { try { Assembly.Load("Plugins"); } catch (Exception) { } t = Find(name); }
			// An unknown class raises TypeLoadException in this stub, where Unity reports it as an
			// AndroidJavaException.
			if (t == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
			return classes[name] = t;
		}
		static Type Find(string name) { return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null); }

		object Invoke(string name, bool isStatic, object[] args)
		{
			object[] a = Unwrap(args ?? new object[0]);
			MethodInfo m = type.GetMethods((isStatic ? BindingFlags.Static : BindingFlags.Instance) | Any)
				.FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), a));
			if (m == null) throw new MissingMethodException("java.lang.NoSuchMethodError: no method " + name + " with " + a.Length + " fitting arguments in " + type.FullName);
			// An exception thrown by the called method comes out as itself in this stub, while
			// Unity raises an AndroidJavaException for an exception on the Java side.
			try { return m.Invoke(isStatic ? null : target, Convert(m.GetParameters(), a)); }
			catch (TargetInvocationException e) { throw e.InnerException ?? e; }
		}

		object Member(string name, bool isStatic)
		{
			BindingFlags f = (isStatic ? BindingFlags.Static : BindingFlags.Instance) | Any;
			object self = isStatic ? null : target;
			FieldInfo field = type.GetField(name, f);
			if (field != null) return field.GetValue(self);
			PropertyInfo p = type.GetProperty(name, f);
			if (p == null) throw new MissingFieldException("java.lang.NoSuchFieldError: " + name + " in " + type.FullName);
			return p.GetValue(self);
		}

		static object[] Unwrap(object[] args) { return args.Select(x => x is AndroidJavaObject j ? j.target : x).ToArray(); }

		static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
			{
				Type t = ps[i].ParameterType;
				object a = args[i];
				if (a == null ? t.IsValueType : !t.IsInstanceOfType(a) && !(t.IsPrimitive && a.GetType().IsPrimitive)) return false;
			}
			return true;
		}
		static object[] Convert(ParameterInfo[] ps, object[] args)
		{
			return args.Select((a, i) => a != null && ps[i].ParameterType.IsPrimitive && a.GetType() != ps[i].ParameterType ? System.Convert.ChangeType(a, ps[i].ParameterType) : a).ToArray();
		}

		static T Result<T>(object r)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return r == null ? default(T) : (T)(object)(r as AndroidJavaObject ?? new AndroidJavaObject(r.GetType(), r));
			if (r == null) return default(T);
			if (r is T t) return t;
			return (T)System.Convert.ChangeType(r, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Resolve(className), null) { }
	}
}
