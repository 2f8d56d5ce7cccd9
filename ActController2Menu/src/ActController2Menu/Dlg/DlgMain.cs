/*
 * Builds a fixed-size launcher window with a logo and two buttons, each starting one program from
 * the launcher's own folder. CreateButton ties each button to a file name, and StartProgram
 * resolves that name against the executable's directory. A successful start closes the launcher,
 * while a failure shows the exception message and leaves it open.
 */
using ActController2.Ctrl;
using ActController2Menu.Properties;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ActController2Menu.Dlg
{
	/// <summary>
	/// Launcher: starts the main program or the easy program from this folder, then closes.
	/// </summary>
	public class DlgMain : Form
	{
		public const string MainProgramFile = "ActController2.exe";
		public const string EasyProgramFile = "ActEasyController2.exe";

		public DlgMain()
		{
			Text = "ActController2";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(420, 220);
			BackColor = Color.White;

			var logo = new LabelImage { Image = Resources.smc, Location = new Point(10, 10), Size = new Size(400, 60) };
			Controls.Add(logo);
			logo.Initialize();
			Controls.Add(CreateButton(MainProgramFile, new Point(20, 90)));
			Controls.Add(CreateButton(EasyProgramFile, new Point(215, 90)));
		}

		private ControlEllipse CreateButton(string file, Point location)
		{
			var button = new ControlEllipse
			{
				Text = Path.GetFileNameWithoutExtension(file),
				BackgroundImage = Resources.controller,
				Location = location,
				Size = new Size(185, 100),
				BackColor = Color.SteelBlue,
				ForeColor = Color.White,
				MouseOverBackColor = Color.LightSteelBlue,
				MouseOverForeColor = Color.Black,
				RadiusLeft = 10,
				RadiusRight = 10,
			};
			// The lambda captures this call's file, so each button starts its own program.
			button.Click += (s, e) => StartProgram(file);
			return button;
		}

		/// <summary>Starts a program that lies beside the launcher and closes the launcher.</summary>
		public void StartProgram(string file)
		{
			var path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), file);
			try
			{
				// The started program gets its own folder as its current directory.
				Process.Start(new ProcessStartInfo(path) { WorkingDirectory = Path.GetDirectoryName(path), UseShellExecute = true });
				// Reached only when Process.Start did not throw.
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
