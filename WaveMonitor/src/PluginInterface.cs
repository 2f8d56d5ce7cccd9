/*
 * Connects the wave monitor's main dialog to the host application's plugin framework by building
 * its window, file, view and action menu entries and routing their clicks to that dialog. The
 * constructor reads stored settings, registers one main dialog and builds the menus, then restores
 * window placement and color choices; that last step has to come after the menus exist because it
 * reaches into them by index. The color submenu offers four choices: SetActionChecked marks one of
 * them and tells the dialog to recolor the chart. The two pattern entries each carry fore and back
 * swatches, kept in step with MonitorSetup.ColorList entries 2 and 3. Settings are read in
 * LoadIniDatas and written back in SaveIniFile.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WaveMonitor.Dlg;

using ActController2.Ctrl;
using ActController2.Plugin;
using ActController2.Calveto;
using JXCController;


namespace WaveMonitor
{
    /// <summary>
    /// Plugin entry object that owns the main dialog and all menu entries it contributes to the
    /// host.
    /// </summary>
    public class PluginInterface : PluginDefine
    {
        /// <summary>
        /// Indexes into dlgMains; each value must equal the position at which the constructor adds
        /// the matching dialog.
        /// </summary>
        enum DialogId
        {
            /// <summary>
            /// Position 0, the only dialog added.
            /// </summary>
            Main,//メイン

        }

        #region メニュー

        /// <summary>
        /// Positions of the two swatch items inside each pattern submenu, matching the order they
        /// are passed to AddRange: fore color first, back color second.
        /// </summary>
        enum MenuColorSelectIndex
        {
            ForeColor,
            BackColor,
        }

        /// <summary>
        /// Index into MenuFileSaveInfos; SetupFile is the first entry added, the one carrying the
        /// plugin's name.
        /// </summary>
        enum MenuFileSaveIndex
        {
            SetupFile,
        }

        /// <summary>
        /// Index into MenuViewInfos; Main is the single view entry that opens the main dialog.
        /// </summary>
        enum MenuViewIndex
        {
            Main,
        }

        /// <summary>
        /// Index into MenuActionInfos; SelectColor is the plugin's top-level action menu, whose
        /// children are the color submenu, a separator and the reset item.
        /// </summary>
        enum MenuActionIndex
        {
            SelectColor,
        }

        /// <summary>
        /// Index of the color submenu within the action menu's drop-down; it is added first, so it
        /// sits at 0, ahead of the separator and reset items.
        /// </summary>
        enum MenuActionSelectColorIndex
        {
            Color,
        }

        /// <summary>
        /// Walks action menu, then color submenu, and returns the child at position (int)colorType,
        /// so it relies on the submenu children being added in the same order as the ColorType
        /// values.
        /// </summary>
        private ToolStripMenuItem ColorSetupMenu(Calveto.MonitorSetup.ColorType colorType)
        {
            return (MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems[(int)MenuActionSelectColorIndex.Color] as ToolStripMenuItem).DropDownItems[(int)colorType] as ToolStripMenuItem;
        }

        #endregion


        #region コンストラクタ

        /// <summary>
        /// Builds all UI hooks for the host; the order of additions below fixes every index used by
        /// the enums above.
        /// </summary>
        public PluginInterface(IMain parent) : base(parent)
        {
            Name = Properties.Resources.Name;//プラグイン表示名

            // Called before any dialog or menu exists.
            LoadIniFile();//Iniファイルを読み込む


            #region ウィンドウ

            //メイン
            dlgMains.Add(new DialogInfo(new DlgMain(parent), parent, Name));

            #endregion

            // Set after the dialog is created and before the menus, which reuse Name and
            // Description as labels.
            Description = Properties.Resources.Description;//説明

            #region ファイル

            //プラグイン設定ファイルの保存
            MenuFileSaveInfos.Add(new MenuInfo(
                new ColorToolStripMenuItem(
                    Name
                    )
                ));

            //プラグイン設定ファイルの個別保存
            MenuFileSaveInfos[(int)MenuFileSaveIndex.SetupFile].MenuItem.DropDownItems.Add(
                new ColorToolStripMenuItem(
                    Properties.Resources.MenuFileSetupFile,
                    null,
                    OnClickMenuFileSave)
                {
                    ToolTipTextBase = Properties.Resources.ToolTipMenuFileSetupFileSave,
                });

            // Second child of the save entry: a nested submenu whose two items export the chart's
            // source data and capture the chart as an image, both handled by the main dialog.
            MenuFileSaveInfos[(int)MenuFileSaveIndex.SetupFile].MenuItem.DropDownItems.Add(
                new ColorToolStripMenuItem(Properties.Resources.MenuFileMonitorFile, null,
                    new ToolStripItem[]{
                        new ColorToolStripMenuItem(
                            Properties.Resources.MenuFileMonitorDataSave,
                            null,
                            OnClickMenuExportChartSource)
                        {
                            ToolTipTextBase = Properties.Resources.ToolTipMenuFileMonitorDataSave,
                        },
                        new ColorToolStripMenuItem(
                            Properties.Resources.MenuFileMonitorImageSave,
                            null,
                            OnClickMenuExportChartImage)
                        {
                            ToolTipTextBase = Properties.Resources.ToolTipMenuFileMonitorImageSave,
                        }
                            }
                    )
                );

            //プラグイン設定ファイルの読み込み
            MenuFileLoadInfos.Add(new MenuInfo(
                new ColorToolStripMenuItem(
                    Name + " " + Properties.Resources.MenuFileSetupFile,
                    null,
                    OnClickMenuFileLoad)
                {
                    ToolTipTextBase = Properties.Resources.ToolTipMenuFileSetupFileLoad
                }
                ));

            #endregion

            #region 表示

            //メイン
            MenuViewInfos.Add(new MenuInfo(
                new ColorToolStripMenuItem(
                    Name,
                    Properties.Resources.Description )
                {
                    DialogInfo = dlgMains[(int)DialogId.Main],
                }
                ));
            // Must follow the Add above, since MenuViewIndex.Main addresses the entry just
            // created.
            MenuViewInfos[(int)MenuViewIndex.Main].SetShowWindowEvent();//ショートカット、メニュー、アイコン等から操作できるよう登録

            #endregion

            #region 操作

            //プラグインメニュー
            MenuActionInfos.Add(new MenuInfo(
                new ColorToolStripMenuItem(Name)
                ));


            //_/_/_/ カラーメニュー _/_/_/

            MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems.Add(
                new ColorToolStripMenuItem(
                    Properties.Resources.MenuActionSelectColor,
                    null,
                    new ToolStripItem[]{
                        new ColorToolStripMenuItemWithOptionButton(
                            Properties.Resources.MenuActionColor,
                            null,
                            OnClickMenuColor)
                        {
                            // The four items added in this array are, in order, color, monochrome,
                            // pattern 1 and pattern 2; SetActionChecked and ColorSetupMenu address
                            // them by position.
                            ToolTipTextBase = Properties.Resources.ToolTipMenuActionColor,
                        },

                        new ColorToolStripMenuItemWithOptionButton(
                            Properties.Resources.MenuActionMonochrome,
                            null,
                            OnClickMenuMonochrome)
                            {
                            ToolTipTextBase = Properties.Resources.ToolTipMenuActionMonochrome,
                        },

                        new ColorToolStripMenuItemWithOptionButton(
                            Properties.Resources.MenuActionPattern1,
                            null,
                            OnClickMenuPattern1),

                        new ColorToolStripMenuItemWithOptionButton(
                            Properties.Resources.MenuActionPattern2,
                            null,
                            OnClickMenuPattern2)
                    }
                    )
                );


            //パターンメニュー
            ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern1).DropDownItems.AddRange(
                new ToolStripItem[]{
                    //前景色
                    new ColorToolStripMenuItemWithColorDialog(
                        Properties.Resources.MenuActionColorForeColor,
                        null,
                        OnClickMenuSelectColor  //2つ分提供
                        )
                    {
                        // Both swatches in each pattern submenu share OnClickMenuSelectColor; the
                        // handler uses the sender to decide which swatch receives the chosen
                        // color.
                        ToolTipTextBase = Properties.Resources.ToolTipMenuActionSetForeColor,
                    },
                    new ColorToolStripMenuItemWithColorDialog(
                        Properties.Resources.MenuActionColorBackColor,
                        null,
                        OnClickMenuSelectColor //2つ分提供
                        )
                {
                    ToolTipTextBase = Properties.Resources.ToolTipMenuActionSetBackColor,
                },
            });

            //パターンメニュー
            ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern2).DropDownItems.AddRange(
                new ToolStripItem[]{
                    //前景色
                    new ColorToolStripMenuItemWithColorDialog(
                        Properties.Resources.MenuActionColorForeColor,
                        null,
                        OnClickMenuSelectColor
                        )
                    {
                        ToolTipTextBase = Properties.Resources.ToolTipMenuActionSetForeColor,
                    },
                    new ColorToolStripMenuItemWithColorDialog(
                        Properties.Resources.MenuActionColorBackColor,
                        null,
                        OnClickMenuSelectColor
                        )
                {
                    ToolTipTextBase = Properties.Resources.ToolTipMenuActionSetBackColor,
                },

            });


            //_/_/_/ カラーメニュー _/_/_/

            //セパレータ
            MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems.Add(
                 new ToolStripSeparator()
                 );


            //リセットメニュー
            MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems.Add(
                new ColorToolStripMenuItem(
                    Properties.Resources.ResetSetup,
                    null,
                    OnClickMenuReset)
                {
                    ToolTipTextBase = Properties.Resources.ToolTipResetSetup,
                }
                 );

            #endregion


            // Runs last because SetColorMenu and SetActionChecked index into the menus built above
            // and into the main dialog.
            SetPluginSetup();
        }

        /// <summary>
        /// Marks the chosen color mode in the color submenu and pushes it to the chart. For
        /// example, choosing Pattern1 sets the item at (int)Pattern1 to Indeterminate and every
        /// other item to Unchecked.
        /// </summary>
        private void SetActionChecked(Calveto.MonitorSetup.ColorType colorType)
        {
            // Iterates over every ColorType value, not over the menu items.
            for (int i = 0; i < Enum.GetValues(typeof(Calveto.MonitorSetup.ColorType)).Length; i++)
            {
                // Guards against ColorType having more values than the submenu has items, so a
                // missing item is skipped instead of throwing an index error.
                if (i < (MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems[(int)MenuActionSelectColorIndex.Color] as ToolStripMenuItem).DropDownItems.Count)
                {
                    CheckState ichk = CheckState.Unchecked;

                    if (i == (int)colorType)
                    {
                        // The selected item is marked with the Indeterminate state, not Checked.
                        ichk = CheckState.Indeterminate;
                    }

                    ((MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems[(int)MenuActionSelectColorIndex.Color] as ToolStripMenuItem).DropDownItems[i] as ToolStripMenuItem).CheckState = ichk;
                    ((MenuActionInfos[(int)MenuActionIndex.SelectColor].MenuItem.DropDownItems[(int)MenuActionSelectColorIndex.Color] as ToolStripMenuItem).DropDownItems[i] as ToolStripMenuItem).Invalidate();
                }
            }


            (dlgMains[(int)DialogId.Main].Dialog as DlgMain).SetChartColor(colorType);
        }


        /// <summary>
        /// Forwards the export-data menu click to the main dialog.
        /// </summary>
        public void OnClickMenuExportChartSource(object sender, EventArgs e)
        {
            (dlgMains[(int)DialogId.Main].Dialog as DlgMain).ExportCsvDatas();
        }

        /// <summary>
        /// Forwards the image-capture menu click to the main dialog.
        /// </summary>
        public void OnClickMenuExportChartImage(object sender, EventArgs e)
        {
            (dlgMains[(int)DialogId.Main].Dialog as DlgMain).CaptureChart();
        }


        /// <summary>
        /// Forwards the save click to the main dialog.
        /// </summary>
        public void OnClickMenuFileSave(object sender, EventArgs e)
        {
            (dlgMains[(int)DialogId.Main].Dialog as DlgMain).SaveFile();
        }
        /// <summary>
        /// Loads a setup file through the dialog, then refreshes the menu from shared state.
        /// </summary>
        public void OnClickMenuFileLoad(object sender, EventArgs e)
        {
            (dlgMains[(int)DialogId.Main].Dialog as DlgMain).LoadFile();
            // Copies ColorList entries 2 and 3 back into the pattern swatches so they show
            // whatever the list holds after the load.
            SetColorMenu();

            // After a load the selection is always set to the plain Color mode, whatever mode was
            // active before.
            SetActionChecked(Calveto.MonitorSetup.ColorType.Color);
        }

        /// <summary>
        /// The four mode handlers below differ only in the ColorType they pass to SetActionChecked.
        /// </summary>
        public void OnClickMenuColor(object sender, EventArgs e)
        {
            SetActionChecked(Calveto.MonitorSetup.ColorType.Color);
        }

        public void OnClickMenuMonochrome(object sender, EventArgs e)
        {
            SetActionChecked(Calveto.MonitorSetup.ColorType.Monochrome);
        }

        public void OnClickMenuPattern1(object sender, EventArgs e)
        {
            SetActionChecked(Calveto.MonitorSetup.ColorType.Pattern1);
        }

        public void OnClickMenuPattern2(object sender, EventArgs e)
        {
            SetActionChecked(Calveto.MonitorSetup.ColorType.Pattern2);
        }

        /// <summary>
        /// Shared click handler for all four pattern swatches: it lets the user pick a color for
        /// the clicked swatch, then rebuilds both pattern entries in ColorList from every swatch.
        /// </summary>
        public void OnClickMenuSelectColor(object sender, EventArgs e)
        {
            ColorToolStripMenuItemWithColorDialog iCtl = sender as ColorToolStripMenuItemWithColorDialog;

            // Any other sender is ignored, and nothing changes.
            if (iCtl != null)
            {
                ColorDialog colorDialog = new ColorDialog();

                // If the dialog is cancelled, the swatch keeps its old color, yet the copy below
                // and the chart refresh still run.
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    iCtl.SelectedColor = colorDialog.Color;
                }

                // Pattern1 swatches feed ColorList[2] and Pattern2 swatches feed ColorList[3]; the
                // border color is always taken from the fore color swatch, so it cannot be set on
                // its own.
                Calveto.MonitorSetup.ColorList[2].ForeColor = (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern1).DropDownItems[(int)MenuColorSelectIndex.ForeColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor;
                Calveto.MonitorSetup.ColorList[2].BorderColor = (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern1).DropDownItems[(int)MenuColorSelectIndex.ForeColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor;
                Calveto.MonitorSetup.ColorList[2].BackColor = (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern1).DropDownItems[(int)MenuColorSelectIndex.BackColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor;

                Calveto.MonitorSetup.ColorList[3].ForeColor = (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern2).DropDownItems[(int)MenuColorSelectIndex.ForeColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor;
                Calveto.MonitorSetup.ColorList[3].BorderColor = (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern2).DropDownItems[(int)MenuColorSelectIndex.ForeColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor;
                Calveto.MonitorSetup.ColorList[3].BackColor = (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern2).DropDownItems[(int)MenuColorSelectIndex.BackColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor;


                (dlgMains[(int)DialogId.Main].Dialog as DlgMain).SetChartColor();
            }
        }


        /// <summary>
        /// Asks the dialog to reset its setup, then returns the menu to Color mode and reloads the
        /// swatches from ColorList.
        /// </summary>
        public void OnClickMenuReset(object sender, EventArgs e)
        {
            (dlgMains[(int)DialogId.Main].Dialog as DlgMain).ResetSetup();

            SetActionChecked(Calveto.MonitorSetup.ColorType.Color);
            SetColorMenu();
        }


        #endregion



        #region Iniファイル

        /// <summary>
        /// Reads the plugin's identity, enabled flag and permission level from application
        /// settings.
        /// </summary>
        protected override void LoadIniDatas()
        {
            // Set when the stored settings may come from an earlier build; the values are carried
            // over once and the flag is cleared.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                try
                {
                    // The flag is cleared and saved only if Upgrade succeeds; otherwise the catch
                    // block runs.
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeRequired = false;
                    Properties.Settings.Default.Save();
                }
                catch
                {
                    // Any failure during the carry-over falls back to resetting the settings
                    // instead of letting the exception escape.
                    ResetIniFile();
                }
            }

            Id = Properties.Settings.Default.Id;

            Enable = Properties.Settings.Default.Enable;

            // Stored as an integer and cast back to UserType; SaveIniFile writes the reverse cast.
            Permission = (ActController2.Calveto.Protect.UserType)Properties.Settings.Default.Permission;
        }

        #endregion


        /// <summary>
        /// Restores the main dialog's visibility, window state and bounds, the pattern swatches,
        /// and the last color mode from settings.
        /// </summary>
        private void SetPluginSetup()
        {
            dlgMains[(int)DialogId.Main].Visible = Properties.Settings.Default.Visible;
            dlgMains[(int)DialogId.Main].WindowState = Properties.Settings.Default.WindowState;
            dlgMains[(int)DialogId.Main].WindowRect = Properties.Settings.Default.WindowRect;

            SetColorMenu();

            Calveto.MonitorSetup iLastSetupData = WaveMonitor.Properties.Settings.Default.LastSetupData;
            // The mode comes from LastSetupData.ColorIndex, not from the menu, so the check marks
            // and chart color match the saved setup at startup.
            this.SetActionChecked(iLastSetupData.ColorIndex);
        }

        /// <summary>
        /// Pushes ColorList entries 2 and 3 into the Pattern1 and Pattern2 swatches; it mirrors the
        /// copy done in OnClickMenuSelectColor, but in the reverse direction.
        /// </summary>
        private void SetColorMenu()
        {
            (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern1).DropDownItems[(int)MenuColorSelectIndex.ForeColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor = Calveto.MonitorSetup.ColorList[2].ForeColor;
            (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern1).DropDownItems[(int)MenuColorSelectIndex.BackColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor = Calveto.MonitorSetup.ColorList[2].BackColor;

            (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern2).DropDownItems[(int)MenuColorSelectIndex.ForeColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor = Calveto.MonitorSetup.ColorList[3].ForeColor;
            (ColorSetupMenu(Calveto.MonitorSetup.ColorType.Pattern2).DropDownItems[(int)MenuColorSelectIndex.BackColor] as ColorToolStripMenuItemWithColorDialog).SelectedColor = Calveto.MonitorSetup.ColorList[3].BackColor;
        }

        /// <summary>
        /// Writes the plugin's identity, enabled flag, the dialog's placement and the permission
        /// level to settings, then saves them.
        /// </summary>
        public override void SaveIniFile()
        {
            Properties.Settings.Default.Id = Id;

            Properties.Settings.Default.Enable = Enable;

            Properties.Settings.Default.Visible = dlgMains[(int)DialogId.Main].Dialog.Visible;
            Properties.Settings.Default.WindowState = dlgMains[(int)DialogId.Main].Dialog.SaveWindowState;
            // The bounds are built from the dialog's current Left, Top, Width and Height, so a
            // moved or resized window is restored there next time through SetPluginSetup.
            Properties.Settings.Default.WindowRect = new System.Drawing.Rectangle(dlgMains[(int)DialogId.Main].Dialog.Left, dlgMains[(int)DialogId.Main].Dialog.Top, dlgMains[(int)DialogId.Main].Dialog.Width, dlgMains[(int)DialogId.Main].Dialog.Height);
            Properties.Settings.Default.Permission = (Int32)Permission;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Called when the connected controller changes.
        /// </summary>
        public override void UpdateConnectedSlave(Slave slave)
        {
            if (slave != null)
            {
                System.UInt32 slaveId = slave.SlaveId;
            }

            // The dialog is told of the change even when slave is null.
            dlgMains[(int)DialogId.Main].Dialog.ChangeController(slave);
        }
    }
}
