/*
 * Drives the form's tree editing through its private handlers and checks both the nodes and the
 * rows of the DataSet's Com_Sql table. It covers F2 renames, refused names, adds, deletes and
 * moves through the move menu. It also covers expand and collapse, the context menu's enabled
 * items at each depth, and picking a statement in the browse window.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SqlManager.Tests
{
	public class TreeEditTests
	{
		public TreeEditTests() { FormHarness.ResetDatabase(Rows.Three); }

		/// <summary>Renames the selected node as F2 does: the label editor opens, takes the text and closes.</summary>
		private static void Rename(FormHarness h, string path, string label)
		{
			h.Select(path);
			// F2 arrives through the KeyUp handler, and DoEvents lets the edit box appear before
			// the code searches for it.
			h.Call("neuTreeView_KeyUp", h.Tree, new KeyEventArgs(Keys.F2));
			Application.DoEvents();
			TextBox editor = FormHarness.AllControls(h.Tree).OfType<TextBox>().First(t => t.Visible);
			editor.Text = label;
			// EndEdit(false) keeps the typed text instead of cancelling the edit.
			h.Tree.SelectedNode.EndEdit(false);
			Application.DoEvents();
		}

		private static void Press(FormHarness h, MouseButtons button, System.Drawing.Point at, bool release)
		{
			// The 4-pixel offset puts the press inside the node's bounds rather than on its
			// corner.
			var press = new MouseEventArgs(button, 1, at.X + 4, at.Y + 4, 0);
			// Calls Control's protected OnMouseDown on the tree by reflection, then OnMouseUp when
			// release is set, so the tree's own mouse handling runs.
			foreach (string handler in release ? new[] { "OnMouseDown", "OnMouseUp" } : new[] { "OnMouseDown" })
				typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(h.Tree, new object[] { press });
		}

		private static string[] Texts(TreeNode node) { return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }

		[Fact]
		public void Renaming_a_module_type_or_ID_renames_its_rows()
		{
			FormHarness.Run(h =>
			{
				Rename(h, "Fee", "Cost");
				Rename(h, "Cost\\Query", "Find");
				// Each path uses the names given by the renames before it.
				Rename(h, "Cost\\Find\\Fee.Query.2", "Cost.Find.2");
				Assert.Empty(h.Messages);
				// The first six values read as ID, statement text, memo, type, spell code and
				// module. The text and memo stay the same, while ID, type and module follow the
				// renames.
				Assert.Equal(new object[] { "Cost.Find.2", "select 2", "memo Fee.Query.2", "Find", "SP", "Cost" },
					h.Table.Select("ID='Cost.Find.2'").Single().ItemArray.Take(6));
				// The module rename also reaches Fee.Query.1, which was not renamed itself.
				Assert.Equal("Cost", h.Table.Rows.Find("Fee.Query.1")["MODUAL"]);
				Assert.Equal(new[] { "Fee.Query.1", "Cost.Find.2" }, Texts(h.Node("Cost\\Find")));
				Assert.Equal("Cost.Find.2", h.Field<Control>("txtId").Text);
			});
		}

		[Fact]
		public void A_rename_refuses_each_bad_name_once_and_changes_nothing()
		{
			FormHarness.Run(h =>
			{
				// Each tuple holds a node, a label and the single message expected. The labels are
				// a blank, a comma, a '#', 22 characters, a sibling's name, and an existing ID
				// written in lower case.
				var refusals = new[]
				{
					Tuple.Create("Fee", " ", "节点名称不能为空！"),
					Tuple.Create("Fee", "Fee,1", "节点名称不能包含\n\"~,!,@,#,$,%,^,&,\"等非法字符！"),
					Tuple.Create("Fee", "Fee#1", "节点名称不能包含\n\"~,!,@,#,$,%,^,&,\"等非法字符！"),
					Tuple.Create("Fee", new string('F', 22), "命名过长！超出字段长度！"),
					Tuple.Create("Fee", "Reg", "同级结点下不允许起相同的名字！"),
					Tuple.Create("Fee\\Query\\Fee.Query.1", "reg.save.1", "已存在reg.save.1该节点！"),
				};
				foreach (var refusal in refusals)
				{
					h.Messages.Clear();
					Rename(h, refusal.Item1, refusal.Item2);
					Assert.Equal(new[] { refusal.Item3 }, h.Messages);
				}
				Assert.Equal(new[] { "Fee", "Reg" }, Texts(h.Node("")));
				Assert.Null(h.Table.GetChanges());
			});
		}

		[Fact]
		public void Adding_makes_a_module_a_type_and_a_statement_with_the_next_free_ID()
		{
			FormHarness.Run(h =>
			{
				h.Select("");
				h.Call("AddChildmenuItem_Click", null, EventArgs.Empty);
				// Adding under the root makes a numbered module and selects it, so the next add
				// makes a type beneath it.
				Assert.Equal("模块名称1", h.Tree.SelectedNode.Text);
				h.Call("AddChildmenuItem_Click", null, EventArgs.Empty);
				// Substring(3) drops the root's two-character text 设置 and the backslash after it.
				Assert.Equal("模块名称1\\类型名称1", h.Tree.SelectedNode.FullPath.Substring(3));
				h.Select("Fee\\Query");
				h.Call("AddChildmenuItem_Click", null, EventArgs.Empty);
				Assert.Equal("Fee.Query.3", h.Tree.SelectedNode.Text);
				DataRow added = h.Table.Rows.Find("Fee.Query.3");
				Assert.Equal(DataRowState.Added, added.RowState);
				Assert.Equal("Fee", added["MODUAL"]);
				Assert.Equal("Query", added["TYPE"]);
			});
		}

		[Fact]
		public void Deleting_a_type_removes_the_node_and_marks_its_rows()
		{
			FormHarness.Run(h =>
			{
				// The last node in sight, picked with the right button as the menu opens, then a
				// click in the empty part of the tree.
				h.Node("Reg").Expand();
				Application.DoEvents();
				Press(h, MouseButtons.Right, h.Node("Reg\\Save").Bounds.Location, false);
				h.Call("DelmenuItem_Click", null, EventArgs.Empty);
				Press(h, MouseButtons.Left, new System.Drawing.Point(5, h.Tree.Height - 9), true);
				Assert.Null(h.Node("Reg\\Save"));
				// Only Reg.Save.1, the type's one row, is marked Deleted, and the Fee rows stay
				// unchanged.
				Assert.Single(h.Table.Select("", "", DataViewRowState.Deleted));
				Assert.Equal(DataRowState.Unchanged, h.Table.Rows.Find("Fee.Query.1").RowState);
			});
		}

		[Fact]
		public void Moving_a_type_to_another_module_and_a_statement_to_another_type_rewrites_their_rows()
		{
			FormHarness.Run(h =>
			{
				Menu move = h.Field<MenuItem>("MovemenuItem");
				h.Select("Fee\\Query\\Fee.Query.2");
				// Popup fills the move menu for the selected node. A leaf gets modules with their
				// types as submenus, and a type gets only the modules other than its own.
				h.Call("MovemenuItem_Popup", move, EventArgs.Empty);
				move.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Reg").MenuItems.Cast<MenuItem>().Single(m => m.Text == "Save").PerformClick();
				Assert.Equal(new[] { "Reg.Save.1", "Fee.Query.2" }, Texts(h.Node("Reg\\Save")));
				Assert.Equal("Reg", h.Table.Rows.Find("Fee.Query.2")["MODUAL"]);
				Assert.Equal("Save", h.Table.Rows.Find("Fee.Query.2")["TYPE"]);
				h.Select("Fee\\Query");
				h.Call("MovemenuItem_Popup", move, EventArgs.Empty);
				Assert.Equal(new[] { "Reg" }, move.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				move.MenuItems[0].PerformClick();
				// The moved type comes after Reg's own type and keeps its remaining leaf.
				Assert.Equal(new[] { "Save", "Query" }, Texts(h.Node("Reg")));
				Assert.Equal(new[] { "Fee.Query.1" }, Texts(h.Node("Reg\\Query")));
				Assert.Equal("Reg", h.Table.Rows.Find("Fee.Query.1")["MODUAL"]);
			});
		}

		[Fact]
		public void Expand_collapse_toggles_the_selected_node()
		{
			FormHarness.Run(h =>
			{
				h.Select("Fee");
				Assert.False(h.Tree.SelectedNode.IsExpanded);
				h.Call("ExtendmenuItem_Click", null, EventArgs.Empty);
				Assert.True(h.Tree.SelectedNode.IsExpanded);
				h.Call("ExtendmenuItem_Click", null, EventArgs.Empty);
				Assert.False(h.Tree.SelectedNode.IsExpanded);
			});
		}

		[Fact]
		public void The_menu_enables_its_items_by_the_depth_of_the_node()
		{
			FormHarness.Run(h =>
			{
				string[] items = { "EditmenuItem", "AddChildmenuItem", "DelmenuItem", "MovemenuItem", "ExtendmenuItem" };
				// The flags follow the order of items. The root allows only add and expand, a
				// module allows all but move, a type allows everything, and a leaf allows edit,
				// delete and move.
				var expected = new[]
				{
					Tuple.Create("", "01001"),
					Tuple.Create("Fee", "11101"),
					Tuple.Create("Fee\\Query", "11111"),
					Tuple.Create("Fee\\Query\\Fee.Query.1", "10110"),
				};
				foreach (var depth in expected)
				{
					h.Select(depth.Item1);
					h.Call("neuContexMenu1_Popup", null, EventArgs.Empty);
					Assert.Equal(depth.Item2, string.Concat(items.Select(i => h.Field<MenuItem>(i).Enabled ? "1" : "0")));
				}
			});
		}

		[Fact]
		public void Browse_selects_the_statement_picked_in_the_dialog()
		{
			FormHarness.Run(h =>
			{
				// The browse window lands here because it is modal and not a message box. The
				// handler checks that the list is in module, type and ID order, picks the second
				// item and runs its double-click handler.
				h.OtherDialog = dialog =>
				{
					ListView list = FormHarness.AllControls(dialog).OfType<ListView>().Single();
					Assert.Equal(new[] { "Fee.Query.1", "Fee.Query.2", "Reg.Save.1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
					list.Items[1].Selected = true;
					dialog.GetType().GetMethod("lvSql_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, new object[] { list, EventArgs.Empty });
				};
				h.Click("浏览");
				Assert.Equal("Fee\\Query\\Fee.Query.2", h.Tree.SelectedNode.FullPath.Substring(3));
			});
		}
	}
}
