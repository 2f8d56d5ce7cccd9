using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Ctrl;

namespace ActController2.Dlg
{
    /// <summary>
    /// Runs a work method on a BackgroundWorker while showing a message and a progress bar. The
    /// work gets a ProgressThreadArgument and reports progress as ReportProgress(value,
    /// (object)maximum). The dialog closes with OK and the work's e.Result in Result when the work
    /// ends, or with Cancel when it was cancelled (Cancel button) or failed.
    /// </summary>
    public class DlgProgress : Form
    {
        public class ProgressThreadArgument
        {
            public bool IsScan { get; set; }
        }

        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly ProgressThreadArgument argument;
        private readonly ColorProgressBar progressBar;
        private readonly Button buttonCancel;

        /// <summary>The work's e.Result; null when it was cancelled or failed.</summary>
        public object Result { get; private set; }

        public DlgProgress(string message, DoWorkEventHandler work, bool isScan)
        {
            argument = new ProgressThreadArgument { IsScan = isScan };
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(400, 120);
            var label = new Label { Text = message, Location = new Point(12, 12), Size = new Size(376, 36) };
            progressBar = new ColorProgressBar
            {
                Location = new Point(12, 52),
                Size = new Size(376, 16),
                BackColor = Color.FromArgb(220, 221, 221),
                ForeColor = Color.FromArgb(0, 116, 190),
            };
            buttonCancel = new Button { Text = "Cancel", Location = new Point(308, 80), Size = new Size(80, 28) };
            buttonCancel.Click += (s, e) => { buttonCancel.Enabled = false; worker.CancelAsync(); };
            Controls.AddRange(new Control[] { label, progressBar, buttonCancel });

            worker.DoWork += work;
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            worker.RunWorkerAsync(argument);
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is int maximum && maximum > 0)
            {
                progressBar.Maximum = maximum;
            }
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result may only be read when the work neither failed nor was cancelled.
            var ok = e.Error == null && !e.Cancelled;
            Result = ok ? e.Result : null;
            DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                worker.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
