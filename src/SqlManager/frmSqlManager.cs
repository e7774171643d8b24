/*
 * Edits a table of stored SQL statements, each keyed by an ID and grouped by module and type. On
 * load, rows read through Sql.QuerySqlInfo fill the Com_Sql DataTable in ds. A three-level tree
 * (module, type, statement ID under one root) is built from that table. The rename, move, delete
 * and add-statement handlers each change both the tree and the table, finding rows with Select
 * filters built from the node's FullPath, while the edit boxes show the selected statement's row
 * and write edits back through ModifiedDataTable. XML import and export pass through the shared
 * alLoadFromTable list, and Save sends the table's pending deletes, updates and inserts to the
 * database in one transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Zalribex.HISFC.Object;
using Zalribex.NFC.Interface;
using Zalribex.NFC.Interface.Classes;
using Zalribex.NFC.Interface.Controls;
using Zalribex.NFC.Interface.Forms;
using Zalribex.NFC.Management;
using Zalribex.HISFC.Management.Manager;

namespace SqlManager
{
	/// <summary>
	/// [功能描述: SQL语句处理]<br></br>
	/// </summary>
	public class frmSqlManager : Zalribex.NFC.Interface.Forms.BaseStatusBar
	{
		#region 三个模块的操作

		/// <summary>
		/// 检索
		/// </summary>
		/// <param name="str">检索字符串</param>
		public void executeRearch(string str)
		{
			// Searches from the first statement of the tree rather than from the selected node,
			// and selects the first leaf whose ID contains str, ignoring case.
			Rearch(this.neuTreeView, str, false);
		}

		#endregion

		/// <summary>
		/// The tree, the edit boxes, import and Save all work on this set's Com_Sql table, whose
		/// row states (Added, Modified, Deleted) decide what Save sends.
		/// </summary>
		private System.Data.DataSet ds;
		private System.Data.DataTable dataTable;
		private Zalribex.NFC.Interface.Controls.NeuToolBar neuToolBar1;
		private System.Windows.Forms.ToolBarButton Inport;
		private System.Windows.Forms.ToolBarButton Export;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton partInport;
		private System.Windows.Forms.ToolBarButton partOutput;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton save;
		private System.Windows.Forms.ToolBarButton browse;
		private System.Windows.Forms.ToolBarButton Exit;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel1;
		private Zalribex.NFC.Interface.Controls.NeuTextBox txtRearch;
		private Zalribex.NFC.Interface.Controls.NeuButton neuBRearch;
		private Zalribex.NFC.Interface.Controls.NeuTreeView neuTreeView;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel2;
		private Zalribex.NFC.Interface.Controls.NeuTextBox txtneuTInput;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel3;
		private Zalribex.NFC.Interface.Controls.NeuTextBox txtOutput;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel4;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel5;
		private Zalribex.NFC.Interface.Controls.NeuContexMenu neuContexMenu1;
		private System.Windows.Forms.MenuItem EditmenuItem;
		private System.Windows.Forms.MenuItem AddChildmenuItem;
		private System.Windows.Forms.MenuItem DelmenuItem;
		private System.Windows.Forms.MenuItem MovemenuItem;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem ExtendmenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private Zalribex.NFC.Interface.Controls.NeuTextBox txtId;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel6;
		private Zalribex.NFC.Interface.Controls.NeuLabel neuLabel7;
		private Zalribex.NFC.Interface.Controls.NeuTextBox txtSpell_Code;
		private Zalribex.NFC.Interface.Controls.NeuCheckBox cbSqlValid;
		private Zalribex.NFC.Interface.Controls.NeuCheckBox checkBoxRoot;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private Zalribex.NFC.Interface.Controls.NeuRichTextBox txtMemo;
        private Zalribex.NFC.Interface.Controls.NeuContexMenu neuContexMenu2;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
		/// <summary>
		/// Data access object used by Save; its SetTrans call binds it to the public transaction
		/// before any delete, update or insert runs.
		/// </summary>
		Zalribex.HISFC.Management.Manager.Sql sql=new Zalribex.HISFC.Management.Manager.Sql();
		/// <summary>
		/// Staging list of NeuSqlManagerObject items, filled from the table before an export or
		/// from an XML file before an import, and cleared at the start of each fill.
		/// </summary>
		System.Collections.ArrayList alLoadFromTable=new ArrayList();
		System.Collections.ArrayList alBrowseSql=new ArrayList();
		/// <summary>
		/// Decides whether an import overwrites rows whose ID already exists; the two items of the
		/// import drop-down set it, and it starts false, so a full import only adds new IDs unless
		/// overwrite was chosen.
		/// </summary>
		bool inportIsOverLay=false;
		/// <summary>
		/// Counters appended to the default names of new module and type nodes; they only grow, so
		/// the third module added is numbered 3 even if the first two were renamed.
		/// </summary>
		int ModualCount=1;
		int TypeCount=1;
		/// <summary>
		/// Cache for ChangeSqlData, filled on its first run and reused afterwards without a new
		/// query.
		/// </summary>
		System.Collections.ArrayList alData = null;
        private ImageList imageList1;
        private ImageList imageList2;
        private NeuRichTextBox RichSql;
        private System.ComponentModel.IContainer components = null;
						
		public frmSqlManager()
		{
			// Builds the controls and wires their events; data is loaded later, in the Load
			// handler.
			InitializeComponent();
		}
	
		/// <summary>
		/// 初始化DagaTable
		/// </summary>
		public void initialTable()
		{
			// All nine columns are strings; NAME1 holds the SQL text itself, which the editor
			// shows in RichSql and export writes as CDATA.
			dataTable=new DataTable("Com_Sql");
			DataColumn dcID=new DataColumn("ID");
			dcID.DataType=typeof(string);
			dataTable.Columns.Add(dcID);

			DataColumn dcName=new DataColumn("NAME1");
			dcName.DataType=typeof(string);
			dataTable.Columns.Add(dcName);

			DataColumn dcMemo=new DataColumn("MEMO");
			dcMemo.DataType=typeof(string);
			dataTable.Columns.Add(dcMemo);
					
			DataColumn dcType=new DataColumn("TYPE");
			dcType.DataType=typeof(string);
			dataTable.Columns.Add(dcType);
			
			DataColumn dcSpellCode=new DataColumn("SPELL_CODE");
			dcSpellCode.DataType=typeof(string);
			dataTable.Columns.Add(dcSpellCode);

			DataColumn dcModual=new DataColumn("MODUAL");
			dcModual.DataType=typeof(string);
			dataTable.Columns.Add(dcModual);

			DataColumn dcAssembly=new DataColumn("INPUT");
			dcAssembly.DataType=typeof(string);
			dataTable.Columns.Add(dcAssembly);
			
			DataColumn dcOutput=new DataColumn("OUTPUT");
			dcOutput.DataType=typeof(string);
			dataTable.Columns.Add(dcOutput);
			
			DataColumn dcIsValid=new DataColumn("ISVALID");
			dcIsValid.DataType=typeof(string);
			dataTable.Columns.Add(dcIsValid);

			// ID is the primary key, so adding a second row with the same ID throws, and a Select
			// by ID finds at most one row.
			dataTable.PrimaryKey = new DataColumn[]{
													   dataTable.Columns["ID"]
												   };

			// Reads every stored statement from the database; the order of rows here only affects
			// the order in which tree nodes are first created.
			Zalribex.HISFC.Management.Manager.Sql s = new Zalribex.HISFC.Management.Manager.Sql();
			ArrayList al = s.QuerySqlInfo();

			foreach (NeuSqlManagerObject n in al)
			{
				// Values go in by column position, so this array must keep the order in which the
				// columns were added above.
				dataTable.Rows.Add(new object[] {n.ID,n.Name,n.Memo,
													   n.Type,n.SpellCode,n.Modual,n.Input,n.Output,n.IsValid});
			}
		}

		/// <summary>
		/// 初始化TreeView
		/// </summary>
		/// <param name="tv">TreeView实例</param>
		public void initialTree(TreeView tv,DataSet ds)
		{
			// BeginUpdate suspends painting until EndUpdate, so the tree is drawn once after all
			// nodes are built.
			tv.BeginUpdate();
			tv.Nodes.Clear();

			System.Windows.Forms.TreeNode rootNode = null;
			// After Clear the count is zero, so a fresh root is created here.
			if(tv.Nodes.Count==0)
			{
				rootNode=new TreeNode("设置",4,4);
				tv.Nodes.Add(rootNode);
			}
			else
			{
				rootNode=tv.Nodes[0];
			}

			// Each row puts a leaf under root, module and type, creating the module or type node
			// the first time its name is met; matching ignores case, so rows with modules Fee and
			// FEE share one node whose text is the first spelling seen.
			foreach(DataRow dr in ds.Tables["Com_Sql"].Rows)
			{
				TreeNode modualNode=null;
				foreach(TreeNode tn in rootNode.Nodes)
				{
					if(tn.Text.ToLower()==dr["MODUAL"].ToString().ToLower())
					{
						modualNode=tn;
						break;
					}
				}
				if(modualNode==null)
				{
					// Image indexes refer to imageList2: modules and types use 0 and 1 for normal
					// and selected, leaves 2 and 3, and the root 4.
					modualNode=new TreeNode(dr["MODUAL"].ToString(),0,1);
					rootNode.Nodes.Add(modualNode);
				}

				TreeNode typeNode=null;
				foreach(TreeNode tn in modualNode.Nodes)
				{
					if(tn.Text.ToLower()==dr["TYPE"].ToString().ToLower())
					{
						typeNode=tn;
						break;
					}
				}
				if(typeNode==null)
				{
					typeNode=new TreeNode(dr["TYPE"].ToString(),0,1);
					modualNode.Nodes.Add(typeNode);
				}

				TreeNode childNode=null;
				foreach(TreeNode tn in typeNode.Nodes)
				{
					// A leaf with the same ID, ignoring case, under the same type is reused, so no
					// duplicate node appears.
					if(tn.Text.ToLower()==dr["ID"].ToString().ToLower())
					{
						childNode=tn;
						break;
					}
				}
				if(childNode==null)
				{
					childNode=new TreeNode(dr["ID"].ToString(),2,3);
					typeNode.Nodes.Add(childNode);
				}
			}
			// Only the root is expanded, so modules show while their types stay collapsed.
			rootNode.Expand();
			tv.EndUpdate();
		}

		private void frmSqlManager_Load(object sender, System.EventArgs e)
		{
			// Order matters: the table is filled before it joins ds, and AcceptChanges then marks
			// every loaded row Unchanged, so Save sends only what the user changes rather than the
			// whole table as inserts.
			ds = new DataSet();
			initialTable();
			ds.Tables.Add(dataTable);
			ds.Tables["Com_Sql"].AcceptChanges();
			initialTree(this.neuTreeView,ds);
			// The Popup handler of this menu reads SelectedNode, which the MouseDown handler sets
			// on a right click.
			this.neuTreeView.ContextMenu = this.neuContexMenu1;
			this.WindowState = FormWindowState.Maximized;
		}

		private void neuToolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{		
			// Dispatch is by the button's Text, so renaming a toolbar button in the designer stops
			// its case from matching and the click falls through to default.
			switch(e.Button.Text)
			{
				case "导出":
					SaveFileDialog saveDialog=new SaveFileDialog();
					saveDialog.InitialDirectory=Application.StartupPath;
					saveDialog.Title="导出到XML文件";
					saveDialog.RestoreDirectory=true;
					saveDialog.AddExtension=true;
					saveDialog.DefaultExt=".xml";
					saveDialog.Filter="xml Files(*.xml)|*.xml";
					if(saveDialog.ShowDialog()==DialogResult.OK)
					{
						// Fills alLoadFromTable from the whole table, sorted by module, type and
						// ID, the order saveSqlToXml needs for its grouping.
						loadSqlFromTable();
						saveSqlToXml(saveDialog.FileName);
						MessageBox.Show("导出成功！");
					}
					break;
				case "部分导出":
					// Partial export chooses its rows from the selected node, so without one there
					// is nothing to export.
					if(neuTreeView.SelectedNode==null)
					{
						MessageBox.Show("请选择你要导出的结点！");
						return;
					}
					SaveFileDialog savePartDialog=new SaveFileDialog();
					savePartDialog.InitialDirectory=Application.StartupPath;
					savePartDialog.Title="导出选择部分到XML文件";
					savePartDialog.AddExtension=true;
					savePartDialog.DefaultExt="*.xml";
					savePartDialog.Filter="xml Files(*.xml)|*.xml";
					savePartDialog.RestoreDirectory=true;
					if(savePartDialog.ShowDialog()==DialogResult.OK)
					{
						loadSqlPartFromDataTable();
						saveSqlToXml(savePartDialog.FileName);
						MessageBox.Show("部分导出成功！");
					}
					break;
				case "导入":
					OpenFileDialog openDialog=new OpenFileDialog();
					openDialog.InitialDirectory=Application.StartupPath;
					openDialog.RestoreDirectory=true;
					openDialog.Multiselect=false;
					openDialog.AddExtension=true;
					openDialog.DefaultExt="*.xml";
					openDialog.Title="导入XML文件";
					openDialog.Filter="xml Files(*.xml)|*.xml";
					if(openDialog.ShowDialog()==DialogResult.OK)
					{
						Function.ShowWaitForm("正在读取XML..........");
						// DoEvents lets the wait form paint before the long read blocks the UI
						// thread.
						Application.DoEvents();
						// On a read error loadSqlFromXml has already shown the message, and the
						// table and tree stay as they were.
						if(loadSqlFromXml(openDialog.FileName)==-1)
						{
							Function.HideWaitForm();
							break;
						}
						Function.ShowWaitForm("正在填充DataTable..........");
						Application.DoEvents();
						// Merges the list into the table, then rebuilds the whole tree from the
						// table so that new modules, types and IDs appear.
						loadSqlFromArrayListToDataTable(ds.Tables["Com_Sql"]);
						Function.ShowWaitForm("正在生产树..........");
						Application.DoEvents();
						loadSqlFromDataTableToSetTreeView(neuTreeView,ds.Tables["Com_Sql"]);
						Function.HideWaitForm();
						MessageBox.Show("导入完毕！");
					}
					break;
				case "部分导入":
					OpenFileDialog openPartDialog=new OpenFileDialog();
					openPartDialog.InitialDirectory=Application.StartupPath;
					openPartDialog.RestoreDirectory=true;
					openPartDialog.Multiselect=false;
					openPartDialog.AddExtension=true;
					openPartDialog.DefaultExt="*.xml";
					openPartDialog.Title="部分导入XML文件";
					openPartDialog.Filter="xml Files(*.xml)|*.xml";			
					if(openPartDialog.ShowDialog()==DialogResult.OK)
					{
						// Partial import always overwrites existing IDs: the user's overwrite
						// choice is saved, forced to true for this import, and restored on both
						// the failure and the success path.
						bool overLay=inportIsOverLay;
						inportIsOverLay=true;
						Function.ShowWaitForm("正在读取XML,请等待..........");
						Application.DoEvents();
						if(loadSqlFromXml(openPartDialog.FileName)==-1)
						{
							inportIsOverLay=overLay;
							Function.HideWaitForm();
							break;
						}
						Function.ShowWaitForm("正在填充DataTable,请等待..........");
						Application.DoEvents();
						loadSqlFromArrayListToDataTable(ds.Tables["Com_Sql"]);
						Function.ShowWaitForm("正在生产树,请等待..........");
						Application.DoEvents();
						loadSqlFromDataTableToSetTreeView(neuTreeView,ds.Tables["Com_Sql"]);
						inportIsOverLay=overLay;
						Function.HideWaitForm();
						MessageBox.Show("导入完毕！");
					}
					break;
				case "浏览":
					// The browse dialog works on the same DataSet; after it closes, the static
					// strId it sets is searched from the top of the tree to select that statement.
					BrowseFrmSqlManager browserFrmSqlManager=new BrowseFrmSqlManager(ds);
					browserFrmSqlManager.ShowDialog(this);
					browserFrmSqlManager.Dispose();
					Rearch(neuTreeView, BrowseFrmSqlManager.strId,false);
					break;
				case "保存":
					Save();
					break;
				case "退出":
					this.Close();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Copies every current row into alLoadFromTable in MODUAL, TYPE, ID order (CurrentRows
		/// leaves deleted rows out), trimming module, type and memo; the result is 0 on its only
		/// path.
		/// </summary>
		public int loadSqlFromTable()
		{
			alLoadFromTable.Clear();
			DataView dataView=new DataView(ds.Tables["Com_Sql"],null ,"MODUAL,TYPE,ID",DataViewRowState.CurrentRows);
			foreach(DataRowView dataRowView in dataView)
			{
                NeuSqlManagerObject info = new NeuSqlManagerObject();
                info.ID = dataRowView["ID"].ToString();
				info.Name = dataRowView["NAME1"].ToString();
				info.Modual = dataRowView["MODUAL"].ToString().Trim();
				info.Type = dataRowView["TYPE"].ToString().Trim();
				info.Memo = dataRowView["MEMO"].ToString().Trim();
				info.SpellCode = dataRowView["SPELL_CODE"].ToString();
				info.Input = dataRowView["INPUT"].ToString();
				info.Output = dataRowView["OUTPUT"].ToString();
				info.IsValid = dataRowView["ISVALID"].ToString();
				alLoadFromTable.Add(info);
			}
			return 0;
		}

		/// <summary>
		/// 将ArrayList中数据全部导出到XML文件中
		/// </summary>
		/// <returns>返回0</returns>
		public int saveSqlToXml(string SaveName)
		{
			// The document is built in memory and written by one Save call at the end; the
			// declaration names GB2312, which XmlDocument.Save uses as the file's encoding.
			XmlDataDocument xmlDoc=new XmlDataDocument() ;
			xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0","GB2312",""));
			// The root element takes the tree's root text. Module elements go under it and type
			// elements under those, and SQL elements go under the type, or directly under the
			// module when the type is empty.
			XmlNode xmlRoot = xmlDoc.CreateElement("设置","") ;
			xmlDoc.AppendChild(xmlRoot) ;
			
			string modualName="";
			string typeName="";
			XmlNode root      = xmlRoot ;
			XmlNode element   =  xmlRoot;
			// The list must be sorted by module, then type, because a new element opens only when
			// these differ from the previous item. Example: items (A,T1,1), (A,T1,2), (A,T2,3),
			// (B,T1,4) give A holding T1 with 1 and 2 plus T2 with 3, then B holding T1 with 4.
			foreach(NeuSqlManagerObject info in alLoadFromTable)
			{
				if(info.Modual!=modualName)
				{
					modualName=info.Modual;
					// A new module also resets the current type, so the same type name under the
					// next module gets its own element.
					typeName=info.Type;
					XmlElement Module=xmlDoc.CreateElement(modualName);
					root= xmlRoot.AppendChild(Module);
					if(typeName!="" && typeName!=null)
					{
						XmlElement Type=xmlDoc.CreateElement(typeName);
						element  = root.AppendChild(Type); 
					}
					else
					{
						element  = root; 
					}
				}
				else
				{
					if(info.Type!=typeName)
					{
						typeName=info.Type;
						
						if(typeName!="" && typeName!=null)
						{
							XmlElement Type=xmlDoc.CreateElement(typeName);
							element  = root.AppendChild(Type); 
						}
						else
						{
							element  = root; 
						}
					}	
				}
				XmlElement SqlElement=xmlDoc.CreateElement("SQL");
				
				// The SQL text goes in a CDATA section, so characters such as < and & in
				// statements are written without escaping.
				XmlCDataSection cdata= xmlDoc.CreateCDataSection(info.Name); 
				SqlElement.AppendChild(cdata);
				// ID is set first, and loadSqlFromXml reads the ID as Attributes[0], so this order
				// must stay.
				SqlElement.SetAttribute("ID",info.ID);
				SqlElement.SetAttribute("MEMO",info.Memo);
				SqlElement.SetAttribute("INPUT",info.Input);
				SqlElement.SetAttribute("OUTPUT",info.Output);
				SqlElement.SetAttribute("SPELL_CODE",info.SpellCode);
				// ISVALID is written here, but loadSqlFromXml does not read it back and marks
				// every imported statement valid.
				SqlElement.SetAttribute("ISVALID",info.IsValid);
				element.AppendChild(SqlElement);
			}
			xmlDoc.Save(SaveName);
			return 0;
		}

		/// <summary>
		/// 将Treeview中被选中的那部分数据导入到ArrayList中
		/// 注：树结构若修改，此方法也应该作相应的修改
		/// </summary>
		/// <returns></returns>
		private int loadSqlPartFromDataTable()
		{
			// The depth of the selected node picks the filter: the root gives a null filter (all
			// rows), a module filters by MODUAL, a type by MODUAL and TYPE, and a leaf by ID alone
			// since IDs are unique. Quotes are doubled so that a name with ' stays one string
			// literal.
			string condition="";
			if(neuTreeView.SelectedNode.Parent==null)
			{
				condition=null;
			}
			else
			{
				//模块
				if(neuTreeView.SelectedNode.Parent.Parent==null)
				{
					condition="MODUAL='"+neuTreeView.SelectedNode.Text.Replace("'","''")+"'";
				}
				else
				{
					//子模块
					if(neuTreeView.SelectedNode.Parent.Parent.Parent==null)
					{
						condition="MODUAL='"+neuTreeView.SelectedNode.Parent.Text.Replace("'","''")+"'"+
							"and TYPE='"+neuTreeView.SelectedNode.Text.Replace("'","''")+"'";
					}
					else
					{
						//SQL语句
						if(neuTreeView.SelectedNode.Parent.Parent.Parent.Parent==null)
						{
							condition="ID='"+neuTreeView.SelectedNode.Text.Replace("'","''")+"'";
						}
					}
				}
			}
			
			alLoadFromTable.Clear();
			// Uses the same sort as a full export so saveSqlToXml groups the selected rows
			// correctly; unlike loadSqlFromTable, no values are trimmed.
			DataView dataView=new DataView(ds.Tables["Com_Sql"],condition ,"MODUAL,TYPE,ID",DataViewRowState.CurrentRows);
			foreach(DataRowView dataRowView in dataView)
			{
                NeuSqlManagerObject info = new NeuSqlManagerObject();
                info.ID = dataRowView["ID"].ToString();
				info.Name = dataRowView["NAME1"].ToString();
				info.Memo = dataRowView["MEMO"].ToString();
				info.Modual = dataRowView["MODUAL"].ToString();
				info.Type = dataRowView["TYPE"].ToString();
				info.Input = dataRowView["INPUT"].ToString();
				info.Output = dataRowView["OUTPUT"].ToString();
				info.SpellCode = dataRowView["SPELL_CODE"].ToString();
				info.IsValid = dataRowView["ISVALID"].ToString();
				alLoadFromTable.Add(info);
			}
			return 0;
		}

		/// <summary>
		/// 从XML中读入所有数据
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns>成功返回0，读取出错返回-1</returns>
		private int loadSqlFromXml(string fileName)
		{
			// The list is cleared first, so after a failure it holds only the items read before
			// the error; callers stop on -1 and do not merge it.
			alLoadFromTable.Clear();			
			//获取需要替换的编码
			string oldParentCode;
			string oldCurrentCode;
			string newParentCode;
			string newCurrentCode;
			// Reads the old and new code pair from HisCode.xml; if that file or any of its
			// attributes is missing, all four come back empty.
			getOldAndCurren_Code(out oldParentCode,out oldCurrentCode,out newParentCode,out newCurrentCode);
			
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, references in the file to external DTDs or entities are not
			// fetched while it loads.
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load(fileName);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return -1;
			}
            
            // SQL elements at any depth are taken, so each one's module and type come from where
            // it sits rather than from a fixed layout.
            XmlNodeList xn = xmlDoc.SelectNodes("//SQL");
			try
			{
				foreach (XmlNode xmlNode in xn)
				{
					// Attributes[0] is taken as the ID. An element whose first attribute is empty
					// is skipped, and one with no attributes throws, which the catch below turns
					// into -1.
					if(xmlNode.Attributes[0].Value=="")
					{
						continue;
					}
                    NeuSqlManagerObject info = new NeuSqlManagerObject();
                    info.ID = xmlNode.Attributes[0].Value;
					string sql=xmlNode.InnerText;
					// Empty old codes fall back to the literal placeholder tokens, so by default
					// the replacement swaps those tokens in the SQL text.
					if(oldParentCode=="")
						oldParentCode="[父级编码]";
					if(oldCurrentCode=="")
						oldCurrentCode="[本级编码]";

					// Each replacement runs only when its new code is set; with a new current code
					// of 0101, every occurrence of the old current code in the statement becomes
					// 0101. The current code is replaced before the parent code.
					if(newCurrentCode!="")
						sql=sql.Replace(oldCurrentCode,newCurrentCode);
					if(newParentCode!="")
						sql=sql.Replace(oldParentCode,newParentCode);
					info.Name=sql;
					// Element nesting gives the tree position: the grandparent element is the
					// module and the parent element is the type. An SQL element placed directly
					// under the root reads its type from the root name, and one directly under a
					// module element, as an empty type is exported, has an empty type.
					if(xmlNode.ParentNode.ParentNode is XmlElement)
					{
						info.Modual=xmlNode.ParentNode.ParentNode.Name;
					}
					else
					{
						info.Modual="设置";
					}
					info.Type=xmlNode.ParentNode.Name;
					if(xmlNode.ParentNode.ParentNode==xmlDoc.DocumentElement)
					{
						info.Modual=info.Type;
						info.Type="";
					}
					// Imported statements are marked valid. Only INPUT, OUTPUT, MEMO and
					// SPELL_CODE are read from the attributes, matched by upper-cased name, and
					// any other attribute is ignored.
					info.IsValid="1";
					foreach(XmlAttribute att in xmlNode.Attributes)
					{						
						switch(att.Name.ToUpper())
						{
							case "INPUT":
								info.Input=att.Value;
								break;
							case "OUTPUT":
								info.Output=att.Value;
								break;
							case "MEMO":
								info.Memo=att.Value;
								break;
							case "SPELL_CODE":
								info.SpellCode=att.Value;
								break;
						}
					}
					alLoadFromTable.Add(info);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return -1;
			}
			return 0;
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Sets the overwrite choice for later full imports; a partial import overrides it
			// while it runs.
			this.inportIsOverLay=true;
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			this.inportIsOverLay=false;
		}

		/// <summary>
		/// 将ArrayList中数据导入到datatable中
		/// </summary>
		/// <param name="table">需要导入的表</param>
		/// <returns>返回0</returns>
		private int loadSqlFromArrayListToDataTable(DataTable table)
		{
			// Rows are matched by ID only. With overwrite on, an existing ID is updated in place,
			// leaving ID and ISVALID unchanged, and with it off the row is left as it is. A new ID
			// becomes an Added row, which Save later inserts.
			foreach(NeuSqlManagerObject info in alLoadFromTable)
			{
				// Select does not see rows that were deleted and not yet saved, so such an ID
				// takes the insert branch.
				DataRow[] drs=
					table.Select("ID='"+info.ID.Replace("'","''")+"'");

				//已存在此记录，处理update
				if(drs.Length>=1)
				{
					//如果允许覆盖
					if(this.inportIsOverLay)
					{
						drs[0]["NAME1"]=info.Name;
						drs[0]["MEMO"]=info.Memo;
						drs[0]["INPUT"]=info.Input;
						drs[0]["OUTPUT"]=info.Output;
						drs[0]["TYPE"]=info.Type;
						drs[0]["MODUAL"]=info.Modual;
						drs[0]["SPELL_CODE"]=info.SpellCode;
					}
				}
				//不存在此纪录，处理insert
				else
				{
					DataRow dr=table.NewRow();
					dr["ID"]=info.ID;
					dr["NAME1"]=info.Name;
					dr["MEMO"]=info.Memo;
					dr["TYPE"]=info.Type;
					dr["MODUAL"]=info.Modual;
					dr["INPUT"]=info.Input;
					dr["OUTPUT"]=info.Output;
					dr["SPELL_CODE"]=info.SpellCode;
					dr["ISVALID"] = info.IsValid;
					table.Rows.Add(dr);
				}				
			}
			return 0;
		}

		/// <summary>
		/// 从DataTable中生成TreeView
		/// </summary>
		/// <param name="treeView">TreeView</param>
		/// <param name="table">所要导入的表</param>
		/// <returns></returns>
		private int loadSqlFromDataTableToSetTreeView(TreeView treeView, DataTable table)
		{
			// Rebuilds the tree from the table after an import, with the same module, type and ID
			// grouping and case-insensitive matching as initialTree, but the root stays collapsed
			// and the result is 1.
			treeView.BeginUpdate();
			treeView.Nodes.Clear();
			// The tree may still hold a node it no longer shows as its selected node.
			treeView.SelectedNode=null;

			System.Windows.Forms.TreeNode rootNode = null;
			if(treeView.Nodes.Count==0)
			{
				rootNode=new TreeNode("设置");
				rootNode.ImageIndex=4;
				rootNode.SelectedImageIndex=4;
				treeView.Nodes.Add(rootNode);
			}
			else
			{
				rootNode=treeView.Nodes[0];
			}

			foreach(DataRow dr in table.Rows)
			{
				// Rows deleted since the last save stay in the table until then; they have no tree node.
				if(dr.RowState==DataRowState.Deleted) continue;
				TreeNode modualNode=null;
				foreach(TreeNode tn in rootNode.Nodes)
				{
					if(tn.Text.ToLower()==dr["MODUAL"].ToString().ToLower())
					{
						modualNode=tn;
						break;
					}
				}
				if(modualNode==null)
				{
					modualNode=new TreeNode(dr["MODUAL"].ToString(),0,1);
					rootNode.Nodes.Add(modualNode);
				}

				TreeNode typeNode=null;
				foreach(TreeNode tn in modualNode.Nodes)
				{
					if(tn.Text.ToLower()==dr["TYPE"].ToString().ToLower())
					{
						typeNode=tn;
						break;
					}
				}
				if(typeNode==null)
				{
					typeNode=new TreeNode(dr["TYPE"].ToString(),0,1);
					modualNode.Nodes.Add(typeNode);
				}

				TreeNode childNode=null;
				foreach(TreeNode tn in typeNode.Nodes)
				{
					if(tn.Text.ToLower()==dr["ID"].ToString().ToLower())
					{
						childNode=tn;
						break;
					}
				}
				if(childNode==null)
				{
					childNode=new TreeNode(dr["ID"].ToString(),2,3);
					typeNode.Nodes.Add(childNode);
				}
			}
			treeView.EndUpdate();
			return 1;
		}

		/// <summary>
		/// 获取检测到的编码
		/// </summary>
		/// <param name="oldParentCode"></param>
		/// <param name="oldCurrentCode"></param>
		/// <param name="newParentCode"></param>
		/// <param name="newCurrentCode"></param>
		private void getOldAndCurren_Code(out string oldParentCode,out string oldCurrentCode,out string newParentCode,out string newCurrentCode)
		{
			// The file name is relative, so it is looked up in the process's current directory,
			// which may differ from the startup folder the dialogs open in.
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load("HisCode.xml");
				XmlNode root=xmlDoc.SelectSingleNode("Code");
				oldParentCode=root.Attributes["Old_Parent_Code"].Value;
				oldCurrentCode=root.Attributes["Old_Current_Code"].Value;
				newParentCode=root.Attributes["New_Parent_Code"].Value;
				newCurrentCode=root.Attributes["New_Current_Code"].Value;
			}
			catch
			{
				// Any failure while loading or reading the file, such as no Code element or a
				// missing attribute, lands here and yields four empty strings, which the caller
				// treats as no replacement.
				oldCurrentCode="";
				oldParentCode="";
				newParentCode="";
				newCurrentCode="";
			}
			
		}

		#region 右击菜单
		/// <summary>
		/// A right click selects the node under the mouse first, so the context menu acts on that
		/// node; a click on empty space keeps the earlier selection.
		/// </summary>
		private void neuTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//右击时选中此节点
			if(e.Button==MouseButtons.Right)
			{
				Point point=new Point(e.X,e.Y);
				TreeNode tn=this.neuTreeView.GetNodeAt(point);
				if(tn!=null)
					this.neuTreeView.SelectedNode=tn;
			}
		}

		private void neuContexMenu1_Popup(object sender, System.EventArgs e)
		{
			//右击菜单弹出时选择菜单的可用或不可用
			switch(this.neuTreeView.SelectedNode.FullPath.Length-this.neuTreeView.SelectedNode.FullPath.Replace(@"\","").Length)
			{
				//根节点
				case 0:
					this.EditmenuItem.Enabled=false;
					this.AddChildmenuItem.Enabled=true;
					this.DelmenuItem.Enabled=false;
					this.MovemenuItem.Enabled=false;
					this.ExtendmenuItem.Enabled=true;
					break;
				//模块
				case 1:
					this.EditmenuItem.Enabled=true;
					this.AddChildmenuItem.Enabled=true;
					this.DelmenuItem.Enabled=true;
					this.MovemenuItem.Enabled=false;
					this.ExtendmenuItem.Enabled=true;
					break;
				//子模块
				case 2:
					this.EditmenuItem.Enabled=true;
					this.AddChildmenuItem.Enabled=true;
					this.DelmenuItem.Enabled=true;
					this.MovemenuItem.Enabled=true;
					this.ExtendmenuItem.Enabled=true;
					break;
				//SQL语句
				default:
					this.EditmenuItem.Enabled=true;
					this.AddChildmenuItem.Enabled=false;
					this.DelmenuItem.Enabled=true;
					this.MovemenuItem.Enabled=true;
					this.ExtendmenuItem.Enabled=false;
					break;
			}
		}

		private void ExtendmenuItem_Click(object sender, System.EventArgs e)
		{
			// Toggles only the selected node; its descendants keep their own expanded state.
			if(this.neuTreeView.SelectedNode.IsExpanded)
			{
				this.neuTreeView.SelectedNode.Collapse();
			}
			else
			{
				this.neuTreeView.SelectedNode.Expand();
			}	
		}

		private void EditmenuItem_Click(object sender, System.EventArgs e)
		{
			// The root cannot be renamed. LabelEdit is switched on just for this edit and off
			// again in AfterLabelEdit, so labels cannot be edited by clicking at other times.
			if(this.neuTreeView.SelectedNode.Parent!=null)
			{
				this.neuTreeView.LabelEdit=true;
				if(!this.neuTreeView.SelectedNode.IsEditing)
				{
					this.neuTreeView.SelectedNode.BeginEdit();
				}
			}
		}

		private void AddChildmenuItem_Click(object sender, System.EventArgs e)
		{
			// The split path gives the depth: 1 part for the root, 2 for a module, 3 for a type, 4
			// for a statement.
			string[] tempString=this.neuTreeView.SelectedNode.FullPath.Split('\\');
			switch(tempString.Length)
			{
				//根节点
				case 1:
					// New module and type nodes exist only in the tree, and the table gets no row
					// until a statement is added below them. An empty module or type is therefore
					// not saved and disappears when the tree is rebuilt from the table.
					TreeNode modualTreeNode=new TreeNode("模块名称"+this.ModualCount.ToString(),0,1);
					this.neuTreeView.SelectedNode.Nodes.Add(modualTreeNode);
					this.neuTreeView.SelectedNode=modualTreeNode;
					ModualCount++;
					break;
				//模块只能添加子模块
				case 2:
					TreeNode typeTreeNode=new TreeNode("类型名称"+this.TypeCount.ToString(),0,1);
					this.neuTreeView.SelectedNode.Nodes.Add(typeTreeNode);
					this.neuTreeView.SelectedNode=typeTreeNode;
					TypeCount++;
					break;
				//子模块只能添加SQL语句
				case 3:
					// A new ID is module.type.n, with the smallest n not yet used as an ID; with
					// module Fee, type Query and Fee.Query.1 present, the loop stops at t=2 and
					// the ID is Fee.Query.2.
					string str=tempString[1]+"."+tempString[2]+".";
					int t=1;
					for(t=1;t<int.MaxValue;t++)
					{
						if(ds.Tables["Com_Sql"].Select("ID='"+(str+t.ToString()).Replace("'","''")+"'").Length==0)
						{
							break;
						}
					}
					TreeNode sqlTreeNode=new TreeNode(str+t.ToString(),2,3);
					this.neuTreeView.SelectedNode.Nodes.Add(sqlTreeNode);
					// The new row carries only module, type and ID, and its other columns stay
					// null until the user types in the edit boxes; as an Added row it is inserted
					// by Save.
					DataRow dr=ds.Tables["Com_Sql"].NewRow();
					dr["MODUAL"]=tempString[1];
					dr["TYPE"]=tempString[2];
					dr["ID"]=str+t.ToString();
					ds.Tables["Com_Sql"].Rows.Add(dr);
					// Selecting the new leaf triggers AfterSelect, which loads this row into the
					// edit boxes.
					this.neuTreeView.SelectedNode=sqlTreeNode;
					break;
				//SQL语句，此时此菜单不可用
				case 4:break;
			}			
		}

		private void DelmenuItem_Click(object sender, System.EventArgs e)
		{
			// Quotes are doubled once on the whole path, so each part can go straight into a
			// filter literal.
			string[] tempString=this.neuTreeView.SelectedNode.FullPath.Replace("'","''").Split('\\');
			int n=tempString.Length;
			string condition="";
			switch(n)
			{
				//根结点不可删除
				case 1:break;
				//模块删除
				case 2:
					condition="MODUAL='"+tempString[1]+"'";
					break;
				//子模块删除
				case 3:
					condition="MODUAL='"+tempString[1]+"'"+
							  "and TYPE='"+tempString[2]+"'";
					break;
				//SQL语句删除
				case 4:
					condition="MODUAL='"+tempString[1]+"'"+
						"and TYPE='"+tempString[2]+"'"+"and ID='"+tempString[3]+"'";
					break;
			}
			// Delete marks saved rows Deleted so Save can send them, and removes rows added since
			// the last save outright; deleting a module or type removes every row under it.
			DataRow[] drs=ds.Tables["Com_Sql"].Select(condition);
			foreach(DataRow dr in drs)
			{
				dr.Delete();
			}
			TreeNode parentNode=this.neuTreeView.SelectedNode.Parent;
			this.neuTreeView.SelectedNode.Remove();
			// The tree selects no node when the last one in sight goes, and its next click then
			// reports a selection of none; the parent takes the selection instead.
			if(this.neuTreeView.SelectedNode==null) this.neuTreeView.SelectedNode=parentNode;
		}
		
		private void MovemenuItem_Popup(object sender, System.EventArgs e)
		{
			//移动菜单弹出时读取可以移动到的菜单			
			this.MovemenuItem.MenuItems.Clear();
			string[] tempString=this.neuTreeView.SelectedNode.FullPath.Split('\\');
			switch(tempString.Length)
			{
				//模块移动
				case 3:
				foreach(TreeNode tn in this.neuTreeView.Nodes[0].Nodes)
				{
					if(tn!=this.neuTreeView.SelectedNode.Parent)
					{
						MenuItem mItem=this.MovemenuItem.MenuItems.Add(tn.Text);
						mItem.Click+=new EventHandler(moveTypeMenuItem_Click);
					}
				}
				break;
				//子模块移动
				case 4:
				foreach(TreeNode tn in this.neuTreeView.Nodes[0].Nodes)
				{
					MenuItem modualItem=this.MovemenuItem.MenuItems.Add(tn.Text);
					foreach(TreeNode tn1 in tn.Nodes)
					{
						if(tn1!=this.neuTreeView.SelectedNode.Parent)
						{
							MenuItem typeItem=modualItem.MenuItems.Add(tn1.Text);
							typeItem.Click+=new EventHandler(moveSqlMenuItem_Click);
						}
					}
				}
				break;
			}		
		}

		private void moveTypeMenuItem_Click(object sender, System.EventArgs e)
		{
			// Moves a type to another module: every row of that module and type takes the target
			// module, then the node moves under the target node and the target module becomes
			// selected.
			MenuItem m=(MenuItem)sender;
			string[] tempString=this.neuTreeView.SelectedNode.FullPath.Replace("'","''").Split('\\');
			string condition="MODUAL='"+tempString[1]+"'"+
				"and TYPE='"+tempString[2]+"'";	
			DataRow[] drs=ds.Tables["Com_Sql"].Select(condition);
			foreach(DataRow dr in drs)
			{
				dr["MODUAL"]=m.Text;
			}
			foreach(TreeNode tn in this.neuTreeView.Nodes[0].Nodes)
			{
				if(tn.Text==m.Text)
				{
					// The clone, with all its child nodes, is taken before Remove, because
					// SelectedNode changes once the node leaves the tree.
					TreeNode modualTypeNode=(TreeNode)this.neuTreeView.SelectedNode.Clone();
					this.neuTreeView.SelectedNode.Remove();
					tn.Nodes.Add(modualTypeNode);
					this.neuTreeView.SelectedNode=tn;
					break;
				}
			}
		}

		private void moveSqlMenuItem_Click(object sender, System.EventArgs e)
		{
			// The clicked item is a type and its parent menu item is the module, as built in
			// MovemenuItem_Popup; the statement's row takes both, and its node moves under the
			// matching tree node.
			MenuItem m=(MenuItem)sender;//子模块
			MenuItem n=(MenuItem)m.Parent;//模块
			string[] tempString=this.neuTreeView.SelectedNode.FullPath.Replace("'","''").Split('\\');
			string condition="MODUAL='"+tempString[1]+"'"+
				"and TYPE='"+tempString[2]+"'"+"and ID='"+tempString[3]+"'";	
			DataRow[] drs=ds.Tables["Com_Sql"].Select(condition);
			foreach(DataRow dr in drs)
			{
				dr["TYPE"]=m.Text;
				dr["MODUAL"]=n.Text;
			}
			foreach(TreeNode tn in this.neuTreeView.Nodes[0].Nodes)
			{
				if(tn.Text==n.Text)
				{
					foreach(TreeNode tn1 in tn.Nodes)
					{		
						if(tn1.Text==m.Text)
						{
							TreeNode modualTypeNode=(TreeNode)this.neuTreeView.SelectedNode.Clone();
							this.neuTreeView.SelectedNode.Remove();
							tn1.Nodes.Add(modualTypeNode);
							this.neuTreeView.SelectedNode=tn1;
							break;
						}
					}
					break;
				}
			}
		}

		private void MovemenuItem_Click(object sender, System.EventArgs e)
		{
			// Clicking the item fills the submenu the same way as opening it does.
			MovemenuItem_Popup(sender,e);
		}

		private void neuTreeView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Depth is read before the new text is applied; four parts means a statement.
			string[] tempString=this.neuTreeView.SelectedNode.FullPath.Split('\\');
			int n=tempString.Length;
			// A null label means the edit was cancelled or left unchanged. A blank label, or one
			// with any of the listed characters, is rejected and editing restarts. Otherwise
			// ChangeNodeName updates the table first and can still refuse the new text.
			if(e.Label!=null)
			{
				if(e.Label.Trim()!="")
				{
					if(e.Label.IndexOfAny(new char[]{'~','!','@','#','$','%','^','&',','})==-1)
					{
						if(e.Node.Parent!=null)
						{
							if(this.ChangeNodeName(neuTreeView,e.Node.Text,e.Label,ds)==-1)
							{
								e.CancelEdit=true;
								return;
							}	
						}
						// EndEdit(false) keeps the new text, and LabelEdit goes back off until the
						// next edit request.
						e.Node.EndEdit(false);
						this.neuTreeView.LabelEdit=false;	
					}
					else
					{
						e.CancelEdit=true;
						MessageBox.Show("节点名称不能包含\n\"~,!,@,#,$,%,^,&,\"等非法字符！","警告");				
						e.Node.BeginEdit();return;
					}		
				}
				else
				{
					e.CancelEdit=true;
					MessageBox.Show("节点名称不能为空！","警告");				
					e.Node.BeginEdit();return;
				}
				// For a statement the ID box follows the new ID, because ModifiedDataTable finds
				// the row through that box and the row's ID has just changed.
				if(n==4)
				{
					this.txtId.Text=e.Label;
				}
			}
			else
			{
				this.neuTreeView.LabelEdit=false;
			}
		}

		/// <summary>
		/// 用来比较元素相同的子模块结点
		/// </summary>
		/// <param name="node">TreeNode</param>
		/// <param name="compare">作为比较的信息</param>
		/// <returns>重复返回1 不重复返回 0</returns>
		private int CompareNamePrevNode(TreeNode node,string compare)
		{
			// Walks back through earlier siblings and returns 1 on the first exact, case-sensitive
			// text match, or 0 after the first sibling; a null node gives 0.
			if(node==null) return 0;
			TreeNode tn=node;
			while(true)
			{
				tn=tn.PrevNode;
				if(tn!=null)
				{
					if(compare==tn.Text)
					{
						return 1;
					}
				}
				else
				{
					return 0;
				}
			}
		}

		private int CompareNameNextNode(TreeNode node,string compare)
		{
			// Same scan as CompareNamePrevNode, forward through the later siblings.
			if(node==null) return 0;
			TreeNode tn=node;
			while(true)
			{
				tn=tn.NextNode;
				if(tn!=null)
				{
					if(compare==tn.Text)
					{
						return 1;
					}
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// 根据从treeview左键编辑后的值，同时修改DataTable对应的列
		/// </summary>
		/// <param name="treeView">要编辑的树</param>
		/// <param name="oldText">修改前的文字</param>
		/// <param name="NewText">修改后的的文字</param>
		/// <param name="ds">保存数据的DataTable</param>
		/// <returns>不符合要求返回 -1,符合要求则修改文字</returns>
		private int ChangeNodeName(TreeView treeView, string oldText, string NewText,DataSet ds)
		{
			string[] tempString=null;
			DataRow[] drs=null;
			DataRow[] typeDrs=null;
			DataRow[] idDrs=null;
			// The separators in FullPath give the depth: 1 for a module, 2 for a type, 3 for a
			// statement; the root never gets here because AfterLabelEdit skips nodes without a
			// parent.
			int n=(treeView.SelectedNode.FullPath.Length-treeView.SelectedNode.FullPath.Replace(@"\","").Length);
			switch(n)
			{
				case 1:
					// Names over 21 characters are refused before any row changes.
					if(NewText.Length>21)
					{
						MessageBox.Show("命名过长！超出字段长度！");
						return -1;
					}
					// Each helper returns 0 or 1, so the bitwise OR is 1 when any sibling before
					// or after already has the new text; both scans always run.
					if((CompareNamePrevNode(treeView.SelectedNode,NewText) 
						| CompareNameNextNode(treeView.SelectedNode,NewText))==1)
					{
						MessageBox.Show("同级结点下不允许起相同的名字！");
						return -1;
					}
					// Every row of the old module takes the new name, so renaming module A to B
					// moves all of A's statements to B in the table.
					drs= ds.Tables["Com_Sql"].Select("MODUAL='"+oldText.Replace("'","''")+"'");
					foreach(DataRow dr in drs)
					{
						dr["MODUAL"]=NewText;
					}
					break;
				
				case 2:
					if(NewText.Length>21)
					{
						MessageBox.Show("命名过长！超出字段长度！");
						return -1;
					}
					if((CompareNamePrevNode(treeView.SelectedNode,NewText) 
						| CompareNameNextNode(treeView.SelectedNode,NewText))==1)
					{
						MessageBox.Show("同级结点下不允许起相同的名字！");
						return -1;
					}
					tempString=treeView.SelectedNode.FullPath.Replace("'","''").Split('\\');
					// The module part of the path narrows the match, so a type with the same name
					// in another module is left alone.
					typeDrs= ds.Tables["Com_Sql"].Select("MODUAL='"+tempString[1]+"'"+"and TYPE='"+oldText.Replace("'","''")+"'");
					foreach(DataRow dr in typeDrs)
					{
						dr["TYPE"]=NewText;
					}
					break;

				case 3:
					
					// Statement IDs must be unique across the whole tree, not just among siblings.
					// The search ignores case and surrounding spaces, and on a match it also
					// selects that node.
					if(RearchIDName(treeView,NewText)==-1)
					{
						MessageBox.Show("已存在"+NewText+"该节点！");
						return -1;
					}
					tempString=treeView.SelectedNode.FullPath.Replace("'","''").Split('\\');
					idDrs = ds.Tables["Com_Sql"].Select("MODUAL='"+tempString[1]+"'"+
						"and TYPE='"+tempString[2]+"'"+"and ID='"+oldText.Replace("'","''")+"'");
					foreach(DataRow dr in idDrs)
					{
						// Changing ID makes the row Modified while its Original ID stays, and Save
						// passes that on so the stored row can be found.
						dr["ID"]=NewText;
					}
					break;
			}
			return 1;
		}

		/// <summary>
		/// 在treeView中查找匹配的SQL编码信息（最基本的结点）
		/// </summary>
		/// <param name="treeView">树</param>
		/// <param name="compareString">比较的信息</param>
		/// <returns>有相同节点返回-1，没有节点返回0</returns>
		private int RearchIDName(TreeView treeView,string compareString)
		{
			// Returns -1 on a match and 0 otherwise, visiting leaves in tree order from the first
			// non-empty type.
			if (treeView.Nodes[0].Nodes.Count == 0) return 0;
			System.Windows.Forms.TreeNode beginSearchNode = getNextNotNullModualNode(treeView.Nodes[0].Nodes[0]).Nodes[0];
			//开始搜索
			while (true)
			{					
				//没有找到匹配的项
				if (beginSearchNode == null)
				{
					break;
				}

				//找到匹配的项
				if (beginSearchNode.Text.ToLower().Trim() == compareString.ToLower().Trim())
				{						
					treeView.SelectedNode = beginSearchNode;
					return -1;
				}
				beginSearchNode = getNextNode(beginSearchNode);
			}
			return 0;
		}
		#endregion
 
		private void neuTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.neuTreeView.ImageIndex=4;
			// Only a statement node (three separators) has a row to show; any other node clears
			// the boxes.
			int n=(this.neuTreeView.SelectedNode.FullPath.Length-this.neuTreeView.SelectedNode.FullPath.Replace(@"\","").Length);
			if(n!=3)
			{		
				this.txtId.Text="";
				this.txtneuTInput.Text="";
				this.txtOutput.Text="";
				this.txtSpell_Code.Text="";
				this.txtMemo.Text="";
				this.RichSql.Text="";
			}
			else
			{
				// The row is looked up by the node text, which is the statement ID.
				DataRow[] drs=ds.Tables["Com_Sql"].Select("ID='"+e.Node.Text.Replace("'","''")+"'");
				foreach(DataRow dr in drs)
				{
					this.txtId.Text=dr["ID"].ToString();
					this.txtneuTInput.Text=dr["INPUT"].ToString();
					this.txtOutput.Text=dr["OUTPUT"].ToString();
					this.txtSpell_Code.Text=dr["SPELL_CODE"].ToString();
					this.txtMemo.Text=dr["MEMO"].ToString();
					this.RichSql.Text=dr["NAME1"].ToString();
				}
			}
			// Handlers go back on only after the boxes are filled, and BeforeSelect took them off,
			// so loading a row does not run ModifiedDataTable; this pair keeps one subscription
			// per box.
			this.txtMemo.TextChanged+=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.txtneuTInput.TextChanged+=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.txtOutput.TextChanged+=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.txtSpell_Code.TextChanged+=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.RichSql.TextChanged+=new EventHandler(this.txtneuTInput_TextChanged);
		}

		/// <summary>
		/// 当SQL语句更改时同步修改DataTable中的信息
		/// </summary>
		private void txtneuTInput_TextChanged(object sender, System.EventArgs e)
		{
			// All five edit boxes share this handler, so a change in any box writes all five boxes
			// to the row.
			ModifiedDataTable();
		}

		/// <summary>
		/// 通过ID与输入框中的ID值判断，以确定修改信息
		/// </summary>
		private void ModifiedDataTable()
		{
			// The row is found through the hidden ID box rather than the selected node, which is
			// why renaming a statement must also update that box.
			DataRow[] drs=ds.Tables["Com_Sql"].Select("ID='"+this.txtId.Text.Replace("'","''")+"'");
			if(drs.Length!=0)
			{
				foreach(DataRow dr in drs)
				{
					dr["INPUT"]=this.txtneuTInput.Text;
					dr["OUTPUT"]=this.txtOutput.Text;
					dr["SPELL_CODE"]=this.txtSpell_Code.Text;
					dr["MEMO"]=this.txtMemo.Text;
					dr["NAME1"]=this.RichSql.Text;
				}
			}
		}

		private void neuTreeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F2)
			{
				// F2 starts a rename the same way as the menu's edit item.
				EditmenuItem_Click(sender, null);
			}
		}

		/// <summary>
		/// Saves deleted rows first, then modified, then added, so an added row can take an ID that a
		/// deleted or renamed row frees, all on one shared transaction. Any
		/// failed statement rolls back, clears allFlag and skips both AcceptChanges and Commit, so
		/// the DataTable keeps its pending row states and the user can press Save again. Later
		/// steps still run after a rollback, so one failure can show several messages.
		/// </summary>
		private void Save()
		{
			Function.ShowWaitForm("正在保存....");
			Application.DoEvents();
			// Deletes, updates and inserts all run on one transaction bound to sql, so a
			// successful Save commits them together.
			PublicTrans.BeginTransaction();
			sql.SetTrans(PublicTrans.Trans);
			bool allFlag=true;
			bool addFlag=false;
			bool modifyFlag=false;
            bool delFlag = false;

			string addErrorMessage="";
            string modifyErrorMessage = "";
			DataRow drTemp;
            NeuSqlManagerObject info;
			// A deleted row keeps only its Original values, so the ID is read through
			// DataRowVersion.Original; column 0 is ID.
			DataRow[] delDrs=ds.Tables["Com_Sql"].Select("",null,DataViewRowState.Deleted);
			for(int i=0;i<delDrs.Length;i++)
			{
				drTemp=delDrs[i];
                info = new NeuSqlManagerObject();
				info.ID=drTemp[0,DataRowVersion.Original].ToString();
				if(sql.deleteSqlInfo(info)==-1)
				{
					PublicTrans.RollBack();
					delFlag=true;
					allFlag=false;
				}
			}
			if(delFlag)
			{
				MessageBox.Show("删除失败！");
                Function.HideWaitForm();
			}

			//update
			DataRow[] modifyDrs=ds.Tables["Com_Sql"].Select("",null,DataViewRowState.ModifiedCurrent);
			for(int i=0;i<modifyDrs.Length;i++)
			{
				drTemp=modifyDrs[i];
                info = new NeuSqlManagerObject();
				info.ID=drTemp["ID"].ToString();
				info.Name=drTemp["NAME1"].ToString();
				info.Memo=drTemp["MEMO"].ToString();
				info.Type=drTemp["TYPE"].ToString();
				info.SpellCode=drTemp["SPELL_CODE"].ToString();
				info.Modual=drTemp["MODUAL"].ToString();
				info.Input=drTemp["INPUT"].ToString();
				info.Output=drTemp["OUTPUT"].ToString();
				// User01 carries the ID as it was last loaded or saved, so a row whose ID was
				// renamed can still be found by its old ID.
				info.User01=drTemp["ID",DataRowVersion.Original].ToString();
				if(sql.UpdateSqlInfo(info)==-1)
				{
					PublicTrans.RollBack();
					modifyErrorMessage=drTemp["id"].ToString();
					modifyErrorMessage+="\n";
					modifyFlag=true;
					allFlag=false;
				}
			}
			if(modifyFlag)
			{
                MessageBox.Show("修改失败\n" + modifyErrorMessage);
				Function.HideWaitForm();
			}

			// Rows added and then deleted before saving are already gone from the table, so they
			// are never sent.
			DataRow[] addDrs=ds.Tables["Com_Sql"].Select("",null,DataViewRowState.Added);
			for(int i=0;i<addDrs.Length;i++)
			{
				drTemp=addDrs[i];
                info = new NeuSqlManagerObject();
				info.ID=drTemp["ID"].ToString();
				info.Name=drTemp["NAME1"].ToString();
				info.Memo=drTemp["MEMO"].ToString();
				info.Type=drTemp["TYPE"].ToString();
				info.SpellCode=drTemp["SPELL_CODE"].ToString();
				info.Modual=drTemp["MODUAL"].ToString();
				info.Input=drTemp["INPUT"].ToString();
				info.Output=drTemp["OUTPUT"].ToString();
				if(sql.InsertSqlInfo(info)==-1)
				{
					PublicTrans.RollBack();
					addErrorMessage=drTemp["id"].ToString();
					addErrorMessage+="\n";
					addFlag=true;
					allFlag=false;
				}
			}
			if(addFlag)
			{
				MessageBox.Show("添加失败！\n"+addErrorMessage);
				Function.HideWaitForm();
			}
            Function.HideWaitForm();
			if(allFlag)
            {
			    // AcceptChanges clears the pending states only when no statement failed, so the
			    // next Save does not send the same rows again; it runs before Commit.
			    ds.Tables["Com_Sql"].AcceptChanges();
				PublicTrans.Commit();
				MessageBox.Show("保存成功！");
			} 

		}

		private void neuTreeView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			//设置为原来的样式
			this.neuTreeView.ImageIndex=4;
			//解除绑定
			this.txtMemo.TextChanged-=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.txtneuTInput.TextChanged-=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.txtOutput.TextChanged-=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.txtSpell_Code.TextChanged-=new System.EventHandler(this.txtneuTInput_TextChanged);
			this.RichSql.TextChanged -= new EventHandler(this.txtneuTInput_TextChanged);
		}

		private void neuBRearch_Click(object sender, System.EventArgs e)
		{
			// An empty search box does nothing; the check box decides whether the search starts
			// after the selected node or at the top.
			if(this.txtRearch.Text!="")
				Rearch(this.neuTreeView,this.txtRearch.Text,this.checkBoxRoot.Checked);
		}

		/// <summary>
		/// 在treeView中查找匹配的项（最基本的结点）
		/// </summary>
		/// <param name="treeView">树</param>
		/// <param name="RearchText">需要匹配的项</param>
		/// <param name="isFindFromSelectNode">是否从选中结点开始查找</param>
		/// <returns>匹配的节点的序数，无节点返回-1</returns>
		public int Rearch(TreeView treeView, string RearchText, bool isFindFromSelectNode)
		{
			// Matching is a case-insensitive substring test on leaf texts (statement IDs), visited
			// in tree order. The result is the leaf's index among its type's children, not its
			// position in the whole tree: searching query finds Fee.Query.2 and returns 1 if it is
			// its type's second leaf.
			if (treeView.Nodes.Count == 0) return -1;
			if (treeView.Nodes[0].Nodes.Count == 0) return -1;
            System.Windows.Forms.TreeNode beginSearchNode = null;
			if (isFindFromSelectNode)
			{
				// With no selection the search starts at the root.
				beginSearchNode = treeView.SelectedNode;				
				if (beginSearchNode == null)
				{
					beginSearchNode = treeView.Nodes[0];
				}
				string[] tempString=beginSearchNode.FullPath.Split('\\');
				int n=tempString.Length;
				switch(n)
				{
					case 1:
						// The start node depends on depth. A type or leaf start moves forward with
						// the getNext helpers, so a search continues after the current match
						// instead of finding it again. Where no statement follows, the helpers give
						// null and the search reports no match.
						beginSearchNode = getNextNotNullModualNode(beginSearchNode.Nodes[0]);
						if (beginSearchNode != null) beginSearchNode = beginSearchNode.Nodes[0];
						break;
					case 2:
						beginSearchNode = getNextNotNullModualNode(beginSearchNode);
						if (beginSearchNode != null) beginSearchNode = beginSearchNode.Nodes[0];
						break;
					case 3:
						// When this type and the types after it are empty, the later modules follow.
						TreeNode typeNode = getNextNotNullTypeNode(beginSearchNode);
						if (typeNode == null) typeNode = getNextNotNullModualNode(beginSearchNode.Parent.NextNode);
						beginSearchNode = typeNode == null ? null : typeNode.Nodes[0];
						break;
					case 4:
						beginSearchNode = this.getNextNode(beginSearchNode);
						break;
				}
			}
			else
			{
				// From the top, the start is the first leaf of the first non-empty type, so that
				// leaf itself can match.
				beginSearchNode = getNextNotNullModualNode(treeView.Nodes[0].Nodes[0]);
				if (beginSearchNode != null) beginSearchNode = beginSearchNode.Nodes[0];
			}
            //开始搜索
			while (true)
			{
				//没有找到匹配的项
				if (beginSearchNode == null)
				{
					break;
				}

				//找到匹配的项
				if (beginSearchNode.Text.ToLower().IndexOf(RearchText.ToLower()) != -1)
				{					
					treeView.SelectedNode = beginSearchNode;
					return beginSearchNode.Index;
				}
				beginSearchNode = getNextNode(beginSearchNode);
			}
			// A message is shown when nothing matches, so callers do not report it themselves.
			MessageBox.Show("没有找到匹配的项！");
			return -1;
		}

		/// <summary>
		/// 获取下一个Modual不为空的模块节点
		/// </summary>
		/// <param name="node">当前节点</param>
		/// <returns>如果成功就返回模块非空节点，反之返回NULL</returns>
        private System.Windows.Forms.TreeNode getNextNotNullModualNode(System.Windows.Forms.TreeNode node)
		{
			// Takes a module node and returns a type node with at least one leaf, first in that
			// module and then in the modules after it; it returns null when none is left or when
			// node is null.
			if (node == null) return null;
			TreeNode nextNode = node;
			while (true)
			{
				// Returns the first child that has children of the first node, from the given node
				// onward, that has such a child, so callers can take its Nodes[0].
				foreach (TreeNode tn in nextNode.Nodes)
				{
					//Modual节点的子节点的数目不为0
					if (tn.Nodes.Count > 0)
					{
						//返回Modual节点中的某一个不为空的子节点
						return tn;
					}
				}
				nextNode = nextNode.NextNode;
				if (nextNode == null)
				{
					break;
				}
			}
			return null;
		}

		/// <summary>
		/// 获取下一个Type不为空的节点
		/// </summary>
		/// <param name="node">当前节点</param>
		/// <returns>Type不为空的节点，如果失败返回NULL</returns>
        private System.Windows.Forms.TreeNode getNextNotNullTypeNode(System.Windows.Forms.TreeNode node)
		{
			// Returns the node itself when it has children, else the first later sibling that has
			// children, else null; used on type nodes to skip empty types.
			if (node == null) return null;
			TreeNode nextNode = node;
			while (true)
			{
				if (nextNode.Nodes.Count > 0)
				{
					//返回Type不为空的节点
					return nextNode;
				}
				nextNode = nextNode.NextNode;
				if (nextNode == null)
				{
					break;
				}
			}
			return null;
		}

		/// <summary>
		/// 获取下一个不为空的节点
		/// </summary>
		/// <param name="node">当前节点</param>
		/// <returns>下一个不为空的节点，如果失败返回NULL</returns>
        private System.Windows.Forms.TreeNode getNextNode(System.Windows.Forms.TreeNode node)
		{
			// Expects a leaf, as it climbs through Parent (the type) and Parent.Parent (the
			// module). Example: module A has types T1 [a1], T2 [] and T3 [a3]. From a1 there is no
			// next sibling, so getNextNotNullTypeNode starts at T2, skips it as empty and returns
			// T3, making a3 the next leaf.
			if (node.NextNode != null)
			{
				return node.NextNode;
			}
			TreeNode nextNode = node.Parent.NextNode;//模块						
			nextNode = getNextNotNullTypeNode(nextNode);//子模块						
			if (nextNode != null)
			{
				return nextNode.Nodes[0];
			}
			nextNode = getNextNotNullModualNode(node.Parent.Parent.NextNode);
			if (nextNode != null)
			{
				return nextNode.Nodes[0];
			}
			return null;									
		}

		private void frmSqlManager_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(this.ds.HasChanges())
			{
				if(MessageBox.Show("记录已更改！需要保存么？","保存提示",MessageBoxButtons.YesNo)==DialogResult.Yes)
				{
					try
					{
						Save();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}				
				}
			}
		}

		private void txtRearch_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//点击回车键开始搜索
			if(e.KeyCode==Keys.Return)
				if(this.txtRearch.Text!="")
					Rearch(this.neuTreeView,this.txtRearch.Text,this.checkBoxRoot.Checked);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// F11 runs the backup first, and the key still goes on to the base class's normal
			// dialog-key handling.
			if(keyData==Keys.F11)
			{
				this.ChangeSqlData();
			}
			return base.ProcessDialogKey (keyData);
		}

		/// <summary>
		/// 备份Com_Sql到com_sql_temp
		/// </summary>
		/// <returns></returns>
		public int ChangeSqlData()
		{
			// Copies the statements as stored in the database, not the unsaved table, into the
			// temporary table one row at a time through InsertTempSqlInfo. It stops at the first
			// failure, and every path returns 1.
			DialogResult result = MessageBox.Show("确认将Com_Sql表数据备份到Com_Sql_Temp中吗？ ", "",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.No)
			{
				return 1;
			}
            Zalribex.HISFC.Management.Manager.Sql sqlManager = new Zalribex.HISFC.Management.Manager.Sql();
			// The query runs only on the first backup in this form's life; later F11 presses
			// insert the same cached list again.
			if(alData == null)
			{
				alData = sqlManager.QuerySqlInfo();

				MessageBox.Show("Com_Sql表共有条目数：" + alData.Count.ToString());
			}
			
			foreach(NeuSqlManagerObject infoTemp in alData)
			{
				if(sqlManager.InsertTempSqlInfo(infoTemp) == -1)
				{
					MessageBox.Show("导入发生错误" + infoTemp.ID);
					return 1;
				}
			}
			MessageBox.Show("Success");
			return 1;
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer's component container, which owns both image lists, before the
            // base form disposes itself.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlManager.frmSqlManager));
            this.neuToolBar1 = new Zalribex.NFC.Interface.Controls.NeuToolBar();
            this.Inport = new System.Windows.Forms.ToolBarButton();
            this.neuContexMenu2 = new Zalribex.NFC.Interface.Controls.NeuContexMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.Export = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.partInport = new System.Windows.Forms.ToolBarButton();
            this.partOutput = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.save = new System.Windows.Forms.ToolBarButton();
            this.browse = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.Exit = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.neuLabel1 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.txtRearch = new Zalribex.NFC.Interface.Controls.NeuTextBox();
            this.neuBRearch = new Zalribex.NFC.Interface.Controls.NeuButton();
            this.neuTreeView = new Zalribex.NFC.Interface.Controls.NeuTreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.neuLabel2 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.txtneuTInput = new Zalribex.NFC.Interface.Controls.NeuTextBox();
            this.neuLabel3 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.txtOutput = new Zalribex.NFC.Interface.Controls.NeuTextBox();
            this.neuLabel4 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.neuLabel5 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.neuContexMenu1 = new Zalribex.NFC.Interface.Controls.NeuContexMenu();
            this.EditmenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.AddChildmenuItem = new System.Windows.Forms.MenuItem();
            this.DelmenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.MovemenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.ExtendmenuItem = new System.Windows.Forms.MenuItem();
            this.txtId = new Zalribex.NFC.Interface.Controls.NeuTextBox();
            this.neuLabel6 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.neuLabel7 = new Zalribex.NFC.Interface.Controls.NeuLabel();
            this.txtSpell_Code = new Zalribex.NFC.Interface.Controls.NeuTextBox();
            this.cbSqlValid = new Zalribex.NFC.Interface.Controls.NeuCheckBox();
            this.checkBoxRoot = new Zalribex.NFC.Interface.Controls.NeuCheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.RichSql = new Zalribex.NFC.Interface.Controls.NeuRichTextBox();
            this.txtMemo = new Zalribex.NFC.Interface.Controls.NeuRichTextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 722);
            this.statusBar1.Size = new System.Drawing.Size(1016, 24);
            // 
            // neuToolBar1
            // 
            this.neuToolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.Inport,
            this.Export,
            this.toolBarButton1,
            this.partInport,
            this.partOutput,
            this.toolBarButton2,
            this.save,
            this.browse,
            this.toolBarButton3,
            this.Exit});
            this.neuToolBar1.DropDownArrows = true;
            this.neuToolBar1.ImageList = this.imageList1;
            this.neuToolBar1.Location = new System.Drawing.Point(0, 0);
            this.neuToolBar1.Name = "neuToolBar1";
            this.neuToolBar1.ShowToolTips = true;
            this.neuToolBar1.Size = new System.Drawing.Size(1016, 55);
            this.neuToolBar1.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuToolBar1.TabIndex = 0;
            this.neuToolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.neuToolBar1_ButtonClick);
            // 
            // Inport
            // 
            this.Inport.DropDownMenu = this.neuContexMenu2;
            this.Inport.ImageIndex = 3;
            this.Inport.Name = "Inport";
            this.Inport.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.Inport.Text = "导入";
            this.Inport.ToolTipText = "导入";
            // 
            // neuContexMenu2
            // 
            this.neuContexMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3});
            this.neuContexMenu2.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "覆盖原有数据";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "不覆盖原有数据";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // Export
            // 
            this.Export.ImageIndex = 2;
            this.Export.Name = "Export";
            this.Export.Text = "导出";
            this.Export.ToolTipText = "导出";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // partInport
            // 
            this.partInport.ImageIndex = 4;
            this.partInport.Name = "partInport";
            this.partInport.Text = "部分导入";
            this.partInport.ToolTipText = "部分导入";
            // 
            // partOutput
            // 
            this.partOutput.ImageIndex = 5;
            this.partOutput.Name = "partOutput";
            this.partOutput.Text = "部分导出";
            this.partOutput.ToolTipText = "部分导出";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // save
            // 
            this.save.ImageIndex = 0;
            this.save.Name = "save";
            this.save.Text = "保存";
            this.save.ToolTipText = "保存";
            // 
            // browse
            // 
            this.browse.ImageIndex = 6;
            this.browse.Name = "browse";
            this.browse.Text = "浏览";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Name = "toolBarButton3";
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Exit
            // 
            this.Exit.ImageIndex = 1;
            this.Exit.Name = "Exit";
            this.Exit.Text = "退出";
            this.Exit.ToolTipText = "退出";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "保存.ico");
            this.imageList1.Images.SetKeyName(1, "退出.ico");
            this.imageList1.Images.SetKeyName(2, "导入.GIF");
            this.imageList1.Images.SetKeyName(3, "导出.GIF");
            this.imageList1.Images.SetKeyName(4, "check-in_16x16.gif");
            this.imageList1.Images.SetKeyName(5, "check-out_16x16.gif");
            this.imageList1.Images.SetKeyName(6, "浏览.GIF");
            // 
            // neuLabel1
            // 
            this.neuLabel1.AutoSize = true;
            this.neuLabel1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel1.Location = new System.Drawing.Point(9, 65);
            this.neuLabel1.Name = "neuLabel1";
            this.neuLabel1.Size = new System.Drawing.Size(184, 16);
            this.neuLabel1.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel1.TabIndex = 3;
            this.neuLabel1.Text = "根据SQL索引搜索SQL语句\r\n";
            // 
            // txtRearch
            // 
            this.txtRearch.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtRearch.Location = new System.Drawing.Point(12, 84);
            this.txtRearch.Name = "txtRearch";
            this.txtRearch.Size = new System.Drawing.Size(659, 26);
            this.txtRearch.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.txtRearch.TabIndex = 0;
            this.txtRearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRearch_KeyUp);
            // 
            // neuBRearch
            // 
            this.neuBRearch.Location = new System.Drawing.Point(677, 84);
            this.neuBRearch.Name = "neuBRearch";
            this.neuBRearch.Size = new System.Drawing.Size(75, 29);
            this.neuBRearch.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuBRearch.TabIndex = 1;
            this.neuBRearch.Text = "搜索";
            this.neuBRearch.Type = Zalribex.NFC.Interface.Controls.General.ButtonType.Normal;
            this.neuBRearch.UseVisualStyleBackColor = true;
            this.neuBRearch.Click += new System.EventHandler(this.neuBRearch_Click);
            // 
            // neuTreeView
            // 
            this.neuTreeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.neuTreeView.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuTreeView.HideSelection = false;
            this.neuTreeView.ImageIndex = 4;
            this.neuTreeView.ImageList = this.imageList2;
            this.neuTreeView.Location = new System.Drawing.Point(0, 0);
            this.neuTreeView.Name = "neuTreeView";
            this.neuTreeView.SelectedImageIndex = 0;
            this.neuTreeView.Size = new System.Drawing.Size(324, 549);
            this.neuTreeView.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuTreeView.TabIndex = 3;
            this.neuTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.neuTreeView_AfterLabelEdit);
            this.neuTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.neuTreeView_AfterSelect);
            this.neuTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.neuTreeView_KeyUp);
            this.neuTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.neuTreeView_BeforeSelect);
            this.neuTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.neuTreeView_MouseDown);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "Aqualix Icon 11.ico");
            this.imageList2.Images.SetKeyName(1, "Aqualix Icon 12.ico");
            this.imageList2.Images.SetKeyName(2, "Aqualix Icon 41.ico");
            this.imageList2.Images.SetKeyName(3, "Aqualix Icon 40.ico");
            this.imageList2.Images.SetKeyName(4, "Aqualix Icon 02.ico");
            // 
            // neuLabel2
            // 
            this.neuLabel2.AutoSize = true;
            this.neuLabel2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel2.Location = new System.Drawing.Point(19, 25);
            this.neuLabel2.Name = "neuLabel2";
            this.neuLabel2.Size = new System.Drawing.Size(40, 16);
            this.neuLabel2.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel2.TabIndex = 7;
            this.neuLabel2.Text = "输入";
            // 
            // txtneuTInput
            // 
            this.txtneuTInput.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtneuTInput.Location = new System.Drawing.Point(65, 22);
            this.txtneuTInput.Name = "txtneuTInput";
            this.txtneuTInput.Size = new System.Drawing.Size(507, 26);
            this.txtneuTInput.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.txtneuTInput.TabIndex = 4;
            this.txtneuTInput.TextChanged += new System.EventHandler(this.txtneuTInput_TextChanged);
            // 
            // neuLabel3
            // 
            this.neuLabel3.AutoSize = true;
            this.neuLabel3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel3.Location = new System.Drawing.Point(19, 54);
            this.neuLabel3.Name = "neuLabel3";
            this.neuLabel3.Size = new System.Drawing.Size(40, 16);
            this.neuLabel3.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel3.TabIndex = 9;
            this.neuLabel3.Text = "输出";
            // 
            // txtOutput
            // 
            this.txtOutput.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtOutput.Location = new System.Drawing.Point(65, 54);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(506, 26);
            this.txtOutput.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.txtOutput.TabIndex = 5;
            this.txtOutput.TextChanged += new System.EventHandler(this.txtneuTInput_TextChanged);
            // 
            // neuLabel4
            // 
            this.neuLabel4.AutoSize = true;
            this.neuLabel4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel4.Location = new System.Drawing.Point(20, 86);
            this.neuLabel4.Name = "neuLabel4";
            this.neuLabel4.Size = new System.Drawing.Size(40, 16);
            this.neuLabel4.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel4.TabIndex = 11;
            this.neuLabel4.Text = "备注";
            // 
            // neuLabel5
            // 
            this.neuLabel5.AutoSize = true;
            this.neuLabel5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel5.Location = new System.Drawing.Point(19, 208);
            this.neuLabel5.Name = "neuLabel5";
            this.neuLabel5.Size = new System.Drawing.Size(64, 16);
            this.neuLabel5.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel5.TabIndex = 13;
            this.neuLabel5.Text = "Sql语句";
            // 
            // neuContexMenu1
            // 
            this.neuContexMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.EditmenuItem,
            this.menuItem5,
            this.AddChildmenuItem,
            this.DelmenuItem,
            this.menuItem6,
            this.MovemenuItem,
            this.menuItem7,
            this.ExtendmenuItem});
            this.neuContexMenu1.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuContexMenu1.Popup += new System.EventHandler(this.neuContexMenu1_Popup);
            // 
            // EditmenuItem
            // 
            this.EditmenuItem.Index = 0;
            this.EditmenuItem.Text = "编辑(&E)";
            this.EditmenuItem.Click += new System.EventHandler(this.EditmenuItem_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "-";
            // 
            // AddChildmenuItem
            // 
            this.AddChildmenuItem.Index = 2;
            this.AddChildmenuItem.Text = "添加子节点(&N)";
            this.AddChildmenuItem.Click += new System.EventHandler(this.AddChildmenuItem_Click);
            // 
            // DelmenuItem
            // 
            this.DelmenuItem.Index = 3;
            this.DelmenuItem.Text = "删除节点(&D)";
            this.DelmenuItem.Click += new System.EventHandler(this.DelmenuItem_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 4;
            this.menuItem6.Text = "-";
            // 
            // MovemenuItem
            // 
            this.MovemenuItem.Index = 5;
            this.MovemenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            this.MovemenuItem.Text = "移动节点(&M)";
            this.MovemenuItem.Click += new System.EventHandler(this.MovemenuItem_Click);
            this.MovemenuItem.Popup += new System.EventHandler(this.MovemenuItem_Popup);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "设置";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            this.menuItem7.Text = "-";
            // 
            // ExtendmenuItem
            // 
            this.ExtendmenuItem.Index = 7;
            this.ExtendmenuItem.Text = "全部展开/折叠(&O)";
            this.ExtendmenuItem.Click += new System.EventHandler(this.ExtendmenuItem_Click);
            // 
            // txtId
            // 
            this.txtId.Location = new System.Drawing.Point(66, 3);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(445, 21);
            this.txtId.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.txtId.TabIndex = 15;
            this.txtId.Visible = false;
            // 
            // neuLabel6
            // 
            this.neuLabel6.AutoSize = true;
            this.neuLabel6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel6.Location = new System.Drawing.Point(35, 3);
            this.neuLabel6.Name = "neuLabel6";
            this.neuLabel6.Size = new System.Drawing.Size(24, 16);
            this.neuLabel6.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel6.TabIndex = 16;
            this.neuLabel6.Text = "ID";
            this.neuLabel6.Visible = false;
            // 
            // neuLabel7
            // 
            this.neuLabel7.AutoSize = true;
            this.neuLabel7.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.neuLabel7.Location = new System.Drawing.Point(20, 179);
            this.neuLabel7.Name = "neuLabel7";
            this.neuLabel7.Size = new System.Drawing.Size(56, 16);
            this.neuLabel7.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.neuLabel7.TabIndex = 18;
            this.neuLabel7.Text = "拼音码";
            // 
            // txtSpell_Code
            // 
            this.txtSpell_Code.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSpell_Code.Location = new System.Drawing.Point(80, 179);
            this.txtSpell_Code.MaxLength = 6;
            this.txtSpell_Code.Name = "txtSpell_Code";
            this.txtSpell_Code.Size = new System.Drawing.Size(374, 26);
            this.txtSpell_Code.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.txtSpell_Code.TabIndex = 7;
            this.txtSpell_Code.TextChanged += new System.EventHandler(this.txtneuTInput_TextChanged);
            // 
            // cbSqlValid
            // 
            this.cbSqlValid.AutoSize = true;
            this.cbSqlValid.Checked = true;
            this.cbSqlValid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSqlValid.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbSqlValid.Location = new System.Drawing.Point(460, 181);
            this.cbSqlValid.Name = "cbSqlValid";
            this.cbSqlValid.Size = new System.Drawing.Size(83, 20);
            this.cbSqlValid.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.cbSqlValid.TabIndex = 8;
            this.cbSqlValid.Text = "Sql有效";
            this.cbSqlValid.UseVisualStyleBackColor = true;
            // 
            // checkBoxRoot
            // 
            this.checkBoxRoot.AutoSize = true;
            this.checkBoxRoot.Checked = true;
            this.checkBoxRoot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRoot.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxRoot.Location = new System.Drawing.Point(758, 87);
            this.checkBoxRoot.Name = "checkBoxRoot";
            this.checkBoxRoot.Size = new System.Drawing.Size(219, 20);
            this.checkBoxRoot.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.checkBoxRoot.TabIndex = 2;
            this.checkBoxRoot.Text = "是否以当前节点为搜索起点";
            this.checkBoxRoot.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(12, 116);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.neuTreeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtneuTInput);
            this.splitContainer1.Panel2.Controls.Add(this.RichSql);
            this.splitContainer1.Panel2.Controls.Add(this.txtMemo);
            this.splitContainer1.Panel2.Controls.Add(this.cbSqlValid);
            this.splitContainer1.Panel2.Controls.Add(this.neuLabel5);
            this.splitContainer1.Panel2.Controls.Add(this.txtOutput);
            this.splitContainer1.Panel2.Controls.Add(this.neuLabel2);
            this.splitContainer1.Panel2.Controls.Add(this.neuLabel3);
            this.splitContainer1.Panel2.Controls.Add(this.txtSpell_Code);
            this.splitContainer1.Panel2.Controls.Add(this.neuLabel4);
            this.splitContainer1.Panel2.Controls.Add(this.txtId);
            this.splitContainer1.Panel2.Controls.Add(this.neuLabel6);
            this.splitContainer1.Panel2.Controls.Add(this.neuLabel7);
            this.splitContainer1.Size = new System.Drawing.Size(973, 579);
            this.splitContainer1.SplitterDistance = 324;
            this.splitContainer1.TabIndex = 22;
            // 
            // RichSql
            // 
            this.RichSql.AcceptsTab = true;
            this.RichSql.Location = new System.Drawing.Point(37, 227);
            this.RichSql.Name = "RichSql";
            this.RichSql.Size = new System.Drawing.Size(534, 320);
            this.RichSql.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.RichSql.TabIndex = 19;
            this.RichSql.Text = "";
            this.RichSql.WordWrap = false;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(66, 86);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(506, 87);
            this.txtMemo.Style = Zalribex.NFC.Interface.Controls.StyleType.System;
            this.txtMemo.TabIndex = 6;
            this.txtMemo.Text = "";
            this.txtMemo.TextChanged += new System.EventHandler(this.txtneuTInput_TextChanged);
            // 
            // frmSqlManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 746);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.neuToolBar1);
            this.Controls.Add(this.txtRearch);
            this.Controls.Add(this.checkBoxRoot);
            this.Controls.Add(this.neuBRearch);
            this.Controls.Add(this.neuLabel1);
            this.KeyPreview = true;
            this.Name = "frmSqlManager";
            this.Text = "Sql管理工具";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSqlManager_FormClosing);
            this.Load += new System.EventHandler(this.frmSqlManager_Load);
            this.Controls.SetChildIndex(this.neuLabel1, 0);
            this.Controls.SetChildIndex(this.neuBRearch, 0);
            this.Controls.SetChildIndex(this.checkBoxRoot, 0);
            this.Controls.SetChildIndex(this.txtRearch, 0);
            this.Controls.SetChildIndex(this.neuToolBar1, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.statusBar1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
	}
}
