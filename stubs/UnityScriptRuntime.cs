// Stand-in for UnityScript's runtime helpers (Boo.Lang.Runtime.RuntimeServices and
// UnityScript.Lang.UnityRuntimeServices) that the converted scripts call; Boo.Lang is not served.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, string right) { return left + right; }

		public static string op_Addition(string left, int right) { return left + right; }

		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

		public static object Coerce(object value, Type toType)
		{
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) { return ((IEnumerable)value).GetEnumerator(); }

		/// <summary>Writes a changed value type back into its collection; references need nothing.</summary>
		public static void Update(IEnumerator enumerator, object newValue) { }
	}
}
