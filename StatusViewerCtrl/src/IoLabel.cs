/*
 * Draws one IO bit as a LabelEllipse lamp and, when manual operation is allowed, turns clicks into
 * force-output requests. The AllowCheck setter copies either the Label or the Button color set
 * into the colors the base class draws with, so a color change shows only after AllowCheck is
 * assigned again. A click flips Checked locally. When IOEnable is set, it reports the new state
 * through CheckedChangeCallback and flips back if the callback returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Ctrl;

using JXCController;

namespace StatusViewer.Ctrl {
    public class IoLabel : LabelEllipse {
        public delegate bool CheckedChangeHandler(byte bAddress, bool isCheck);

        protected bool _AllowCheck;

        /// <summary>
        /// Called with BitAddress and the new Checked value after a click. A true return undoes the
        /// toggle; false, or no callback, keeps it.
        /// </summary>
        public CheckedChangeHandler CheckedChangeCallback;

        /// <summary>
        /// 控制項的邊線顏色
        /// </summary>
        public Color LabelBorderColor { get; set; } = Color.FromArgb(0xBB, 0xBB, 0xBB); //控制項的邊線顏色
        /// <summary>
        /// 是否允許手動操作的控制項的邊線顏色
        /// </summary>
        public Color ButtonBorderColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作控制項的邊線色
        /// <summary>
        /// 控制項的邊線顏色
        /// </summary>
        public Color LabelCheckedBorderColor { get; set; } = Color.FromArgb(0xCC, 0xE3, 0xF2); //控制項的邊線顏色
        /// <summary>
        /// 是否允許手動操作的控制項的邊線顏色
        /// </summary>
        public Color ButtonCheckedBorderColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作控制項的邊線色

        /// <summary>
        /// 控制項的背景色
        /// </summary>
        public Color LabelBackColor { get; set; } = Color.White; //一般線圈的控制項的背景色
        /// <summary>
        /// 是否允許手動操作的控制項的背景色
        /// </summary>
        public Color ButtonBackColor { get; set; } = Color.White; //可操作線圈的控制項的背景色
        /// <summary>
        /// 控制項的背景色
        /// </summary>
        public Color LabelCheckedBackColor { get; set; } = Color.FromArgb(0xCC, 0xE3, 0xF2); //控制項的背景色
        /// <summary>
        /// 是否允許手動操作的控制項的背景色
        /// </summary>
        public Color ButtonCheckedBackColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作控制項的背景色


        /// <summary>
        /// 控制項的文字顏色
        /// </summary>
        public Color LabelForeColor { get; set; } = Color.FromArgb(0xBB, 0xBB, 0xBB); //一般線圈的控制項的文字顏色
        /// <summary>
        /// 是否允許手動操作的控制項的文字顏色
        /// </summary>
        public Color ButtonForeColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作線圈的控制項的文字顏色
        /// <summary>
        /// 控制項的文字顏色
        /// </summary>
        public Color LabelCheckedForeColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE);  //一般線圈的控制項的文字顏色
        /// <summary>
        /// 是否允許手動操作的控制項的文字顏色
        /// </summary>
        public Color ButtonCheckedForeColor { get; set; } = Color.FromArgb(0x00, 0x74, 0xBE); //可操作線圈的控制項的文字顏色

        /// <summary>
        /// 是否允許手動操作
        /// </summary>
        public bool AllowCheck {
            get {
                return _AllowCheck;
            }
            set {
                _AllowCheck = value;
                // The plain look (radius 2 and Label colors) is applied first, and a true value
                // then overrides it with the Button colors and int.MaxValue radii. Both sets are
                // rewritten on every assignment, even when the value is unchanged.
                RadiusLeft = 2;
                RadiusRight = 2;
                BorderColor = LabelBorderColor;
                CheckedBorderColor = LabelCheckedBorderColor;
                ForeColor = LabelForeColor;
                CheckedForeColor = LabelCheckedForeColor;
                BackColor = LabelBackColor;
                CheckedBackColor = LabelCheckedBackColor;
                if (value) {
                    RadiusLeft = int.MaxValue;
                    RadiusRight = int.MaxValue;
                    BorderColor = ButtonBorderColor;
                    CheckedBorderColor = ButtonCheckedBorderColor;
                    ForeColor = ButtonForeColor;
                    CheckedForeColor = ButtonCheckedForeColor;
                    BackColor = ButtonBackColor;
                    CheckedBackColor = ButtonCheckedBackColor;
                }
            }
        }
        /// <summary>
        /// 是否允許強制輸出
        /// </summary>
        public bool IOEnable { get; set; }
        /// <summary>
        /// IO類型
        /// </summary>
        public IOTypes IOType { get; set; }
        /// <summary>
        /// IO的Address
        /// </summary>
        public byte BitAddress { get; set; }

        public IoLabel() {
            this.CheckedChanged += OnCheckedChanged;

            this.Margin = new Padding(3, 3, 3, 3);
            this.Dock = DockStyle.Fill;
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// </summary>
        /// <param name="address">IO的Address</param>
        public IoLabel(byte address) : this() {
            // Used as the address read by UpdateLabel and as the address passed to
            // CheckedChangeCallback.
            BitAddress = address;
        }
        /// <summary>
        /// 更新IO值
        /// </summary>
        /// <param name="controller"></param>
        public void UpdateLabel(Slave controller) {
            // Reads a single bit at BitAddress from the input or output area, chosen by IOType. A
            // null controller leaves the lamp unchecked.
            if (IOType == IOTypes.XContact)
                Checked = controller?.ReadInData((uint)BitAddress, 1)[0] ?? false;
            else
                Checked = controller?.ReadOutData((uint)BitAddress, 1)[0] ?? false;
        }
        /// <summary>
        /// 點擊時動作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e) {
            // base.OnClick is not called, so Click event handlers on this lamp are not raised. A
            // click does nothing unless AllowCheck is true.
            if (AllowCheck) {
                // The toggle happens before the callback, so the callback receives the requested
                // state. Without IOEnable the change stays local and nothing is reported.
                Checked = !Checked;
                if (IOEnable)
                    if (CheckedChangeCallback?.Invoke(BitAddress, Checked) ?? false)
                        Checked = !Checked;
            }
        }

        protected void OnCheckedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// IoGroup reads input names and data for XContact, and output names and data for any other
        /// value.
        /// </summary>
        public enum IOTypes {
            XContact,
            YContact
        }
    }
}
