using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;

namespace SqlManager.Tests
{
	/// <summary>
	/// Opens frmSqlManager on the tests' database as Program does, and answers every modal
	/// window it shows: a message box is recorded and closed with the next queued answer
	/// (No when none is queued), a file dialog gets the queued file name, and any other
	/// dialog is handed to the test.
	/// </summary>
	public sealed class FormHarness : IDisposable
	{
		public readonly frmSqlManager Form;
		public readonly List<string> Messages = new List<string>();
		public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
		public readonly Queue<string> FileNames = new Queue<string>();
		public Action<Form> OtherDialog;
		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		/// <summary>Empties COM_SQL and COM_SQL_TEMP and stores the rows given (ID, MODUAL, TYPE, NAME1).</summary>
		public static void ResetDatabase(params string[][] rows)
		{
			Execute("TRUNCATE COM_SQL, COM_SQL_TEMP");
			foreach (string[] row in rows)
				Execute("INSERT INTO COM_SQL(ID,MODUAL,TYPE,NAME1,MEMO,INPUT,OUTPUT,SPELL_CODE,ISVALID) VALUES(@id,@modual,@type,@name,'memo ' || @id,'in','out','SP','1')",
					"id", row[0], "modual", row[1], "type", row[2], "name", row[3]);
		}

		public static object Execute(string sql, params object[] namesAndValues)
		{
			using (var connection = Open())
			{
				var command = new NpgsqlCommand(sql, connection);
				for (int i = 0; i < namesAndValues.Length; i += 2)
					command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
				return command.ExecuteScalar();
			}
		}

		private static NpgsqlConnection Open()
		{
			var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SqlManager"].ConnectionString);
			connection.Open();
			return connection;
		}

		/// <summary>The statement texts in COM_SQL (or another table) by ID.</summary>
		public static Dictionary<string, string> Stored(string table = "COM_SQL")
		{
			var result = new Dictionary<string, string>();
			using (var connection = Open())
			{
				using (var reader = new NpgsqlCommand("SELECT ID, concat(MODUAL, '/', TYPE, '/', NAME1) FROM " + table, connection).ExecuteReader())
					while (reader.Read()) result[reader.GetString(0)] = reader.GetString(1);
			}
			return result;
		}

		private static readonly BlockingCollection<Action> bodies = StartWindowThread();

		/// <summary>
		/// Starts the one thread that shows every test's windows, as the program has one. Mono's X11
		/// driver hands a window's X events only to the thread that made it, so windows made on a
		/// thread of each test's own stayed on the display after that thread had ended.
		/// </summary>
		private static BlockingCollection<Action> StartWindowThread()
		{
			var queue = new BlockingCollection<Action>();
			var thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); });
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return queue;
		}

		/// <summary>Runs a test body on the thread that shows the tests' windows.</summary>
		public static void Run(Action<FormHarness> body)
		{
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				bodies.Add(() =>
				{
					try
					{
						using (var harness = new FormHarness()) body(harness);
					}
					catch (Exception ex) { error = ex; }
					done.Set();
				});
				done.Wait();
			}
			if (error != null) throw new Exception(error.Message, error);
		}

		private FormHarness()
		{
			timer.Interval = 50;
			timer.Tick += delegate { AnswerDialogs(); };
			timer.Start();
			Form = new frmSqlManager();
			Form.Show();
			Application.DoEvents();
		}

		private void AnswerDialogs()
		{
			foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!dialog.Modal || dialog.Tag != null) continue;
				dialog.Tag = "answered";
				FieldInfo text = dialog.GetType().GetField("msgbox_text", Any);
				if (text != null)
				{
					Messages.Add((string)text.GetValue(dialog));
					dialog.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.No;
				}
				else if (dialog.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"))
				{
					AllControls(dialog).OfType<ComboBox>().First(c => c.Items.Count == 0 || c.Text == "").Text = FileNames.Dequeue();
					AllControls(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
				}
				else OtherDialog(dialog);
			}
		}

		public static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in AllControls(child)) yield return grandChild;
			}
		}

		public T Field<T>(string name) { return (T)typeof(frmSqlManager).GetField(name, Any).GetValue(Form); }

		public object Call(string method, params object[] args)
		{
			try { return typeof(frmSqlManager).GetMethod(method, Any).Invoke(Form, args); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
		}

		public DataTable Table { get { return Field<DataSet>("ds").Tables["Com_Sql"]; } }

		public TreeView Tree { get { return Field<TreeView>("neuTreeView"); } }

		/// <summary>Clicks the toolbar button with this text.</summary>
		public void Click(string button)
		{
			ToolBar toolBar = Field<ToolBar>("neuToolBar1");
			Call("neuToolBar1_ButtonClick", toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons.Cast<ToolBarButton>().First(b => b.Text == button)));
		}

		/// <summary>Finds a node by its path below the root, such as "Fee\Query\Fee.Query.1".</summary>
		public TreeNode Node(string path)
		{
			return Find(Tree.Nodes, "设置" + (path == "" ? "" : "\\" + path));
		}

		private static TreeNode Find(TreeNodeCollection nodes, string fullPath)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.FullPath == fullPath) return node;
				TreeNode found = Find(node.Nodes, fullPath);
				if (found != null) return found;
			}
			return null;
		}

		public void Select(string path) { Tree.SelectedNode = Node(path); Application.DoEvents(); }

		public void Dispose()
		{
			timer.Dispose();
			Form.Dispose();
			// Mono only queues the windows' destruction; a pass through the messages sends it on
			// before the thread waits for the next test.
			Application.DoEvents();
		}
	}
}
