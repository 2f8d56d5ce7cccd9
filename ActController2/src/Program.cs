using System;
using System.Threading;
using System.Windows.Forms;

namespace ActController2
{
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントです。
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Holds the "ActMain" mutex that the launcher checks while the main window runs.
		/// </summary>
		[STAThread]
		static void Main()
		{
			using (var mutex = new Mutex(true, "ActMain", out bool isCreated))
			{
				Properties.Resources.Culture = Thread.CurrentThread.CurrentUICulture;
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new Dlg.DlgMain());
				if (isCreated)
				{
					mutex.ReleaseMutex();
				}
			}
		}
	}
}
