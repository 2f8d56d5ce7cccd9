/*
 * Lets the user choose the COM port to try first and the baud rates to search, then saves both to
 * the settings and runs the port search again. The constructor lists the devices from
 * JxcSerialPorts, preselects the one whose PortNo matches the saved COMPort, and checks the rates
 * found in the ports' SearchBaudrateList. OK turns the checked rates into the CheckBaudrate bit
 * mask and saves the settings, and only then calls InitSearchBaudrateList. It then runs
 * SearchAvailablePorts under DlgProgress and closes with OK. Cancel closes without saving
 * anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActController2.Serial;

namespace ActController2.Dlg
{
    /// <summary>
    /// Communication setup: the baud rates to search and the COM port to try first. OK saves them
    /// to the settings (CheckBaudrate, COMPort) and searches the ports for controllers again, so
    /// that the caller finds the controllers in the ports' slave information afterwards.
    /// </summary>
    public class DlgCommSetup : Form
    {
        /// <summary>The rates JxcSerialPorts can search, in its bit order.</summary>
        private static readonly uint[] BaudRates = { 9600, 19200, 38400, 57600, 115200, 230400 };

        private readonly JxcSerialPorts ports;
        private readonly CheckedListBox listBaudRate;
        private readonly ComboBox comboPort;
        /// <summary>
        /// Kept in the same order as comboPort's items, so the combo's SelectedIndex indexes this
        /// list directly in ButtonOk_Click.
        /// </summary>
        private readonly List<JxcSerialPort> devices;
        private readonly Button buttonOk;

        public DlgCommSetup(JxcSerialPorts ports)
        {
            this.ports = ports;
            Text = "Communication setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(300, 250);

            var labelPort = new Label { Text = "COM port", Location = new Point(12, 14), Size = new Size(90, 20) };
            comboPort = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 12), Size = new Size(178, 24) };
            // Listing the devices closes the open ports; the search on OK opens them again.
            devices = ports.GetAvailableDeviceList();
            foreach (var device in devices)
            {
                comboPort.Items.Add(device.DeviceName);
                // If several devices match, the last one stays selected. With no match, the first
                // device is chosen below. With no devices, nothing is selected and OK leaves
                // COMPort as it was.
                if (device.PortNo == Properties.Settings.Default.COMPort)
                {
                    comboPort.SelectedIndex = comboPort.Items.Count - 1;
                }
            }
            if (comboPort.SelectedIndex < 0 && comboPort.Items.Count > 0)
            {
                comboPort.SelectedIndex = 0;
            }

            var labelBaud = new Label { Text = "Baud rates to search", Location = new Point(12, 48), Size = new Size(276, 20) };
            listBaudRate = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 70), Size = new Size(276, 124) };
            // A null search list counts as no rates checked, so the OK button starts out disabled.
            var searched = ports.SearchBaudrateList ?? new List<uint>();
            foreach (var rate in BaudRates)
            {
                listBaudRate.Items.Add(rate.ToString(), searched.Contains(rate));
            }
            // ItemCheck fires before the item's checked state changes, so the count is read later
            // through BeginInvoke. For example, unchecking the last checked rate gives a count of
            // 0 and disables OK.
            listBaudRate.ItemCheck += (s, e) => BeginInvoke(new MethodInvoker(() => buttonOk.Enabled = listBaudRate.CheckedItems.Count > 0));

            buttonOk = new Button { Text = "OK", Location = new Point(122, 210), Size = new Size(80, 28), Enabled = searched.Count > 0 };
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(208, 210), Size = new Size(80, 28) };
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelPort, comboPort, labelBaud, listBaudRate, buttonOk, buttonCancel });
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // The items were added as rate.ToString(), so parsing them gives the rates back, e.g.
            // "115200" becomes 115200.
            var rates = listBaudRate.CheckedItems.Cast<string>().Select(uint.Parse).ToList();
            // The bit mask has bit 0 for 9600 up to bit 5 for 230400, so checking only 115200
            // saves 16.
            Properties.Settings.Default.CheckBaudrate = ports.GetSearchBaudRateSettingFromsList(rates);
            // An empty port list leaves SelectedIndex at -1, and the saved port then stays
            // unchanged.
            if (comboPort.SelectedIndex >= 0)
            {
                Properties.Settings.Default.COMPort = (int)devices[comboPort.SelectedIndex].PortNo;
            }
            Properties.Settings.Default.Save();
            ports.InitSearchBaudrateList();
            // The search runs on the BackgroundWorker with isScan false, and ShowDialog blocks
            // until the search ends, fails or is cancelled.
            using (var dlg = new DlgProgress(Text, (s, args) => args.Result = ports.SearchAvailablePorts((BackgroundWorker)s), false))
            {
                dlg.ShowDialog(this);
            }
            // Setting DialogResult closes this modal dialog with OK, even when the search was
            // cancelled.
            DialogResult = DialogResult.OK;
        }
    }
}
