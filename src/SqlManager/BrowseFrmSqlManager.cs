/*
 * Lists every statement in the DataSet's Com_Sql table, sorted by module, type and ID. A
 * double-click on a row stores that row's ID in the static strId and closes the window. Closing
 * the window any other way leaves strId as it was.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SqlManager
{
	/// <summary>
	/// [功能描述: 浏览SQL语句，双击选中一条]<br></br>
	/// </summary>
	public class BrowseFrmSqlManager : Form
	{
		/// <summary>
		/// 最近一次双击选中的SQL编码
		/// </summary>
		public static string strId = "";

		private ListView lvSql;

		public BrowseFrmSqlManager(DataSet ds)
		{
			this.lvSql = new ListView();
			this.lvSql.Dock = DockStyle.Fill;
			this.lvSql.View = View.Details;
			this.lvSql.FullRowSelect = true;
			this.lvSql.Columns.Add("ID", 240);
			this.lvSql.Columns.Add("模块", 120);
			this.lvSql.Columns.Add("类型", 120);
			this.lvSql.Columns.Add("备注", 300);
			// An empty filter takes every row, and the sort string orders the rows by MODUAL, then
			// TYPE, then ID.
			foreach (DataRow dr in ds.Tables["Com_Sql"].Select("", "MODUAL,TYPE,ID"))
			{
				this.lvSql.Items.Add(new ListViewItem(new string[] {
					dr["ID"].ToString(), dr["MODUAL"].ToString(), dr["TYPE"].ToString(), dr["MEMO"].ToString() }));
			}
			this.lvSql.DoubleClick += new EventHandler(this.lvSql_DoubleClick);
			this.Controls.Add(this.lvSql);
			this.Text = "浏览";
			this.Size = new System.Drawing.Size(800, 500);
			this.StartPosition = FormStartPosition.CenterParent;
		}

		private void lvSql_DoubleClick(object sender, EventArgs e)
		{
			if (this.lvSql.SelectedItems.Count > 0)
			{
				// The first column holds the ID, so the item's Text is the ID.
				strId = this.lvSql.SelectedItems[0].Text;
				this.Close();
			}
		}
	}
}
