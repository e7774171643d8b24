/*
 * Tests the tree the form builds on load: one root, the modules in order, the types beneath them
 * and one leaf per seeded row. The assembly attribute turns off parallel runs, because every test
 * class truncates and refills the same tables.
 */
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SqlManager.Tests
{
	public class StartTests
	{
		[Fact]
		public void Load_puts_every_row_in_the_tree_by_module_and_type()
		{
			FormHarness.ResetDatabase(Rows.Three);
			FormHarness.Run(h =>
			{
				Assert.Equal("Sql管理工具", h.Form.Text);
				Assert.Single(h.Tree.Nodes);
				Assert.Equal(new[] { "Fee", "Reg" }, h.Node("").Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
				Assert.Equal(new[] { "Fee.Query.1", "Fee.Query.2" }, h.Node("Fee\\Query").Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
				Assert.NotNull(h.Node("Reg\\Save\\Reg.Save.1"));
				Assert.Equal(3, h.Table.Rows.Count);
			});
		}
	}
}
