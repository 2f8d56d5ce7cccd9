using System;
using System.Windows.Forms;
using ActController2.Calveto;

namespace ActController2.Plugin
{
	/// <summary>
	/// Base of every plug-in window: an MDI child of the main window that follows the connected
	/// controller, the unit, the setup and the user level.
	/// </summary>
	public class PluginMainDialog : Form
	{
		protected IMain mainInterface;
		protected JXCController.Slave currentSlave;
		protected bool isShowUpDownloadMessage = Setup.IsShowUpDownloadMessage;

		/// <summary>Made before the derived InitializeComponent, which sets the tips of its controls.</summary>
		public ToolTip ToolTip { get; } = new ToolTip();

		/// <summary>The state to keep in the plug-in's settings.</summary>
		public FormWindowState SaveWindowState => WindowState;

		private Control currentDisabledToolTipControl;

		public PluginMainDialog(IMain parent)
		{
			mainInterface = parent;
			if (parent is Form main && main.IsMdiContainer)
			{
				MdiParent = main;
			}
			ToolTip.Active = Setup.IsShowToolTipHint;
		}

		protected virtual void InitToolTip() { }

		public virtual void ChangeController(JXCController.Slave slave)
		{
			currentSlave = slave;
		}

		public virtual void UpdateIoStatus(JXCController.Slave slave) { }

		public virtual void UpdateUnit() { }

		public virtual void UpdateSetup()
		{
			isShowUpDownloadMessage = Setup.IsShowUpDownloadMessage;
		}

		public virtual void UpdateUser() { }

		public virtual void UpdateVisibleToolTip()
		{
			ToolTip.Active = Setup.IsShowToolTipHint;
		}

		/// <summary>
		/// Disabled controls raise no mouse events, so their container shows the child's tip.
		/// </summary>
		protected void ToolTipBase_MouseMove(object sender, MouseEventArgs e)
		{
			var childControl = ((Control)sender).GetChildAtPoint(e.Location);
			if (childControl != currentDisabledToolTipControl)
			{
				ToolTipBase_MouseLeave(sender, e);
			}
			if (ToolTip.Active && childControl != null && !childControl.Enabled && currentDisabledToolTipControl == null)
			{
				ToolTip.Show(ToolTip.GetToolTip(childControl), childControl, childControl.Width >> 1, childControl.Height >> 1);
				currentDisabledToolTipControl = childControl;
			}
		}

		protected void ToolTipBase_MouseLeave(object sender, EventArgs e)
		{
			if (currentDisabledToolTipControl != null)
			{
				ToolTip.Hide(currentDisabledToolTipControl);
				currentDisabledToolTipControl = null;
			}
		}
	}
}
