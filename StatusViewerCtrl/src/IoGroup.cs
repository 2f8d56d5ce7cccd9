/*
 * Shows a block of controller IO bits as a grid of IoLabel lamps and passes clicks on them on as
 * force-output requests. ChangeController stores the controller. InitControls then reads the bit
 * names for the range that starts at BitAdderss, rebuilds one lamp per name and hides the unnamed
 * ones. SetIoControl copies the bit values into the lamps' Checked state. Lamps are placed column
 * by column, filling each column top to bottom, and CreateButton and GetCtrlByIndex share that
 * index-to-cell mapping. RowCount must be above zero before any of this runs, because both the row
 * sizing and the index mapping divide by it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JXCController;

namespace StatusViewer.Ctrl {
    /// <summary>
    /// IO檢視列印控制項
    /// </summary>
    public class IoGroup : TableLayoutPanel {
        /// <summary>
        /// 強制輸出事件
        /// </summary>
        /// <param name="bAddress"></param>
        /// <param name="isCheck"></param>
        /// <returns></returns>
        public delegate bool ForceOutputHandler(byte bAddress, bool isCheck);
        /// <summary>
        /// Receives the lamp address and requested state when a lamp with IOEnable set is clicked;
        /// returning true makes the lamp undo its toggle. When no handler is assigned, clicks are
        /// also undone, because the private relay falls back to true.
        /// </summary>
        public ForceOutputHandler ForceOutputCallback;

        /// <summary>
        /// Set only by ChangeController. A null value makes the name and value reads yield null, so
        /// InitControl and SetControl then do nothing.
        /// </summary>
        protected Slave currentController;
        private bool _allowcheck;

        /// <summary>
        /// 顯示IO的類型
        /// </summary>
        public IoLabel.IOTypes IOType { get; set; }
        /// <summary>
        /// IO顯示起始Address
        /// </summary>
        public uint BitAdderss { get; set; }
        /// <summary>
        /// IO顯示顯示數量
        /// </summary>
        public uint BitLength { get; set; }
        /// <summary>
        /// 是否允許強制輸出
        /// </summary>
        public bool AllowCheck {
            get {
                return _allowcheck;
            }
            set {
                _allowcheck = value;
                // Each child control is cast to IoLabel, so the panel may hold only lamps. The
                // value goes only to lamps whose setting differs, because the lamp's setter
                // rewrites its whole color scheme.
                foreach (IoLabel item in this.Controls) {
                    if (item.AllowCheck != value)
                        item.AllowCheck = value; 
                }
            }
        }
        /// <summary>
        /// 警報時的背景色ALARM
        /// </summary>
        public System.Drawing.Color AlarmBackColor { get; set; } = Color.FromArgb(255, 0xFD, 0xED, 0xF4); //警報時的背景色ALARM
        /// <summary>
        /// 警報時的文字色ALARM
        /// </summary>
        public System.Drawing.Color AlarmForeColor { get; set; } = Color.FromArgb(0xE8, 0x52, 0x98); //警報時的文字色ALARM

        /// <summary>
        /// 控制項的邊線顏色
        /// </summary>
        public Color LabelBorderColor { get; set; } = Color.FromArgb(0xBB, 0xBB, 0xBB); //控制項的邊線顏色
        /// <summary>
        /// 可操作控制項的邊線顏色
        /// </summary>
        public Color ButtonBorderColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作控制項的邊線色
        /// <summary>
        /// 控制項的邊線顏色
        /// </summary>
        public Color LabelCheckedBorderColor { get; set; } = Color.FromArgb(0xCC, 0xE3, 0xF2); //控制項的邊線顏色
        /// <summary>
        /// 可操作控制項的邊線顏色
        /// </summary>
        public Color ButtonCheckedBorderColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作控制項的邊線色

        /// <summary>
        /// 控制項的背景色
        /// </summary>
        public Color LabelBackColor { get; set; } = Color.White; //一般線圈的控制項的背景色
        /// <summary>
        /// 可操作控制項的背景色
        /// </summary>
        public Color ButtonBackColor { get; set; } = Color.White; //可操作線圈的控制項的背景色
        /// <summary>
        /// 控制項的背景色
        /// </summary>
        public Color LabelCheckedBackColor { get; set; } = Color.FromArgb(0xCC, 0xE3, 0xF2); //控制項的背景色
        /// <summary>
        /// 可操作控制項的背景色
        /// </summary>
        public Color ButtonCheckedBackColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作控制項的背景色

        /// <summary>
        /// 控制項的文字顏色
        /// </summary>
        public Color LabelForeColor { get; set; } = Color.FromArgb(0xBB, 0xBB, 0xBB); //一般線圈的控制項的文字顏色
        /// <summary>
        /// 可操作控制項的文字顏色
        /// </summary>
        public Color ButtonForeColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作線圈的控制項的文字顏色
        /// <summary>
        /// 控制項的文字顏色
        /// </summary>
        public Color LabelCheckedForeColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE);  //一般線圈的控制項的文字顏色
        /// <summary>
        /// 可操作控制項的文字顏色
        /// </summary>
        public Color ButtonCheckedForeColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作線圈的控制項的文字顏色

        public IoGroup() {
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// 初始化IO控制項
        /// </summary>
        protected void InitControls() {
            // XContact reads input names and any other IOType reads output names. A Slave that is
            // not a JxcController makes the cast throw InvalidCastException, while null passes
            // through the cast and yields null names.
            if (IOType == IoLabel.IOTypes.XContact)
                InitControl(((JxcController)currentController)?.GetInStr(BitAdderss, BitLength));
            else
                InitControl(((JxcController)currentController)?.GetOutStr(BitAdderss, BitLength));
        }

        /// <summary>
        /// 初始化IO控制項
        /// </summary>
        /// <param name="names">顯示的字串</param>
        protected virtual void InitControl(List<string> names) {
            if (names == null)
                return;

            // CreateButton discards the existing lamps and sets BitLength to the number of names,
            // so later value updates and SetEnableForceOutput cover exactly the lamps built here.
            CreateButton((uint)names.Count);//調整至一個面版可顯示的數量，垂直方向隨面版高度增減位置

            for (int i = 0; i < names.Count; i++) {
                IoLabel item = GetCtrlByIndex(i);
                if (item != null) {
                    // A lamp with an empty name keeps its cell in the grid but is hidden.
                    item.Visible = !string.IsNullOrEmpty(names[i]); //沒有名稱的不顯示
                    item.Text = names[i];
                    item.AllowCheck = AllowCheck;
                    // Names that contain the case-sensitive text "ALARM" get the group's alarm
                    // colors for their checked state.
                    if (item.Text.Contains("ALARM"))
                    {
                        item.LabelCheckedBackColor = AlarmBackColor;
                        item.LabelCheckedForeColor = AlarmForeColor;
                    }
                    // Every lamp starts unchecked; when this runs from ChangeController, the real
                    // values follow through SetIoControl.
                    item.Checked = false;
                    // AllowCheck is assigned again after the alarm colors because the lamp copies
                    // its Label and Button colors into the drawn colors only inside that setter.
                    // Without this assignment the alarm colors would not show.
                    item.AllowCheck = AllowCheck;
                }
            }
        }
        /// <summary>
        /// 更換控制模組的檢視IO Group
        /// </summary>
        /// <param name="controller"></param>
        public virtual void ChangeController(Slave controller) {
            // The lamps are rebuilt and named from the new controller, then the bit values are
            // refreshed.
            currentController = controller;
            InitControls();
            SetIoControl();
        }
        /// <summary>
        /// 設定IO灌值
        /// </summary>
        protected virtual void SetIoControl() {
            // Uses the same IOType test and address range as InitControls, so value i lands on the
            // lamp that carries name i.
            if (IOType == IoLabel.IOTypes.XContact) {
                SetControl(((JxcController)currentController)?.GetInDatas(BitAdderss, BitLength));
            }
            else {
                SetControl(((JxcController)currentController)?.GetOutDatas(BitAdderss, BitLength));
            }
        }
        /// <summary>
        /// 設定IO灌值
        /// </summary>
        /// <param name="values"></param>
        protected void SetControl(List<bool> values) {
            // If no lamp sits in the first cell yet, the grid is built first so the values have
            // lamps to land on.
            if (GetCtrlByIndex(0) == null) {
                InitControls();
            }
            // A null list skips the loop, and values with no lamp at their cell are skipped by the
            // null check.
            for (int i = 0; i < values?.Count; i++) {
                bool value = values[i];
                IoLabel item = GetCtrlByIndex(i);
                if (item != null) {
                    item.Checked = value;
                }
            }
        }
        /// <summary>
        /// 依控制項順序回傳控制項
        /// </summary>
        protected IoLabel GetCtrlByIndex(int index) {
            // Maps indexes column by column: with RowCount 8, index 10 goes to column 10 / 8 = 1,
            // row 10 % 8 = 2. The cast throws if a control other than an IoLabel sits at that
            // cell.
            return (IoLabel)this.GetControlFromPosition(index / this.RowCount, index % this.RowCount);
        }

        /// <summary>
        /// 設定是否啟用強制輸出
        /// </summary>
        /// <param name="enable"></param>
        public void SetEnableForceOutput(bool enable) {
            // BitLength is the count CreateButton set. Lamps whose IOEnable already matches are
            // left alone.
            for (int i = 0; i < BitLength; i++) {
                IoLabel item = GetCtrlByIndex(i);
                if (item != null && item.IOEnable != enable) {
                    item.IOEnable = enable;
                }
            }
        }
        /// <summary>
        /// 建立IO檢視控制項
        /// </summary>
        /// <param name="bLength">數量</param>
        protected virtual void CreateButton(uint bLength) {
            SetSize();
            this.Controls.Clear();
            for (int i = 0; i < bLength; i++) {
                // Each lamp's address is BitAdderss plus its index, narrowed to a byte. AllowCheck
                // is set in this initializer before the colors, so its setter applies the lamp's
                // default colors; the group's colors take effect when InitControl assigns
                // AllowCheck again.
                IoLabel label = new IoLabel((byte)(BitAdderss + i)) {
                    AutoSize = true,
                    Dock = DockStyle.Fill,
                    AllowCheck = false,
                    IOType = this.IOType,
                    LabelCheckedBackColor = this.LabelCheckedBackColor,
                    LabelCheckedForeColor = this.LabelCheckedForeColor,
                    LabelCheckedBorderColor = this.LabelCheckedBorderColor,
                    LabelBorderColor = this.LabelBorderColor,
                    LabelBackColor = this.LabelBackColor,
                    LabelForeColor = this.LabelForeColor,
                    ButtonCheckedBackColor = ButtonCheckedBackColor,
                    ButtonCheckedForeColor = this.ButtonCheckedForeColor,
                    ButtonCheckedBorderColor = this.ButtonCheckedBorderColor,
                    ButtonBorderColor = this.ButtonBorderColor,
                    ButtonBackColor = this.ButtonBackColor,
                    ButtonForeColor = this.ButtonForeColor,
                    CheckedChangeCallback = IoLabelCheckedChangeCallBack
                };

                this.Controls.Add(label, i / this.RowCount, i % this.RowCount);
            }

            // BitLength now matches the lamps actually built, which may differ from the length
            // asked of the controller.
            this.BitLength = bLength;
        }
        /// <summary>
        /// IO點擊的時候呼叫
        /// </summary>
        /// <param name="bAddress"></param>
        /// <param name="isCheck"></param>
        private bool IoLabelCheckedChangeCallBack(byte bAddress, bool isCheck) {
            // With no ForceOutputCallback this returns true, which tells the lamp to revert its
            // toggle.
            return ForceOutputCallback?.Invoke(bAddress, isCheck) ?? true;
        }
        /// <summary>
        /// 依最大數量調整控制項顯示大小比例
        /// </summary>
        private void SetSize() {
            // Uses integer division: RowCount 8 gives 12 percent per row (96 in total), and
            // RowCount 3 gives 33. A RowCount of zero throws DivideByZeroException.
            int percent = 100 / RowCount;
            this.SuspendLayout();
            RowStyles.Clear();
            for (int i = 0; i < RowCount; i++) {
                RowStyles.Add(new RowStyle(SizeType.Percent, percent));
            }
            this.ResumeLayout();
        }
    }
}
