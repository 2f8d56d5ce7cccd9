using ActEasyController2.Dlg;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ActEasyController2
{
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Holds the "ActMain" mutex that the launcher checks while the window runs, as the main
        /// program does.
        /// </summary>
        [STAThread]
        static void Main()
        {
            using (var mutex = new Mutex(true, "ActMain"))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new DlgMain());
                mutex.ReleaseMutex();
            }
        }
    }
}
