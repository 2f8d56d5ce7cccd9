/*
 * Starts a single instance of the menu program. It holds one named mutex for the whole run and
 * briefly opens a second named mutex only to learn whether it already exists. If either one
 * existed, a topmost warning is shown and the program exits; otherwise DlgMain runs, and the held
 * mutex is released when its message loop ends.
 */
using ActController2Menu.Dlg;
using ActController2Menu.Properties;
using System;
using System.Windows.Forms;

namespace ActController2Menu
{
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントです。
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			string MUTEX_MAINFORM = "ActMain";
			string MUTEX_MENUFORM = "ActMenu";

			System.Threading.Mutex menuMutex;

			bool menuCreatedNew, mainCreatedNew;

			menuMutex = new System.Threading.Mutex(true, MUTEX_MENUFORM, out menuCreatedNew);
			System.Threading.Mutex mainMutex = new System.Threading.Mutex(true, MUTEX_MAINFORM, out mainCreatedNew);
			// Closing at once keeps this process from holding the second name; only whether it
			// already existed matters.
			mainMutex.Close();

			if (menuCreatedNew == false || mainCreatedNew == false)
			{
				// 二重起動
				using (Form frm = new Form()
				{
					TopMost = true
				})
				{
					MessageBox.Show(frm, Resources.MsgErrorDoubleStart, "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				menuMutex.Close(); // ミューテックス開放
				return;
			}
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				Application.Run(new DlgMain());
			}
			finally
			{
				menuMutex.ReleaseMutex(); // ミューテックス開放
				menuMutex.Close();
			}
		}
	}
}
