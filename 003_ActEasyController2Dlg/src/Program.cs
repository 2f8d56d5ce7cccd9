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
        /// Holds the "ActMain" mutex while the window runs, as the main program does, so the
        /// launcher does not start a second program on the same ports.
        /// </summary>
        [STAThread]
        static void Main()
        {
            using (var main = new Mutex(true, "ActMain", out var mainOpen))
            {
                if (!mainOpen)
                {
                    // 二重起動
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
                    main.ReleaseMutex();
                }
            }
        }
    }
}
