/*
 * Lets the user edit the length unit, the interface language, the operation hint tooltips and
 * which step-data grid columns are shown. The constructor loads current values from Unit, Setup
 * and its arguments, and builds one toggle button per grid column. Nothing is written back until
 * UpdateChange runs; it stores the unit and hint settings and leaves the chosen culture in
 * Language. GetVisible reads the toggles back in creation order, so the visibility list can make a
 * round trip.
 */
using ActController2.Calveto;
using ActController2.Ctrl;
using ActController2.Dlg;
using ActEasyController2.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ActEasyController2.Dlg
{
    public partial class PageOptionBasic : UserControl, IPageOption
    {
        /// <summary>
        /// Indexed from 0 for grid column 1 onward; the first GridCol value has no entry.
        /// </summary>
        private List<bool> columnVisible;
        private string currentLanguage;
        public string Language { get; set; }

        /// <summary>
        /// Values double as row indexes of tableLayoutPanel1, where Unit (0) is PanelUnit's row.
        /// </summary>
        public enum GridRow
        {
            Unit,
            Display
        }

        public PageOptionBasic(string lang, List<bool> visible)
        {
            // Must be stored before CreateCheckBoxes runs at the end of the constructor, which
            // reads it.
            columnVisible = visible;

            InitializeComponent();
            InitLanguage(lang);

            // ラジオボタン初期選択
            this.RadioInch.Checked = Unit.IsInch;
            // 操作ヒントチェックボックスの初期選択
            this.ChkHint.Checked = Setup.IsShowToolTipHint;
            // コントローラが一軸制御の場合
            if (Unit.CurrentControllerUnitCode == Unit.UnitCode.JXCP253)
            {
                // [単位]パネル非表示
                tableLayoutPanel1.RowStyles[(int)GridRow.Unit].Height = 0;
            }
            // チェックボックス作成
            CreateCheckBoxes();
        }

        public void InitToolTip(ToolTip toolTip)
        {
            toolTip.SetToolTip(RadioMm, Resources.ToolTipRadioUnit);
            toolTip.SetToolTip(RadioInch, Resources.ToolTipRadioUnit);
            toolTip.SetToolTip(CmbLanguage, Resources.ToolTipCmbLanguage);
            toolTip.SetToolTip(ChkHint, Resources.ToolTipChkHint);
            foreach (Control item in Panel.Controls)
            {
                toolTip.SetToolTip(item, Resources.ToolTipPanel);
            }
        }

        public void VisibleToolTip(bool visible)
        {
        }

        private void InitLanguage(string lang)
        {
            // Binding shows each Lang's Name and uses its Culture as SelectedValue, so lang must
            // be a culture string such as "ja-JP".
            CmbLanguage.DataSource = LanguageList;
            CmbLanguage.DisplayMember = "Name";
            CmbLanguage.ValueMember = "Culture";
            CmbLanguage.SelectedValue = lang;
            // An unknown lang leaves nothing selected, so the first entry ("en") is chosen
            // instead.
            if (CmbLanguage.SelectedIndex < 0) CmbLanguage.SelectedIndex = 0;
            currentLanguage = CmbLanguage.SelectedValue.ToString();
            Language = currentLanguage;
        }

        /// <summary>
        /// Static, so every page shares one list; Culture values feed both SelectedValue and
        /// CultureInfo.
        /// </summary>
        public static List<Lang> LanguageList = new List<Lang>()
        {
            new Lang(){ Name = "English", Culture = "en" },
            new Lang(){ Name = "日本語", Culture = "ja-JP" }
        };//言語コンボボックスの内容

        public void UpdateChange()
        {
            var SelLang = CmbLanguage.SelectedValue.ToString();
            if (Language != SelLang)
            {
                // The notice is looked up in the newly chosen culture, so it appears in the
                // language the user picked.
                MessageBox.Show(Resources.ResourceManager.GetString("MsgInfoChangeLanguage", new CultureInfo(SelLang)),
                    Resources.MsgInfoTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            Language = SelLang;

            // インチ設定
            Unit.IsInch = RadioInch.Checked;

            // 操作ヒント
            Setup.IsShowToolTipHint = this.ChkHint.Checked;
        }

        private void CreateCheckBoxes()
        {
            // Names are listed in column order; names[k] labels grid column k+1.
            List<string> names = new List<string>(Enum.GetValues(typeof(StepDataDataGridView.GridCol)).Length)
            {
                Resources.Move,
                Resources.Speed,
                Resources.Position,
                Resources.Accel,
                Resources.Decel,
                Resources.PushingF,
                Resources.TriggerLv,
                Resources.PushingSp,
                Resources.MovingF,
                Resources.Area1,
                Resources.Area2,
                Resources.Inpos,
                Resources.Comment,
            };
            // Clearing first keeps a repeat call from adding a second set of toggles.
            Panel.Controls.Clear();
            // Starts at 1 to skip the first column; e.g. i = 1 uses names[0] and columnVisible[0].
            // A null columnVisible leaves every toggle unchecked.
            for (int i = 1; i < Enum.GetValues(typeof(StepDataDataGridView.GridCol)).Length; i++)
            {
                ColorCheckBox check = new ColorCheckBox
                {
                    Appearance = Appearance.Button,
                    AutoSize = false,
                    FlatStyle = FlatStyle.Flat,
                    Text = names?[i - 1] ?? "",
                    Checked = columnVisible?[i - 1] ?? false,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Dock = DockStyle.Fill,
                    ToolTipTitle = Resources.ToolTipTitlePanel,
                };
                check.FlatAppearance.BorderSize = 0;
                Panel.Controls.Add(check);
            }
        }

        public List<bool> GetVisible()
        {
            List<bool> visible = new List<bool>(Enum.GetValues(typeof(StepDataDataGridView.GridCol)).Length);
            // Controls keep the order they were added in, so entry k again matches grid column
            // k+1.
            foreach(CheckBox item in Panel.Controls)
            {
                visible.Add(item.Checked);
            }
            return visible;
        }
    }
}
