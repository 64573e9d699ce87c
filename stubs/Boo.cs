// Stand-in for the Boo runtime (Boo.Lang), written for this project: the one call its scripts make.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
