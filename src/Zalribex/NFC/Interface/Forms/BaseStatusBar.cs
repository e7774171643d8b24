/*
 * A Form base class that adds one StatusBar control, which subclasses reach through the protected
 * statusBar1 field.
 */
using System;
using System.Windows.Forms;

namespace Zalribex.NFC.Interface.Forms
{
	/// <summary>
	/// 带状态栏的窗口基类
	/// </summary>
	public class BaseStatusBar : Form
	{
		protected StatusBar statusBar1;

		public BaseStatusBar()
		{
			this.statusBar1 = new StatusBar();
			this.statusBar1.Name = "statusBar1";
			this.Controls.Add(this.statusBar1);
		}
	}
}
