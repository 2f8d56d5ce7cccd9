/*
 * Extends LabelEllipse into a clickable button with a mouse-over look and a click-driven checked
 * state. Hovering sets MouseInRegion and repaints, and while the control is unchecked the DrawBase
 * and DrawText overrides then paint the face and text in the MouseOver colours. A left mouse-down
 * toggles Checked when CheckOnClick is set and raises CheckedChanged through the base class's
 * internal delegate. A left click raises Click through the base OnClick, because this class's own
 * OnClick override does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
	public class ControlEllipse : LabelEllipse
	{
		#region
		#region コンストラクタ
		#endregion

		#region 描画関連
		/// <summary>コントロール描画</summary>
		protected override void DrawBase(Graphics g)
		{
			base.DrawBase(g);

			// The hover fill goes over the face that base.DrawBase just drew, using the highlight
			// path, so the shadow band below it stays visible.
			if (this.Enabled && this.Checked == false && this.MouseInRegion == true)
			{
				// マウスがボタン上に来た場合
				using (Brush brushMouseOnHighlight = new SolidBrush(this.MouseOverBackColor))
				{
					g.FillPath(brushMouseOnHighlight, this.GetHighlightGraphicsPath());
				}
			}
		}

		/// <summary>縁取り描画</summary>
		protected override void DrawBorder(Graphics g, DashStyle dashStyle = DashStyle.Solid)
		{
			base.DrawBorder(g, dashStyle);
		}

		/// <summary>文字列描画</summary>
		protected override void DrawText(Graphics g)
		{
			if (string.IsNullOrEmpty(this.Text) == false)
			{
				// Passing Text as the checked text and false for isChecked keeps DrawString from
				// swapping the text or shifting it down.
				if (this.Checked == false && this.MouseInRegion == true)
				{
					// マウスがボタン上に来た場合
					this.DrawString(g, Text, Text, MouseOverForeColor, this.GetTextRect(), false);
				}
				else
				{
					// 通常描画
					base.DrawText(g);
				}
			}
		}
		#endregion

		#region イベント関連
		/// <summary>マウスのボタンが押された場合</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.Enabled)
			{
				// CheckedChanged fires after the toggle, so handlers read the new state; setting
				// Checked from code does not raise it.
				if (e.Button == MouseButtons.Left && CheckOnClick == true)
				{
					this.Checked = !this.Checked;
					_checkedChanged?.Invoke(this, e);
				}
				base.OnMouseDown(e);
			}
		}
		/// <summary>クリックでイベント発生</summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			// The base OnClick is called directly because this class's OnClick is empty, so Click
			// is raised only for a left click while Enabled is true.
			if (this.Enabled)
			{
				base.OnMouseClick(e);
				if (e.Button == MouseButtons.Left)
				{
					base.OnClick(e);
				}
			}
		}
		/// <summary>このメソッドは無効です。</summary>
		protected override void OnClick(EventArgs e)
		{}
		/// <summary>マウスがコントロールから離れた場合</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (this.MouseInRegion == true)
			{
				this.MouseInRegion = false;
				this.Invalidate();
			}
		}
		/// <summary>マウスがコントロール上に留まった場合</summary>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			// MouseHover arrives once the pointer has rested on the control, so the highlight
			// appears after that pause and is cleared in OnMouseLeave.
			if (this.Enabled && this.MouseInRegion == false)
			{
				this.MouseInRegion = true;
				this.Invalidate();
			}
		}
		#endregion

		#region ジオメトリ
		/// <summary>デフォルトでは、コントロールのサイズに合わせた四角形</summary>
		protected override Region GetRegion()
		{
			if (this.Parent is ToolStrip)
			{
				Rectangle rect = this.DisplayRectangle;
				// When checked, the region is cut to the lower, pressed shape; the base class
				// rebuilds the region in InitLayout and OnResize.
				if (this.Checked)
				{
					rect.Height -= this.ShadowWeight;
					rect.Y += this.ShadowWeight;
				}
				return new Region(this.GetRoundRect(rect, this.RadiusLeft, this.RadiusRight));
			}
			else
			{
				return new Region(this.DisplayRectangle);
			}
		}
		#endregion
		#endregion
	}
}
