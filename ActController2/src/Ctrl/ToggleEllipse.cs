/*
 * Turns the base rounded control into a two-half toggle by splitting the client area down the
 * middle. When Checked, the left half is drawn as a lowered path in CheckedBackColor and the right
 * half as a raised path over a shadow; unchecked mirrors this. Mouse movement sets one of two
 * flags for the half under the cursor, and the raised half takes MouseOverBackColor when its flag
 * is set. The text area is halved as well, so Text is drawn over the left half and TextRight over
 * the right.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace ActController2.Ctrl{
     public class ToggleEllipse : ControlEllipse
    {
        /// <summary>
        /// Passed together with TextRight to DrawString for the right half, in the same way
        /// CheckedText is passed with Text for the left half.
        /// </summary>
        [Browsable(true)]
        [Description("選択時のTextRight")]
        [Localizable(true)]
        [Category("表示")]
        public string CheckedTextRight { get; set; }


        [Browsable(true)]
        [Description("テキストRight")]
        [Category("表示")]
        [Localizable(true)]
        public string TextRight { get; set; }

        #region プロパティ
        #region テキストパラメータ


        #endregion

        /// <summary>
        /// Set while the cursor is over the right half; the base MouseInRegion plays this role for
        /// the left half, and OnMouseMove always sets the two flags as a pair.
        /// </summary>
        [Browsable(false)]
        protected bool MouseInRegionRight { get; set; }
        #endregion

       


        public ToggleEllipse() : base()
        {
            // Painting everything in WM_PAINT through an off-screen buffer keeps the repeated
            // Invalidate calls during mouse movement from flickering.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region イベント
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Repaints only when one of the halves was highlighted.
            if (MouseInRegion || MouseInRegionRight)
            {
                MouseInRegion = MouseInRegionRight = false;
                Invalidate();
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Enabled)
            {
                // Invalidate runs only when the cursor moves to the other half, so motion within
                // one half does not repaint.
                var leftMouse = IsMouseInLeftRegion();
                if (!MouseInRegion && leftMouse)
                {
                    MouseInRegion = true;
                    MouseInRegionRight = false;
                    Invalidate();
                }
                else if (!MouseInRegionRight && !leftMouse)
                {
                    MouseInRegion = false;
                    MouseInRegionRight = true;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Returns true whenever the cursor is outside the control, so only a point inside the
        /// right half gives false. Example: in a control 100 pixels wide, x=49 is left and x=50 is
        /// right.
        /// </summary>
        private bool IsMouseInLeftRegion()
        {
            var result = true;
            var point = PointToClient(Cursor.Position);
            if (ClientRectangle.Contains(point))
            {
                var rect = ClientRectangle;
                rect.Width = rect.Width >> 1;
                if(!rect.Contains(point))
                { result = false; }
            }
            return result;
        }
        protected override void OnMouseHover(EventArgs e)
        {
            // 基底クラスのイベントは処理しない
        }
        #endregion

        #region 機能
        protected override void DrawBase(Graphics g)
        {
            // Clearing to the parent's colour first makes the corners outside the rounded paths
            // match the parent.
            g.Clear(Parent.BackColor);
            var checkedBackColor = CheckedBackColor;
            var backColor = BackColor;
            if (!Enabled)
            {
                backColor = GetDisabledColor(BackColor);
                checkedBackColor = GetDisabledColor(CheckedBackColor);
            }

            if (Checked)
            {
                // The half that matches the state is drawn lowered. The other half gets its shadow
                // path first and its raised path on top, so the shadow shows only as a
                // ShadowWeight-high strip along the bottom.
                g.FillPath(new SolidBrush(checkedBackColor), GetShadowGraphicsPathLeft());
                // 影を描く
                if (ShadowWeight > 0) { g.FillPath(new SolidBrush(_ShadowColor), GetShadowGraphicsPathRight()); }
                // 光を描く
                if (MouseInRegionRight) { backColor = MouseOverBackColor; }
                g.FillPath(new SolidBrush(backColor), GetHighlightGraphicsPathRight());
            }
            else
            {
                g.FillPath(new SolidBrush(checkedBackColor), GetShadowGraphicsPathRight());
                // 影を描く
                if (ShadowWeight > 0) { g.FillPath(new SolidBrush(_ShadowColor), GetShadowGraphicsPathLeft()); }
                // 光を描く
                if (MouseInRegion) { backColor = MouseOverBackColor; }
                g.FillPath(new SolidBrush(backColor), GetHighlightGraphicsPathLeft());
            }
        }
        protected override void DrawBorder(Graphics g, DashStyle dashStyle = DashStyle.Solid)
        {
            if (BorderSize > 0)
            {
                var borderColor = BorderColor;
                var checkedBorderColor = CheckedBorderColor;
                if (!Enabled)
                {
                    borderColor = GetDisabledColor(borderColor);
                    checkedBorderColor = GetDisabledColor(checkedBorderColor);
                }
                if (Checked)
                {
                    g.DrawPath(new Pen(new SolidBrush(checkedBorderColor)), GetShadowGraphicsPathLeft());
                    // With a shadow, the raised half is outlined along its raised path. Without
                    // one the lowered path is used instead, and it has the same shape.
                    if (ShadowWeight > 0)
                    {
                        g.DrawPath(new Pen(new SolidBrush(borderColor)), GetHighlightGraphicsPathRight());
                    }
                    else
                    {
                        g.DrawPath(new Pen(new SolidBrush(borderColor)), GetShadowGraphicsPathRight());
                    }
                }
                else
                {
                    g.DrawPath(new Pen(new SolidBrush(checkedBorderColor)), GetShadowGraphicsPathRight());
                    if (ShadowWeight > 0)
                    {
                        g.DrawPath(new Pen(new SolidBrush(borderColor)), GetHighlightGraphicsPathLeft());
                    }
                    else
                    {
                        g.DrawPath(new Pen(new SolidBrush(borderColor)), GetShadowGraphicsPathLeft());
                    }
                }
            }
        }

        /// <summary>
        /// Halving makes the text rectangle cover the left half; DrawText moves a copy right by
        /// this width for TextRight.
        /// </summary>
        protected override RectangleF GetTextRect()
        {
            var result = base.GetTextRect();
            result.Width /= 2;
            return result;
        }

        protected override void DrawText(Graphics g)
        {
            // Both labels are skipped when Text is empty, even if TextRight has a value.
            if (!string.IsNullOrEmpty(Text))
            {
                var rect = GetTextRect();
                if (Checked)
                {
                    // The boolean passed to DrawString is true for the half that matches the
                    // state: the left half when Checked, the right half otherwise.
                    DrawString(g, Text, CheckedText, ForeColor, rect, true);
                    rect.X += rect.Width;
                    DrawString(g, TextRight, CheckedTextRight, ForeColor, rect,false);
                }
                else
                {
                    DrawString(g, Text, CheckedText, ForeColor, rect, false);
                    rect.X += rect.Width;
                    DrawString(g, TextRight, CheckedTextRight, ForeColor, rect, true);
                }
            }
        }

        protected override void DrawImage(Graphics g)
        {
            // この機能はなしにしておく
        }

        /// <summary>
        /// Lowered paths start ShadowWeight below the top, while raised paths start at the top, and
        /// both are ShadowWeight shorter, so each pair differs only by the shadow offset. The
        /// radius shrinks by half the shadow and is clamped at 0. Example: RadiusLeft 10 with
        /// ShadowWeight 4 gives 8. Only the outer corners are rounded, and the middle edge stays
        /// square.
        /// </summary>
        protected virtual GraphicsPath GetShadowGraphicsPathLeft()
        {
            var rect = OffsetRect(DisplayRectangle, -1);
            rect.Height -= ShadowWeight;
            rect.Y += ShadowWeight;
            rect.Width >>= 1;

            var radiusLeft = RadiusLeft - (ShadowWeight >> 1);
            return GetRoundRect(rect, Math.Max(radiusLeft, 0), 0);
        }
        protected virtual GraphicsPath GetShadowGraphicsPathRight()
        {
            var rect = OffsetRect(DisplayRectangle, -1);
            rect.Height -= ShadowWeight;
            rect.Y += ShadowWeight;
            rect.Width >>= 1;
            // Adding the halved width starts this path where the left half ends.
            rect.X += rect.Width;

            var radiusRight = RadiusRight - (ShadowWeight >> 1);
            return GetRoundRect(rect, 0, Math.Max(radiusRight, 0));
        }

        protected virtual GraphicsPath GetHighlightGraphicsPathLeft()
        {
            var rect = OffsetRect(DisplayRectangle, -1);
            rect.Height -= ShadowWeight;
            rect.Width >>= 1;

            var radiusLeft = RadiusLeft - (ShadowWeight >> 1);
            return GetRoundRect(rect, Math.Max(radiusLeft, 0), 0);
        }
        protected virtual GraphicsPath GetHighlightGraphicsPathRight()
        {
            var rect = OffsetRect(DisplayRectangle, -1);
            rect.Height -= ShadowWeight;
            rect.Width >>= 1;
            rect.X += rect.Width;

            var radiusRight = RadiusRight - (ShadowWeight >> 1);
            return GetRoundRect(rect, 0, Math.Max(radiusRight, 0));
        }
        #endregion
    }
}
