/*
 * Tool strip toggle button that shows CheckedBackgroundImage while checked and, when IsBlink is
 * on, instead alternates BlinkBackgroundImage with no image on a timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl {
    public class ToolStripBlinkButton : ToolStripButton {
        private bool isBlink = false;
        public Image BlinkBackgroundImage { get; set; }

        public Image CheckedBackgroundImage { get; set; }

        public int Interval { get; set; } = 600;

        private Timer timer = new Timer();

        public ToolStripBlinkButton() : base() {
            this.BackgroundImage = null;
            this.CheckOnClick = true;
            timer.Tick += new EventHandler(this.OnTimer);
            this.CheckedChanged += new EventHandler(this.OnCheckedChanged);
        }

        public bool IsBlink {
            get {
                return isBlink;
            }
            // Switching blink off stops the timer and restores the image for the current Checked
            // state; switching it on leaves the current image until the first tick.
            set {
                isBlink = value;
                if (value) {
                    StartTimer();
                } else {
                    StopTimer();
                    SetBackGroundImage(Checked);
                }
            }
        }
        /// <summary>
        /// While blinking, check changes leave the image alone so the timer keeps control.
        /// </summary>
        protected void OnCheckedChanged(object sender, EventArgs e) {
            if (!isBlink) {
                SetBackGroundImage(Checked);
            }
        }
        private void StartTimer() {
            // Interval is copied only here, so changing it takes effect the next time blinking
            // starts; the default 600 ms gives one image change every 0.6 s.
            this.timer.Interval = Interval;
            this.timer.Enabled = true;
        }

        private void StopTimer() {
            this.timer.Enabled = false;
        }

        /// <summary>
        /// isToggle keeps its phase across stops, so a restarted blink may begin on either image.
        /// </summary>
        private bool isToggle = false;

        private void OnTimer(object sender, EventArgs e) {
            this.isToggle = !this.isToggle;
            SetBlinkBackGroundImage(this.isToggle);
            this.Invalidate();
        }

        private void SetBlinkBackGroundImage(bool toggle) {
            if (toggle) {
                this.BackgroundImage = BlinkBackgroundImage;
            } else {
                this.BackgroundImage = null;
            }
        }

        private void SetBackGroundImage(bool isCheck) {
            if (isCheck) {
                this.BackgroundImage = CheckedBackgroundImage;
            } else {
                this.BackgroundImage = null;
            }
        }
    }
}
