/*
 * Starts the Windows Forms app: it turns on visual styles, sets the default text rendering, then
 * runs frmSqlManager as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace SqlManager
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmSqlManager());
        }
    }
}
