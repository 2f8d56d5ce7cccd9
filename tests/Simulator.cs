using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The controller simulator (stubs/ControllerSimulator) on a pty linked as COM1 in the working
    /// folder, as the README's run does; extra image lines override stubs/image.txt.
    /// </summary>
    public sealed class Simulator : IDisposable
    {
        private readonly Process socat;
        private readonly string link;

        public Simulator(params string[] imageLines)
        {
            ProgramFolder.Ensure();
            link = Path.Combine(Directory.GetCurrentDirectory(), "COM1");
            var stubs = Path.GetFullPath(Path.Combine(ProgramFolder.Build, "..", "stubs"));
            var image = Path.GetTempFileName();
            File.WriteAllLines(image, File.ReadAllLines(Path.Combine(stubs, "image.txt")).Concat(imageLines));
            File.Delete(link);
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={link} EXEC:\"mono {stubs}/ControllerSimulator.exe {image}\"") { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(link); i++)
            {
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (!socat.HasExited)
            {
                socat.Kill();
            }
            socat.WaitForExit();
            File.Delete(link);
        }
    }

    /// <summary>Answers the modal dialogs that a job opens, and waits for the program.</summary>
    public static class Ui
    {
        /// <summary>Runs the message loop until the condition holds (or the time is up).</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// While the action runs, a file dialog gets the file name (of a file that does not exist
        /// yet, when saving) and its Save/Open button; a message box gets the button with the given
        /// text; a print preview is closed once it has drawn. Returns the texts of the forms it
        /// answered, with their labels and list items.
        /// </summary>
        public static List<string> Answer(Action action, string fileName = null, string button = "OK")
        {
            var answered = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (form is PrintPreviewDialog)
                    {
                        // Closed at the tick after it was first seen, once it has drawn its pages.
                        if (answered.Contains(form.Text))
                        {
                            form.Close();
                        }
                        answered.Add(form.Text);
                        continue;
                    }
                    var buttons = All(form).OfType<Button>().ToList();
                    var box = All(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    var target = box != null ? buttons.Find(b => b.Text == "Save" || b.Text == "Open") : buttons.Find(b => b.Text == button);
                    if (target != null && (box == null || fileName != null))
                    {
                        answered.Add(form.Text + ": " + string.Join(" ", All(form).OfType<Label>().Select(l => l.Text).Concat(All(form).OfType<ListBox>().SelectMany(l => l.Items.Cast<object>().Select(i => i.ToString())))));
                        if (box != null)
                        {
                            box.Text = fileName;
                        }
                        target.PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return answered;
        }

        /// <summary>
        /// While the action runs, clicks the given buttons in turn, each in the newest modal
        /// window once it shows that button (a window opened from another one comes first).
        /// </summary>
        public static void Press(Action action, params string[] buttons)
        {
            var next = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                var target = form == null || next == buttons.Length ? null : All(form).OfType<Button>().FirstOrDefault(b => b.Text == buttons[next]);
                if (target != null)
                {
                    // Clicked from the message loop, not from this tick: a window it opens gets its ticks.
                    next++;
                    form.BeginInvoke(new Action(target.PerformClick));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Equal(buttons.Length, next);
        }

        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
