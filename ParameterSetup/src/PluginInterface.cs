/*
 * Registers a main parameter window and an extended window with the host, and wires View, Extend,
 * File and Action menu entries to them. Each menu lambda looks up its dialog through the dlgMains
 * index at click time. Controller changes go to both dialogs, and the editing check asks both.
 * Window visibility, state and bounds for each dialog, plus Id, Enable and Permission, are read
 * from user settings in LoadIniDatas and written back in SaveIniFile. The constructor must add the
 * dialogs before building menus that index dlgMains by DialogId.
 */
using System;
using System.Windows.Forms;

using ParameterSetup.Dlg;
using ParameterSetup.Properties;

using ActController2.Ctrl;
using ActController2.Plugin;
using JXCController;

namespace ParameterSetup
{
	/// <summary>
	/// Plug-in entry for the parameter setup: the main window (DlgMain) and the extended window
	/// (DlgExtend), with their menu entries.
	/// </summary>
	public class PluginInterface : PluginDefine
	{
		/// <summary>
		/// Indexes dlgMains, in the order the dialogs are added in the constructor.
		/// </summary>
		enum DialogId
		{
			Main,
			Extend,
		}

		/// <summary>
		/// The cast throws InvalidCastException if the entry at this index is not a DlgMain, for
		/// example if the Add order in the constructor changes.
		/// </summary>
		private DlgMain MainDialog => (DlgMain)dlgMains[(int)DialogId.Main].Dialog;
		private DlgExtend ExtendDialog => (DlgExtend)dlgMains[(int)DialogId.Extend].Dialog;

