// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (not Unity's code): there is no Java side.
// Each call is printed and recorded and answers nothing: typed calls give default (null/0/false).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// every call made, as "class.Method(arg1, arg2)", for tests to look at
		public static List<string> calls = new List<string>();

		protected string className;

		protected AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Record("new " + className + Args(args));
		}

		static string Args(object[] args)
		{
			return "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")";
		}

		static void Record(string call)
		{
			calls.Add(call);
			Console.WriteLine("[plugin] " + call);
		}

		public void Call(string methodName, params object[] args) { Record(className + "." + methodName + Args(args)); }

		public void CallStatic(string methodName, params object[] args) { Record(className + "." + methodName + Args(args)); }

		public T GetStatic<T>(string fieldName)
		{
			Record(className + "." + fieldName);
			return default(T);
		}

		// no Java reference is held, so there is nothing to release
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}
}
