// Stand-in for the Boo and UnityScript runtimes that converted UnityScript code calls:
// RuntimeServices (dynamic addition, coercion) and UnityScript's growable Array.
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// UnityScript's "+" with a string on either side: joins as text.
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		public static object Coerce(object value, System.Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }
		public int push(object value) { items.Add(value); return items.Count; }
		public int Push(object value) { return push(value); }
		public object Shift() { object first = items[0]; items.RemoveAt(0); return first; }
		public void clear() { items.Clear(); }
	}
}
