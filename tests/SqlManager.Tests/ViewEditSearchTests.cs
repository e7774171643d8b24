/*
 * Tests the detail boxes and the search. A selected leaf fills the boxes from its row, and typing
 * writes back to that row only. The search button, Enter in the search box and executeRearch each
 * select a leaf whose text contains the search text, ignoring case.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace SqlManager.Tests
{
	public class ViewEditSearchTests
	{
		public ViewEditSearchTests() { FormHarness.ResetDatabase(Rows.Three); }

		private static string Box(FormHarness h, string name) { return h.Field<Control>(name).Text; }

		[Fact]
		public void Selecting_a_leaf_shows_its_row_and_a_type_clears_the_boxes()
		{
			FormHarness.Run(h =>
			{
				h.Select("Fee\\Query\\Fee.Query.2");
				Assert.Equal("in", Box(h, "txtneuTInput"));
				Assert.Equal("out", Box(h, "txtOutput"));
				Assert.Equal("memo Fee.Query.2", Box(h, "txtMemo"));
				Assert.Equal("SP", Box(h, "txtSpell_Code"));
				Assert.Equal("select 2", Box(h, "RichSql"));
				// Selecting a type node empties all five boxes, and clearing them writes into no
				// row.
				h.Select("Fee\\Query");
				foreach (string box in new[] { "txtneuTInput", "txtOutput", "txtMemo", "txtSpell_Code", "RichSql" })
					Assert.Equal("", Box(h, box));
				Assert.Null(h.Table.GetChanges());
			});
		}

		[Fact]
		public void Typing_in_the_boxes_changes_only_the_selected_row()
		{
			FormHarness.Run(h =>
			{
				h.Select("Fee\\Query\\Fee.Query.1");
				h.Field<Control>("RichSql").Text = "select 11";
				h.Field<Control>("txtOutput").Text = "total";
				// After the selection moves on, the earlier row holds both edits and the boxes
				// show the new leaf.
				h.Select("Reg\\Save\\Reg.Save.1");
				DataRow changed = h.Table.Rows.Find("Fee.Query.1");
				Assert.Equal("select 11", changed["NAME1"]);
				Assert.Equal("total", changed["OUTPUT"]);
				Assert.Equal(DataRowState.Unchanged, h.Table.Rows.Find("Reg.Save.1").RowState);
				Assert.Equal("insert 1", Box(h, "RichSql"));
				Assert.Single(h.Table.GetChanges().Rows);
			});
		}

		[Fact]
		public void Search_button_Enter_and_executeRearch_select_the_matching_leaf()
		{
			FormHarness.Run(h =>
			{
				// With checkBoxRoot cleared, each search starts at the top of the tree: save finds
				// Reg.Save.1, query.2 finds Fee.Query.2 and QUERY finds Fee.Query.1.
				h.Field<CheckBox>("checkBoxRoot").Checked = false;
				h.Field<Control>("txtRearch").Text = "save";
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Reg.Save.1", h.Tree.SelectedNode.Text);
				h.Field<Control>("txtRearch").Text = "query.2";
				h.Call("txtRearch_KeyUp", null, new KeyEventArgs(Keys.Return));
				Assert.Equal("Fee.Query.2", h.Tree.SelectedNode.Text);
				h.Form.executeRearch("QUERY");
				Assert.Equal("Fee.Query.1", h.Tree.SelectedNode.Text);
				Assert.Empty(h.Messages);
			});
		}

		[Fact]
		public void Search_from_the_current_node_goes_on_to_the_next_match_and_then_says_none()
		{
			FormHarness.Run(h =>
			{
				// With the check box as the form sets it, each search starts after the selected
				// node. So fee finds Fee.Query.1, then Fee.Query.2, then nothing.
				h.Field<Control>("txtRearch").Text = "fee";
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Fee.Query.1", h.Tree.SelectedNode.Text);
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Fee.Query.2", h.Tree.SelectedNode.Text);
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Fee.Query.2", h.Tree.SelectedNode.Text);
				Assert.Equal(new[] { "没有找到匹配的项！" }, h.Messages);
			});
		}

		[Fact]
		public void Search_passes_over_nodes_without_statements()
		{
			FormHarness.Run(h =>
			{
				// Emptying Fee\Query and adding an empty module leave type and module nodes
				// without leaves for the search to pass over.
				foreach (string leaf in new[] { "Fee\\Query\\Fee.Query.1", "Fee\\Query\\Fee.Query.2" })
				{
					h.Select(leaf);
					h.Call("DelmenuItem_Click", null, EventArgs.Empty);
				}
				h.Select("");
				h.Call("AddChildmenuItem_Click", null, EventArgs.Empty);
				h.Field<Control>("txtRearch").Text = "save";
				h.Field<CheckBox>("checkBoxRoot").Checked = false;
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Reg.Save.1", h.Tree.SelectedNode.Text);
				h.Field<CheckBox>("checkBoxRoot").Checked = true;
				// Starting from the empty type, the search skips ahead to Reg.Save.1.
				h.Select("Fee\\Query");
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Reg.Save.1", h.Tree.SelectedNode.Text);
				// The new module is last at the root, so no leaf follows it and the search reports
				// no match.
				h.Select("模块名称1");
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal(new[] { "没有找到匹配的项！" }, h.Messages);
			});
		}
	}
}