		public PluginInterface(IMain parent) : base(parent)
		{
			Name = Resources.Name;
			Description = Resources.Description;

			// Only DlgMain receives this plug-in instance; DlgExtend gets just the host.
			dlgMains.Add(new DialogInfo(new DlgMain(parent, this), parent, Name));
			dlgMains.Add(new DialogInfo(new DlgExtend(parent), parent, Resources.NameExtend));

			// [View] - the main window, [Extend] - the extended window
			MenuViewInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, Description) { DialogInfo = dlgMains[(int)DialogId.Main] }));
			// Indexing [0] assumes the entry added on the previous line is the first in the list.
			MenuViewInfos[0].SetShowWindowEvent();
			MenuExtendInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Resources.NameExtend, Resources.DescriptionExtend) { DialogInfo = dlgMains[(int)DialogId.Extend] }));
			MenuExtendInfos[0].SetShowWindowEvent();

			// [File] - save, load, print
			MenuFileSaveInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Resources.MenuFileBackup, null, (s, e) => MainDialog.SaveFile()) { ToolTipTextBase = Resources.ToolTipBtnSave }));
			// Save and load share the MenuFileBackup label but sit in separate menu lists, so only
			// the tooltip tells them apart.
			MenuFileLoadInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Resources.MenuFileBackup, null, (s, e) => MainDialog.LoadFile()) { ToolTipTextBase = Resources.ToolTipBtnLoad }));
			// One print entry per window, each labelled with that window's name.
			MenuFilePrintInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, null, (s, e) => MainDialog.Print())));
			MenuFilePrintInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Resources.NameExtend, null, (s, e) => ExtendDialog.Print())));

			// [Action] - read and write all, for each window
			MenuActionInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Name, null,
				new ColorToolStripMenuItem(Resources.MenuActionUploadAll, null, (s, e) => MainDialog.UploadAll()) { ToolTipTextBase = Resources.ToolTipBtnUploadAll },
				new ColorToolStripMenuItem(Resources.MenuActionDownloadAll, null, (s, e) => MainDialog.DownloadAll()) { ToolTipTextBase = Resources.ToolTipBtnDownloadAll })));
			MenuActionInfos.Add(new MenuInfo(new ColorToolStripMenuItem(Resources.NameExtend, null,
				new ColorToolStripMenuItem(Resources.MenuActionUploadAll, null, (s, e) => ExtendDialog.UploadAll()) { ToolTipTextBase = Resources.ToolTipBtnUploadAll },
				new ColorToolStripMenuItem(Resources.MenuActionDownloadAll, null, (s, e) => ExtendDialog.DownloadAll()) { ToolTipTextBase = Resources.ToolTipBtnDownloadAll })));

			// Last, so the dialogs and menus exist before the stored settings are applied to them.
			LoadIniFile();
		}

		/// <summary>
		/// Shows the extended window (the main window's Extend button) and checks its menu item.
		/// </summary>
		public void ShowExtendWindow()
		{
			VisiblePluginDialog(ExtendDialog, true);
		}

		public override bool IsEditingParameters()
		{
			// The result is true if either window has an edit pending; ExtendDialog is not queried
			// when MainDialog already returns true.
			return MainDialog.IsEditingParameters() || ExtendDialog.IsEditingParameters();
		}

		public override void UpdateConnectedSlave(Slave slave)
		{
			currentSlave = slave;
			// A null slave becomes Id 0 and an empty name here, but null is still passed to both
			// ChangeController calls.
			UpdateSlaveInfo(slave?.SlaveId ?? 0, slave?.Name ?? string.Empty);
			MainDialog.ChangeController(slave);
			ExtendDialog.ChangeController(slave);
		}

		protected override void LoadIniDatas()
		{
			// UpgradeRequired defaults to True, so this runs until an upgrade succeeds. Clearing
			// and saving the flag makes later starts skip it. On any exception, ResetIniFile runs
			// and loading continues with whatever Settings.Default then holds.
			if (Settings.Default.UpgradeRequired)
			{
				try
				{
					Settings.Default.Upgrade();
					Settings.Default.UpgradeRequired = false;
					Settings.Default.Save();
				}
				catch
				{
					ResetIniFile();
				}
			}
			Id = Settings.Default.Id;
			Enable = Settings.Default.Enable;
			// Each window has its own Visible, WindowState and WindowRect keys. The defaults are
			// 0,0,760,640 for the main window and 0,0,760,560 for the extended one.
			dlgMains[(int)DialogId.Main].Visible = Settings.Default.Visible;
			dlgMains[(int)DialogId.Main].WindowState = Settings.Default.WindowState;
			dlgMains[(int)DialogId.Main].WindowRect = Settings.Default.WindowRect;
			dlgMains[(int)DialogId.Extend].Visible = Settings.Default.VisibleExtend;
			dlgMains[(int)DialogId.Extend].WindowState = Settings.Default.WindowStateExtend;
			dlgMains[(int)DialogId.Extend].WindowRect = Settings.Default.WindowRectExtend;
			// The stored int is cast straight back to UserType, the reverse of the (Int32) cast in
			// SaveIniFile.
			Permission = (ActController2.Calveto.Protect.UserType)Settings.Default.Permission;
		}

		public override void SaveIniFile()
		{
			Settings.Default.Id = Id;
			Settings.Default.Enable = Enable;
			Settings.Default.Visible = MainDialog.Visible;
			Settings.Default.WindowState = MainDialog.SaveWindowState;
			// Built as X, Y, width, height, the same order as the WindowRect setting.
			Settings.Default.WindowRect = new System.Drawing.Rectangle(MainDialog.Left, MainDialog.Top, MainDialog.Width, MainDialog.Height);
			Settings.Default.VisibleExtend = ExtendDialog.Visible;
			Settings.Default.WindowStateExtend = ExtendDialog.SaveWindowState;
			Settings.Default.WindowRectExtend = new System.Drawing.Rectangle(ExtendDialog.Left, ExtendDialog.Top, ExtendDialog.Width, ExtendDialog.Height);
			Settings.Default.Permission = (Int32)Permission;
			// A single Save writes the keys for both windows.
			Settings.Default.Save();
		}
	}
}
