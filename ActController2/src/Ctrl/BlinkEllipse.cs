/*
 * A WinForms ellipse control that can flash between its normal look and a pair of alternate
 * colors. Setting IsBlink to true starts a timer at Interval milliseconds. Each tick flips a
 * toggle flag and repaints. While the flag is set, DrawBase and DrawText use the toggle colors.
 * Setting IsBlink to false stops the timer, clears the flag and repaints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ActController2.Ctrl
{
   public class BlinkEllipse : ControlEllipse
   {
      public Color ToggleBackColor
      {
         get;
         set;
      }

      public Color ToggleForeColor
      {
         get;
         set;
      }

      private bool isBlink = false;
      [Browsable(false)]
      public bool IsBlink
      {
         get
         {
            return isBlink;
         }
         set
         {
            // Interval is copied into the timer only here, so a new Interval takes effect the next
            // time IsBlink is set to true.
            isBlink = value;
            if (value)
            {
               StartTimer();
            }
            else
            {
               StopTimer();
            }
         }
      }

      public int Interval
      {
         get;
         set;
      } = 600;

      private Timer timer = new Timer();
      private bool isToggle = false;
      public BlinkEllipse()
      {
         timer.Tick += OnTimer;
      }

      protected override void OnMouseMove(MouseEventArgs e)
      {
         base.OnMouseMove(e);
      }

      private void StartTimer()
      {
         timer.Interval = Interval;
         timer.Enabled = true;
      }

      private void StopTimer()
      {
         timer.Enabled = false;
         // Clearing the flag before Refresh means blinking always stops in the normal colors, even
         // if it stopped during the toggled phase.
         isToggle = false;
         Refresh();
      }

      private void OnTimer(object sender, EventArgs e)
      {
         isToggle = isToggle == false;
         Refresh();
      }

      protected override void DrawBase(Graphics g)
      {
         // An Empty toggle color opts that part out, so it keeps its normal drawing during the
         // toggled phase.
         if (isToggle && ToggleBackColor != System.Drawing.Color.Empty)
         {
            g.Clear(Parent.BackColor);
            using (Brush b = new SolidBrush(ToggleBackColor))
            {
               g.FillPath(b, GetHighlightGraphicsPath());
            }
         }
         else
         {
            base.DrawBase(g);
         }
      }

      protected override void DrawText(Graphics g)
      {
         if (isToggle && ToggleForeColor != System.Drawing.Color.Empty)
         {
            DrawString(g, this.Text, this.Text, ToggleForeColor, GetTextRect(), false);
         }
         else
         {
            base.DrawText(g);
         }
      }

      protected override void OnMouseHover(EventArgs e)
      {
         // The hover highlight is skipped while blinking.
         if (Enabled && !MouseInRegion && !IsBlink)
         {
            MouseInRegion = true;
            this.Invalidate();
         }
      }
   }
}
