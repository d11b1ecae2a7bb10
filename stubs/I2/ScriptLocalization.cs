// Stand-in for I2 Localization: looking up a term's translation; no translations ship, so a term answers itself.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term)
		{
			return Term;
		}
	}
}
