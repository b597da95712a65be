// Stand-in for the runtime helpers of Boo and UnityScript that scripts converted from UnityScript
// call (no package registry serves Boo.Lang): string addition, unboxing, parseInt and length.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static string op_Addition(object lhs, string rhs) => lhs + rhs;
		public static float UnboxSingle(object value) => System.Convert.ToSingle(value);
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}
}
