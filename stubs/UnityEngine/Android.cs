// Stand-in for UnityEngine's Android bridge (AndroidJavaClass/AndroidJavaObject): a device that prints each Java call it receives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public static readonly List<string> Calls = new List<string>();

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			// No Java field is read: an AndroidJavaObject request gets a new object named after
			// the field.
			object v = typeof(FieldType) == typeof(AndroidJavaObject) ? new AndroidJavaObject(className + "." + fieldName) : null;
			return (FieldType)v;
		}

		public void Call(string methodName, params object[] args)
		{
			var parts = new List<string>();
			foreach (object a in args)
			{
				if (a is string s) parts.Add("string(" + s.Length + ")");
				else if (a is byte[] b) parts.Add("byte[" + b.Length + "]");
				else parts.Add(a == null ? "null" : a.GetType().Name);
			}
			string line = className + "." + methodName + "(" + string.Join(", ", parts) + ")";
			Calls.Add(line);
			Console.WriteLine("[device] java call " + line);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
