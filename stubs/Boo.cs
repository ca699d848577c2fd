// Stand-in for the Boo runtime (Boo.Lang.Runtime), of which the scripts use only the joining of text and a value.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
