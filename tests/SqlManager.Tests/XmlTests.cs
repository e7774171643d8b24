/*
 * Exercises the form's XML export and import through a harness that clicks buttons by caption and
 * takes file names queued before the click that needs them. Each test resets the database to three
 * rows and creates its own temp folder, which Dispose deletes. Checks cover the messages shown,
 * the table rows, the tree nodes and the written XML. Import tests round-trip an export or use
 * hand-written XML, switch overwrite modes through menu handlers, and apply code replacement from
 * a HisCode.xml in the current directory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace SqlManager.Tests
{
	public class XmlTests : IDisposable
	{
		/// <summary>
		/// The Guid suffix gives each test instance its own folder, so runs never share or collide
		/// on files.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "SqlManagerTests" + Guid.NewGuid().ToString("N"));

		public XmlTests()
		{
			FormHarness.ResetDatabase(Rows.Three);
			Directory.CreateDirectory(folder);
		}

		/// <summary>
		/// The recursive delete removes every exported and hand-written file along with the folder.
		/// </summary>
		public void Dispose() { Directory.Delete(folder, true); }

		/// <summary>
		/// Queues a fresh unique .xml path for the dialog the button opens, clicks the button, and
		/// returns the path so the caller can load what was written.
		/// </summary>
		private string Export(FormHarness h, string button)
		{
			string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".xml");
			h.FileNames.Enqueue(file);
			h.Click(button);
			return file;
		}

		[Fact]
		public void Export_writes_a_GB2312_file_grouped_by_module_and_type()
		{
			FormHarness.Run(h =>
			{
				string file = Export(h, "导出");
				Assert.Equal(new[] { "导出成功！" }, h.Messages);
				// Reading with GB2312 and checking the declaration confirms that the file names
				// the encoding it was written in.
				Assert.StartsWith("<?xml version=\"1.0\" encoding=\"GB2312\"", File.ReadAllText(file, Encoding.GetEncoding("GB2312")));
				var xml = new XmlDocument();
				xml.Load(file);
				// The path runs from the root through module and type to the second SQL element,
				// so statements are grouped two levels deep.
				XmlElement sql = (XmlElement)xml.SelectSingleNode("/设置/Fee/Query/SQL[2]");
				Assert.Equal("ID", sql.Attributes[0].Name);
				Assert.Equal("Fee.Query.2", sql.GetAttribute("ID"));
				Assert.Equal("memo Fee.Query.2", sql.GetAttribute("MEMO"));
				Assert.IsType<XmlCDataSection>(sql.FirstChild);
				Assert.Equal("select 2", sql.InnerText);
				// Three SQL elements match the three rows the constructor set up.
				Assert.Equal(3, xml.SelectNodes("//SQL").Count);
				Assert.NotNull(xml.SelectSingleNode("/设置/Reg/Save/SQL[@ID='Reg.Save.1']"));
			});
		}

		[Fact]
		public void Part_export_holds_only_the_selected_node_and_needs_one()
		{
			FormHarness.Run(h =>
			{
				// With no selection, part export only shows a prompt, so no file name is queued
				// for it.
				h.Tree.SelectedNode = null;
				h.Click("部分导出");
				Assert.Equal(new[] { "请选择你要导出的结点！" }, h.Messages);
				h.Select("Fee\\Query\\Fee.Query.2");
				string leaf = Export(h, "部分导出");
				// Selecting a module node exports every statement under it, and Reg holds only
				// Reg.Save.1.
				h.Select("Reg");
				string module = Export(h, "部分导出");
				var xml = new XmlDocument();
				xml.Load(leaf);
				Assert.Equal(new[] { "Fee.Query.2" }, xml.SelectNodes("//SQL").Cast<XmlElement>().Select(e => e.GetAttribute("ID")));
				xml.Load(module);
				Assert.Equal(new[] { "Reg.Save.1" }, xml.SelectNodes("/设置/Reg/Save/SQL").Cast<XmlElement>().Select(e => e.GetAttribute("ID")));
				Assert.Equal("部分导出成功！", h.Messages.Last());
			});
		}

		[Fact]
		public void Import_of_an_export_gives_back_the_statements_under_their_module_and_type()
		{
			string file = null;
			FormHarness.Run(h => file = Export(h, "导出"));
			// The second run starts from a reset database, so every row it shows comes from the
			// file.
			FormHarness.ResetDatabase();
			FormHarness.Run(h =>
			{
				h.FileNames.Enqueue(file);
				h.Click("导入");
				Assert.Equal(new[] { "导入完毕！" }, h.Messages);
				DataRow row = h.Table.Rows.Find("Fee.Query.2");
				Assert.Equal(new object[] { "Fee.Query.2", "select 2", "memo Fee.Query.2", "Query", "SP", "Fee", "in", "out", "1" }, row.ItemArray);
				Assert.Equal(3, h.Table.Rows.Count);
				Assert.NotNull(h.Node("Reg\\Save\\Reg.Save.1"));
			});
		}

		[Fact]
		public void Import_replaces_existing_IDs_only_when_overwriting_and_part_import_always_does()
		{
			string file = null;
			FormHarness.Run(h => file = Export(h, "导出"));
			// Changing every statement lets the test see whether an import replaced rows with IDs
			// that already exist.
			FormHarness.Execute("UPDATE COM_SQL SET NAME1='changed'");
			FormHarness.Run(h =>
			{
				// After this handler, import keeps existing rows, so Fee.Query.1 stays changed;
				// after menuItem2_Click it is replaced with the exported text.
				h.Call("menuItem3_Click", null, EventArgs.Empty);
				h.FileNames.Enqueue(file);
				h.Click("导入");
				Assert.Equal("changed", h.Table.Rows.Find("Fee.Query.1")["NAME1"]);
				h.Call("menuItem2_Click", null, EventArgs.Empty);
				h.FileNames.Enqueue(file);
				h.Click("导入");
				Assert.Equal("select 1", h.Table.Rows.Find("Fee.Query.1")["NAME1"]);
			});
			FormHarness.Run(h =>
			{
				h.FileNames.Enqueue(file);
				h.Click("部分导入");
				Assert.Equal("insert 1", h.Table.Rows.Find("Reg.Save.1")["NAME1"]);
				// The count stays at three, so part import replaces rows with matching IDs instead
				// of adding new ones.
				Assert.Equal(3, h.Table.Rows.Count);
			});
		}

		[Fact]
		public void Import_after_a_pending_delete_keeps_the_deleted_statement_out_of_the_tree()
		{
			string file = Path.Combine(folder, "one.xml");
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><设置><Fee><Query>" +
				"<SQL ID=\"Fee.Query.9\"><![CDATA[select 9]]></SQL></Query></Fee></设置>");
			FormHarness.Run(h =>
			{
				h.Select("Reg\\Save\\Reg.Save.1");
				// The node is deleted before the import, and the rebuilt tree must not bring it
				// back.
				h.Call("DelmenuItem_Click", null, EventArgs.Empty);
				h.FileNames.Enqueue(file);
				h.Click("导入");
				Assert.Equal(new[] { "导入完毕！" }, h.Messages);
				Assert.NotNull(h.Node("Fee\\Query\\Fee.Query.9"));
				Assert.Null(h.Node("Reg\\Save\\Reg.Save.1"));
				// A search from the selected node starts in the new tree, not at a node the import took out.
				h.Field<Control>("txtRearch").Text = "9";
				h.Call("neuBRearch_Click", null, EventArgs.Empty);
				Assert.Equal("Fee.Query.9", h.Tree.SelectedNode.Text);
			});
		}

		[Fact]
		public void Import_replaces_the_codes_that_HisCode_xml_names()
		{
			string file = Path.Combine(folder, "codes.xml");
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><设置><Fee><Query>" +
				"<SQL ID=\"Fee.Query.9\"><![CDATA[select [本级编码], [父级编码], P0]]></SQL></Query></Fee></设置>");
			// HisCode.xml is read from the current directory, so the test switches to the folder
			// and restores the old directory in finally.
			string before = Environment.CurrentDirectory;
			Environment.CurrentDirectory = folder;
			try
			{
				File.WriteAllText("HisCode.xml", "<Code Old_Parent_Code=\"P0\" Old_Current_Code=\"\" New_Parent_Code=\"P1\" New_Current_Code=\"C1\"/>");
				FormHarness.Run(h =>
				{
					h.FileNames.Enqueue(file);
					h.Click("导入");
					// [本级编码] becomes New_Current_Code C1 and P0 becomes New_Parent_Code P1, while
					// [父级编码] is left as written.
					Assert.Equal("select C1, [父级编码], P1", h.Table.Rows.Find("Fee.Query.9")["NAME1"]);
				});
			}
			finally { Environment.CurrentDirectory = before; }
		}
	}
}
