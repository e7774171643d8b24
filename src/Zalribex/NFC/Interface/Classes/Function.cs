/*
 * Keeps at most one borderless wait window in a static field: ShowWaitForm creates it on the first
 * call and HideWaitForm closes it and clears the field. Calls in between only change the label
 * text, and Refresh repaints at once so the new text shows while the caller keeps working.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalribex.NFC.Interface.Classes
{
	/// <summary>
	/// 界面公用函数
	/// </summary>
	public class Function
	{
		private static Form waitForm;

		/// <summary>
		/// 显示等待窗口；已显示时只更换提示文字
		/// </summary>
		public static void ShowWaitForm(string text)
		{
			if (waitForm == null)
			{
				waitForm = new Form();
				waitForm.FormBorderStyle = FormBorderStyle.None;
				waitForm.StartPosition = FormStartPosition.CenterScreen;
				waitForm.ShowInTaskbar = false;
				waitForm.Size = new Size(360, 60);
				Label label = new Label();
				label.Dock = DockStyle.Fill;
				label.TextAlign = ContentAlignment.MiddleCenter;
				waitForm.Controls.Add(label);
				waitForm.Show();
			}
			// Controls[0] is the label added above, which is the window's only child.
			waitForm.Controls[0].Text = text;
			waitForm.Refresh();
		}

		/// <summary>
		/// 关闭等待窗口；没有显示时什么也不做
		/// </summary>
		public static void HideWaitForm()
		{
			if (waitForm != null)
			{
				waitForm.Close();
				waitForm = null;
			}
		}
	}
}
