/*
 * Seed rows in the shape FormHarness.ResetDatabase takes: ID, MODUAL, TYPE, NAME1.
 */
namespace SqlManager.Tests
{
	/// <summary>The rows most tests start from.</summary>
	public static class Rows
	{
		/// <summary>
		/// Two rows share module Fee and type Query; the third stands alone under Reg/Save.
		/// </summary>
		public static readonly string[][] Three =
		{
			new[] { "Fee.Query.1", "Fee", "Query", "select 1" },
			new[] { "Fee.Query.2", "Fee", "Query", "select 2" },
			new[] { "Reg.Save.1", "Reg", "Save", "insert 1" },
		};
	}
}
