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
		/// <summary>
		/// The menu mutex is created already owned, so while the menu runs a second start sees
		/// createdNew as false.
		/// </summary>
		[STAThread]
		static void Main()
		{
			string MUTEX_MAINFORM = "ActMain";
			string MUTEX_MENUFORM = "ActMenu";

			System.Threading.Mutex menu;

			bool menuOpen, mainOpen;

			menu = new System.Threading.Mutex(true, MUTEX_MENUFORM, out menuOpen);
			// Only checks whether the main application holds its mutex. The handle is closed at
			// once, so this process never keeps it.
			System.Threading.Mutex wkMain = new System.Threading.Mutex(true, MUTEX_MAINFORM, out mainOpen);
			wkMain.Close();

			if (menuOpen == false || mainOpen == false)
			{
				// 二重起動
				using (Form frm = new Form()
				{
					TopMost = true
				})
				{
					MessageBox.Show(frm, Resources.MsgErrorDoubleStart, "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				menu.Close(); // ミューテックス開放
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
				// ReleaseMutex must run on the owning thread, which is this thread, before the
				// handle is closed.
				menu.ReleaseMutex(); // ミューテックス開放
				menu.Close();
			}
		}
	}
}
