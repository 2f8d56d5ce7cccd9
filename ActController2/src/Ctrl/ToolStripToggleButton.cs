/*
 * Gives a ToolStrip button a checked look: clicking toggles Checked, and each change swaps the
 * background image and text between checked and unchecked values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    public class ToolStripToggleButton : ToolStripButton
    {
        /// <summary>
        /// Captured when the button is checked, so the image shown while unchecked is restored
        /// when the button is next unchecked.
        /// </summary>
        private Image uncheckedBackgroundImage;

        public Image CheckedBackgroundImage { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CheckedText { get; set; } = "";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UnCheckedText { get; set; } = "";

        public ToolStripToggleButton() : base()
        {
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.BackColor = SystemColors.Control;

            this.CheckOnClick = true;
            // Captured before the designer sets any image; SetBackColor replaces it on the first
            // check.
            this.uncheckedBackgroundImage = this.BackgroundImage;

            this.CheckedChanged += OnCheckedChanged;
            // Checked is false here, so this applies the saved image; the text is left as set.
            SetBackColor(this.Checked);
        }

        protected void OnCheckedChanged(object sender, EventArgs e)
        {
            SetBackColor(Checked);
            SetText(Checked);
        }

        public void SetText(bool isChecked)
        {
            var txt = "";

            if (isChecked) txt = CheckedText;
            else txt = UnCheckedText;

            // Empty text keeps the current Text: with CheckedText "ON" and UnCheckedText "",
            // unchecking still shows ON.
            if (txt != "") this.Text = txt;
        }

        public void SetBackColor(bool isChecked)
        {
            // The guard keeps a repeated check from saving the checked image as the unchecked one.
            if (isChecked && this.BackgroundImage != this.CheckedBackgroundImage) this.uncheckedBackgroundImage = this.BackgroundImage;
            if (isChecked) this.BackgroundImage = this.CheckedBackgroundImage;
            else this.BackgroundImage = this.uncheckedBackgroundImage;
        }
    }
}
