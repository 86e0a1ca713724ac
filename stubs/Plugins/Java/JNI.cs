// Stand-in of the JNI wrapper classes JNI and JavaVM (Unity's old Android plug-in example) as Download.cs
// calls them: a Java class name (a/b/C) resolves to the C# class of the same full name (a.b.C) in any
// loaded assembly, objects and strings are kept behind IntPtr handles, and fields and methods are found
// by name (and argument count) and reached through reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

public static class JNI
{
	static readonly Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
	static readonly List<KeyValuePair<Type, string>> ids = new List<KeyValuePair<Type, string>> { default(KeyValuePair<Type, string>) };
	static long next = 1;

	static IntPtr Handle(object o)
	{
		if (o == null) return IntPtr.Zero;
		IntPtr h = new IntPtr(next++);
		handles[h] = o;
		return h;
	}

	static object Target(IntPtr h) { return h == IntPtr.Zero ? null : handles[h]; }

	static int Id(IntPtr clazz, string name)
	{
		ids.Add(new KeyValuePair<Type, string>((Type)Target(clazz), name));
		return ids.Count - 1;
	}

	public static IntPtr FindClass(string name)
	{
		string full = name.Replace('/', '.');
		Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full)).FirstOrDefault(t => t != null);
		return Handle(type);
	}

	public static int GetStaticFieldID(IntPtr clazz, string name, string sig) { return Id(clazz, name); }

	public static IntPtr GetStaticObjectField(IntPtr clazz, int fieldID)
	{
		KeyValuePair<Type, string> f = ids[fieldID];
		FieldInfo field = f.Key.GetField(f.Value, BindingFlags.Public | BindingFlags.Static);
		return Handle(field != null ? field.GetValue(null) : f.Key.GetProperty(f.Value, BindingFlags.Public | BindingFlags.Static).GetValue(null));
	}

	public static int GetMethodID(IntPtr clazz, string name, string sig) { return Id(clazz, name); }

	public static IntPtr NewObject(IntPtr clazz, int methodID, params IntPtr[] args)
	{
		return Handle(Activator.CreateInstance((Type)Target(clazz), args.Select(Target).ToArray()));
	}

	public static IntPtr NewGlobalRef(IntPtr obj) { return obj; }

	public static void CallVoidMethod(IntPtr obj, int methodID, params IntPtr[] args) { Invoke(obj, methodID, args); }

	public static IntPtr CallObjectMethod(IntPtr obj, int methodID, params IntPtr[] args) { return Handle(Invoke(obj, methodID, args)); }

	static object Invoke(IntPtr obj, int methodID, IntPtr[] args)
	{
		object target = Target(obj);
		string name = ids[methodID].Value;
		MethodInfo method = target.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length);
		return method.Invoke(target, args.Select(Target).ToArray());
	}

	/// <summary>The string's characters in unmanaged memory, until ReleaseStringUTFChars.</summary>
	public static IntPtr GetStringUTFChars(IntPtr str, int isCopy) { return Marshal.StringToHGlobalAnsi((string)Target(str)); }

	/// <summary>Frees the characters.</summary>
	public static void ReleaseStringUTFChars(IntPtr str, IntPtr chars) { Marshal.FreeHGlobal(chars); }

	/// <summary>Drops the object's local handle.</summary>
	public static void DeleteLocalRef(IntPtr obj) { handles.Remove(obj); }
}

public static class JavaVM
{
	public static int AttachCurrentThread() { return 0; }
}
