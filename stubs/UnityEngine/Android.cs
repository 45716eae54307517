// Engine stand-in (UnityEngine): the Java bridge of an Android device. There is no Java here: every
// call prints its class, method and arguments and answers the type's default.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Print("new", args);
		}

		void Print(string method, object[] args)
		{
			Console.WriteLine("Java " + className + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")");
		}

		public void Call(string methodName, params object[] args) { Print(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Print(methodName, args); return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Print(methodName, args); return default(ReturnType); }
		public FieldType GetStatic<FieldType>(string fieldName) { Print(fieldName, null); return default(FieldType); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
