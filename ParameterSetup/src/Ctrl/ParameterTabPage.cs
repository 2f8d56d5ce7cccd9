using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using ActController2.Calveto;
using JXCController;
using ParameterSetup.Calveto;

namespace ParameterSetup.Ctrl
{
	/// <summary>
	/// One tab of the definition file: a word range of the parameter area, the protect levels that
	/// show it, and its parameters. The page and its grid are made by CreateDataGridView.
	/// </summary>
	[Serializable]
	public class ParameterTabPage
	{
		public uint WordAddressDec { get; set; }
		public uint WordLength { get; set; }
		public Protect.ProtectFlg AvailableUsers { get; set; } = Protect.ProtectFlg.User;
		public string Text { get; set; } = string.Empty;
		public bool Useable { get; set; } = true;
		public JxcParams ParamList { get; set; } = new JxcParams { Params = new List<ParamBase>() };

		[XmlIgnore]
		public TabPage TabPage { get; private set; }
		[XmlIgnore]
		public ParameterTabPageControl TabPageControl { get; private set; }

		/// <summary>
		/// Makes the tab page with a grid of the given parameters (one row each, in list order).
		/// </summary>
		public void CreateDataGridView(List<ParamBase> paramList)
		{
			this.TabPageControl = new ParameterTabPageControl(paramList);
			this.TabPage = new TabPage(this.Text) { Name = this.Text };
			this.TabPage.Controls.Add(this.TabPageControl);
		}

		/// <summary>
		/// Shows a row with a condition only while the word at its RefAddress (controller value if
		/// IsRefEeprom, else the edit buffer) holds the condition's Value; no controller reads 0.
		/// </summary>
		public void ResetCndVisible(Slave controller)
		{
			var grid = this.TabPageControl.DataGridView;
			grid.CurrentCell = null;
			for (int i = 0; i < grid.Params.Count; i++)
			{
				RefAddress reference = grid.Params[i].CndVisible?.RefAddress;
				if (reference != null)
				{
					uint address = (uint)Math.Abs(reference.WordAddressDec);
					List<byte> word = reference.IsRefEeprom ? controller?.ReadEeprom(address, 1) : controller?.ReadBufferData(address, 1);
					int value = word == null ? 0 : (word[0] << 8) | word[1];
					grid.Rows[i].Visible = value == grid.Params[i].CndVisible.Value;
				}
			}
		}
	}

	/// <summary>
	/// The content of a parameter tab page: its grid, filling the page.
	/// </summary>
	public class ParameterTabPageControl : UserControl
	{
		public ParameterDagaGridView DataGridView { get; }

		public ParameterTabPageControl(List<ParamBase> paramList)
		{
			this.Dock = DockStyle.Fill;
			this.DataGridView = new ParameterDagaGridView(paramList) { Dock = DockStyle.Fill };
			this.Controls.Add(this.DataGridView);
		}
	}
}
