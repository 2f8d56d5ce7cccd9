using System.Drawing;
using System.Windows.Forms;

namespace ParameterSetup.Dlg
{
	/// <summary>
	/// Shows the description of a parameter in a larger, resizable window.
	/// </summary>
	public class DlgInfo : Form
	{
		public DlgInfo(string title, RichTextBox source)
		{
			this.Text = title;
			this.ClientSize = new Size(520, 360);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.MinimizeBox = false;
			this.Controls.Add(new RichTextBox
			{
				Dock = DockStyle.Fill,
				ReadOnly = true,
				BackColor = Color.White,
				BorderStyle = BorderStyle.None,
				Font = source.Font,
				Rtf = source.Rtf,
			});
		}
	}
}
