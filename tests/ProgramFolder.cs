using System.IO;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// The code reads its data files and plug-ins beside the running program
    /// (Application.ExecutablePath) and in the working folder, which is out/ when the programs
    /// run. Under dotnet test the program is the test host, so the build's Sys and plugins
    /// folders are linked there, and the working folder becomes out/.
    /// </summary>
    public static class ProgramFolder
    {
        public static readonly string Build = Path.GetDirectoryName(typeof(ProgramFolder).Assembly.Location);

        static ProgramFolder()
        {
            var host = Path.GetDirectoryName(Application.ExecutablePath);
            foreach (var name in new[] { "Sys", "plugins" })
            {
                var target = Path.Combine(host, name);
                var source = Path.GetFullPath(Path.Combine(Build, "..", name));
                if (host != Build && Directory.Exists(source))
                {
                    System.Diagnostics.Process.Start("ln", $"-sfn \"{source}\" \"{target}\"").WaitForExit();
                }
            }
            Directory.SetCurrentDirectory(Path.GetFullPath(Path.Combine(Build, "..")));
        }

        public static void Ensure() { }
    }
}
