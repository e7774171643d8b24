/*
 * Tests how frmSqlManager saves. Each test edits the three seeded rows through the form's
 * handlers, then clicks 保存 or 退出 or presses F11. It then checks the messages shown and, over a
 * separate connection, what COM_SQL or COM_SQL_TEMP holds.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SqlManager.Tests
{
	public class SaveTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts from the same rows.
		/// </summary>
		public SaveTests() { FormHarness.ResetDatabase(Rows.Three); }

		/// <summary>Adds a statement under Fee\Query, deletes Reg.Save.1, edits and renames Fee.Query.1.</summary>
		private static void Edit(FormHarness h)
		{
			h.Select("Fee\\Query");
			h.Call("AddChildmenuItem_Click", null, EventArgs.Empty);
			h.Select("Reg\\Save\\Reg.Save.1");
			h.Call("DelmenuItem_Click", null, EventArgs.Empty);
			h.Select("Fee\\Query\\Fee.Query.1");
			h.Field<Control>("RichSql").Text = "select 'one'";
			h.Field<Control>("txtMemo").Text = "Fee's first";
			h.Call("ChangeNodeName", h.Tree, "Fee.Query.1", "Fee.Query.One", h.Field<DataSet>("ds"));
		}

		[Fact]
		public void Save_stores_added_deleted_changed_and_renamed_statements()
		{
			FormHarness.Run(h =>
			{
				Edit(h);
				h.Click("保存");
				Assert.Equal(new[] { "保存成功！" }, h.Messages);
				Assert.Null(h.Table.GetChanges());
			});
			var stored = FormHarness.Stored();
			// Fee.Query.3 is the added statement, Reg.Save.1 is gone, and Fee.Query.1 is stored
			// under its new name.
			Assert.Equal(new[] { "Fee.Query.2", "Fee.Query.3", "Fee.Query.One" }, stored.Keys.OrderBy(k => k));
			Assert.Equal("Fee/Query/select 'one'", stored["Fee.Query.One"]);
			// The added statement's text is stored as a single space.
			Assert.Equal("Fee/Query/ ", stored["Fee.Query.3"]);
			// The apostrophe in the memo must reach the table unchanged.
			Assert.Equal("Fee's first", FormHarness.Execute("SELECT MEMO FROM COM_SQL WHERE ID='Fee.Query.One'"));
		}

		[Fact]
		public void A_refused_statement_rolls_everything_back_and_keeps_the_edits_for_the_next_save()
		{
			FormHarness.Run(h =>
			{
				Edit(h);
				// Taking the ID that the add will use makes the insert of Fee.Query.3 fail.
				FormHarness.Execute("INSERT INTO COM_SQL(ID) VALUES('Fee.Query.3')");
				h.Click("保存");
				Assert.Equal("添加失败！\nFee.Query.3\n", h.Messages.First());
				Assert.DoesNotContain("保存成功！", h.Messages);
				Assert.Equal(new[] { "Fee.Query.1", "Fee.Query.2", "Fee.Query.3", "Reg.Save.1" }, FormHarness.Stored().Keys.OrderBy(k => k));
				// The added, deleted and edited rows stay pending in the DataSet for the next
				// save.
				Assert.Equal(3, h.Table.GetChanges().Rows.Count);
				FormHarness.Execute("DELETE FROM COM_SQL WHERE ID='Fee.Query.3'");
				h.Messages.Clear();
				h.Click("保存");
				Assert.Equal(new[] { "保存成功！" }, h.Messages);
			});
			Assert.Equal(new[] { "Fee.Query.2", "Fee.Query.3", "Fee.Query.One" }, FormHarness.Stored().Keys.OrderBy(k => k));
		}

		[Fact]
		public void Save_stores_a_statement_added_under_the_ID_of_one_deleted_before_it()
		{
			FormHarness.Run(h =>
			{
				h.Select("Fee\\Query\\Fee.Query.1");
				h.Call("DelmenuItem_Click", null, EventArgs.Empty);
				h.Select("Fee\\Query");
				// Deleting Fee.Query.1 frees its ID, so the add reuses it and the DataSet holds a
				// deleted row and an added row under one ID.
				h.Call("AddChildmenuItem_Click", null, EventArgs.Empty);
				h.Click("保存");
				Assert.Equal(new[] { "保存成功！" }, h.Messages);
			});
			Assert.Equal("Fee/Query/ ", FormHarness.Stored()["Fee.Query.1"]);
		}

		[Fact]
		public void Exit_with_pending_edits_asks_and_saves_on_yes()
		{
			FormHarness.Run(h =>
			{
				h.Select("Reg\\Save\\Reg.Save.1");
				h.Field<Control>("RichSql").Text = "insert 2";
				// Yes answers the prompt that 退出 shows for the pending edit, and the form then
				// saves.
				h.Answers.Enqueue(DialogResult.Yes);
				h.Click("退出");
				Assert.Equal(new[] { "记录已更改！需要保存么？", "保存成功！" }, h.Messages);
			});
			Assert.Equal("Reg/Save/insert 2", FormHarness.Stored()["Reg.Save.1"]);
		}

		[Fact]
		public void F11_backs_every_row_up_into_COM_SQL_TEMP()
		{
			FormHarness.Run(h =>
			{
				h.Answers.Enqueue(DialogResult.Yes);
				h.Call("ProcessDialogKey", Keys.F11);
				Assert.Equal("Success", h.Messages.Last());
			});
			Assert.Equal(FormHarness.Stored(), FormHarness.Stored("COM_SQL_TEMP"));
		}

		[Fact]
		public void F11_stops_with_the_ID_whose_backup_row_is_already_there()
		{
			// A backup row already stored under Fee.Query.2 makes the copy of that row fail and
			// stops the run.
			FormHarness.Execute("INSERT INTO COM_SQL_TEMP(ID,MEMO) VALUES('Fee.Query.2','old memo')");
			FormHarness.Run(h =>
			{
				h.Answers.Enqueue(DialogResult.Yes);
				h.Call("ProcessDialogKey", Keys.F11);
				Assert.Equal("导入发生错误Fee.Query.2", h.Messages.Last());
				Assert.DoesNotContain("Success", h.Messages);
			});
			Assert.Equal("old memo", FormHarness.Execute("SELECT MEMO FROM COM_SQL_TEMP WHERE ID='Fee.Query.2'"));
		}
	}
}
