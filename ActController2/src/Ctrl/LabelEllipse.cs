/*
 * Paints a rounded, pill-shaped label with an optional pressed look. All drawing happens in
 * OnPaintBackground, which calls DrawBase, DrawBorder, DrawImage and DrawText in that order, so
 * each layer covers the one before. Unchecked, the face (the highlight path) sits ShadowWeight
 * pixels above a shadow path filled in the shadow colour; checked, only the lower, shifted shape
 * is painted, and the text moves down with it. Corner radii clamp to half the shorter side, and
 * the same round-rect path becomes the window Region when the parent is a ToolStrip. Enabled is a
 * separate field that hides Control.Enabled, and the draw steps fade their colours through
 * GetDisabledColor when it is false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
	public class LabelEllipse : Control
	{
		#region
		/// <summary>
		/// Cached copies of BackgroundImage with BackColor pixels made transparent, the second at
		/// alpha 50 for the disabled look. DrawImage builds them lazily, and ResetTransImages
		/// disposes them when the image or BackColor changes.
		/// </summary>
		private Image transBackgroundImage, disabledBackgroundImage;

		#region フィールド
		/// <summary>
		/// Read through the new Enabled property, which hides Control.Enabled: changing it repaints
		/// but leaves the base property as it was, so the mouse handlers test this value
		/// themselves.
		/// </summary>
		private bool enabled = true;

		protected bool _checked = false;
		protected StringAlignment _Alignment = StringAlignment.Center;
		protected StringAlignment _LineAlignment = StringAlignment.Center;

		protected int _BorderSize = 1;
		protected Color _BorderColor = Color.Gray;
		protected int _ShadowWeight = 0;
		protected Color _ShadowColor = Color.DarkGray;

		/// <summary>
		/// int.MaxValue means as round as possible: the getters below clamp it to half the shorter
		/// side.
		/// </summary>
		protected int _RadiusLeft = int.MaxValue;
		protected int _RadiusRight = int.MaxValue;

		/// <summary>
		/// Backing delegate for CheckedChanged, made internal so ControlEllipse can invoke it; the
		/// Checked setter here never raises it.
		/// </summary>
		internal EventHandler _checkedChanged;
		#endregion

		#region プロパティ
		/// <summary>
		/// ToolTipで表示する文字列
		/// </summary>
		[Localizable(true)]
		public string ToolTipTitle { get; set; }

		/// <summary>
		/// 使用可・不可の設定
		/// </summary>
		public new bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				Refresh();
			}
		}

		/// <summary>
		/// 状態変更時の通知
		/// </summary>
		public event EventHandler CheckedChanged
		{
			add { this._checkedChanged += value; }
			remove { this._checkedChanged -= value; }
		}

		[Browsable(true), Description("文字列配置"), Category("表示")]
		public StringAlignment Alignment
		{
			get { return _Alignment; }
			set
			{
				_Alignment = value;
				Refresh();
			}
		}

		[Browsable(true), Description("文字列配置"), Category("表示")]
		public new StringAlignment LineAlignment
		{
			get { return _LineAlignment; }
			set
			{
				_LineAlignment = value;
				Refresh();
			}
		}

		[Browsable(true), Description("ボタンの縁の表示"), Category("表示")]
		public int BorderSize
		{
			get { return _BorderSize; }
			set
			{
				_BorderSize = value;
				Refresh();
			}
		}

		[Browsable(true), Description("ボタンの縁の色"), Category("表示")]
		public Color BorderColor
		{
			get { return _BorderColor; }
			set
			{
				_BorderColor = value;
				Refresh();
			}
		}

		[Browsable(true), Description("影の厚み"), Category("表示")]
		public int ShadowWeight
		{
			// Negative stored values read as 0, so every path and text offset below sees a
			// non-negative weight.
			get { return _ShadowWeight < 0 ? 0 : _ShadowWeight; }
			set
			{
				_ShadowWeight = value;
				Refresh();
			}
		}

		[Browsable(true), Description("角丸の半径(左)"), Category("表示")]
		public int RadiusLeft
		{
			get
			{
				if (_RadiusLeft < 0) return 0;
				// In the default unchecked context the product wraps, so int.MaxValue gives -2,
				// which as uint is 4294967294 and exceeds any size. Example: with Width 100 and
				// Height 30, the default and 20 (40 > 30) both give 15, while 10 (20 ≤ 30) is
				// kept.
				if ((uint)(_RadiusLeft * 2) > Width || (uint)(_RadiusLeft * 2) > Height)
				{
					// 角丸の半径が大きく、指定領域からはみ出してしまう場合はコントロールの短い方の辺の1/2にする。
					return (Width < Height ? Width : Height) / 2;
				}
				return _RadiusLeft;
			}
			set
			{
				_RadiusLeft = value;
				Refresh();
			}
		}

		[Browsable(true), Description("角丸の半径(右)"), Category("表示")]
		public int RadiusRight
		{
			get
			{
				if (_RadiusRight < 0) return 0;
				if ((uint)(_RadiusRight * 2) > Width || (uint)(_RadiusRight * 2) > Height)
				{
					// 角丸の半径が大きく、指定領域からはみ出してしまう場合はコントロールの短い方の辺の1/2にする。
					return (Width < Height ? Width : Height) / 2;
				}
				return _RadiusRight;
			}
			set
			{
				_RadiusRight = value;
				Refresh();
			}
		}

		[Browsable(true), Description("選択時のText"), Localizable(true), Category("表示")]
		public string CheckedText { get; set; }

		[Browsable(true), Description("選択時のBackColor"), Category("表示")]
		public Color CheckedBackColor { get; set; } = Color.Empty;

		[Browsable(true), Description("選択時のBorderColor"), Category("表示")]
		public Color CheckedBorderColor { get; set; } = Color.Empty;

		[Browsable(true), Description("選択時のForeColor"), Category("表示")]
		public Color CheckedForeColor { get; set; } = Color.Empty;

		[Browsable(true), Description("マウスポインターがコントロール境界線内にあるときに、このプロパティはボタンのクライアント領域の色を指定します。"), Category("表示")]
		public Color MouseOverBackColor { get; set; } = Color.Empty;

		[Browsable(true), Description("マウスポインターがコントロール境界線内にあるときに、このプロパティはボタンのフォントの色を指定します。"), Category("表示")]
		public Color MouseOverForeColor { get; set; } = Color.Empty;

		[Browsable(true), Description("クリック時に自動でチェックを入れる"), Category("表示")]
		public bool CheckOnClick { get; set; }

		[Browsable(true), Description("チェック状態"), Category("表示")]
		public bool Checked
		{
			get { return _checked; }
			set
			{
				// Invalidate only schedules a repaint, whereas the other setters call Refresh and
				// repaint at once.
				_checked = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Derived classes set and clear this in their hover and leave handlers; this class only
		/// reads it through them.
		/// </summary>
		[Browsable(false)]
		protected bool MouseInRegion { get; set; } = false;
		#endregion
		#endregion

		#region メソッド
		#region コンストラクタ
		public LabelEllipse()
		{
			// User painting, all painting in WM_PAINT and double buffering let OnPaintBackground
			// draw the whole control into one off-screen buffer.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}
		#endregion
		#region サイズ関連
		protected override void InitLayout()
		{
			// InitLayout runs once the control is in a container, when Parent is available for the
			// ToolStrip test in GetRegion. The Region clips both drawing and mouse hit-testing,
			// and OnResize rebuilds it because the path depends on the size.
			this.Region = GetRegion();
		}
		protected override void OnResize(EventArgs e)
		{
			this.Region = GetRegion();
			base.OnResize(e);
		}
		#endregion

		#region イベント関連
		/// <summary>マウスがコントロール上に留まった場合</summary>
		protected override void OnMouseHover(EventArgs e)
		{}
		/// <summary>マウスがコントロールから離れた場合</summary>
		protected override void OnMouseLeave(EventArgs e)
		{}
		#endregion

		#region 描画関連
		/// <summary>コントロール描画</summary>
		protected virtual void DrawBase(Graphics g)
		{
			// 親コントロールの背景色でクリア
			g.Clear(this.Parent.BackColor);

			// Clearing with Parent.BackColor (so a parent is required) makes the area outside the
			// rounded shape match the container. GetDisabledColor then fades the face colour to
			// alpha 50 of 255 so that colour shows through.
			Color workColor = this.BackColor;
			// 使用ﾌﾗｸﾞ無し
			if (this.Enabled == false)
			{
				// 背景色を淡色にする。
				workColor = GetDisabledColor(workColor);
			}

			// Checked: the whole pressed shape, shifted down by ShadowWeight, is filled with the
			// face colour, and no shadow band is drawn.
			if (Checked)
			{
				// チェック状態
				workColor = CheckedBackColor != Color.Empty ? CheckedBackColor : this.BackColor;
				if (this.Enabled == false)
				{
					// 背景色を淡色にする。
					workColor = GetDisabledColor(workColor);
				}

				// 影を四角く描画
				using (Brush brushShadow = new SolidBrush(workColor))
				{
					g.FillPath(brushShadow, GetShadowGraphicsPath());
				}
			}
			else
			{
				// 影を四角く描画
				if (this.ShadowWeight > 0)
				{
					// Unchecked: the shadow path is filled first and the shorter highlight path
					// over it, leaving a band of ShadowWeight pixels in the shadow colour.
					// Example: Height 30 and weight 3 give a face from y 1 to 26 and a shadow
					// reaching y 29.
					using (Brush brushShadow = new SolidBrush(this._ShadowColor))
					{
						g.FillPath(brushShadow, this.GetShadowGraphicsPath());
					}
				}
				// ハイライトを四角く描画
				using (Brush brushHighlight = new SolidBrush(workColor))
				{
					g.FillPath(brushHighlight, this.GetHighlightGraphicsPath());
				}
			}
		}

		/// <summary>縁取り描画</summary>
		protected virtual void DrawBorder(Graphics g, DashStyle dashStyle = DashStyle.Solid)
		{
			// A BorderSize of 0 or less draws no border at all.
			if (this.BorderSize > 0)
			{
				Color workBorderColor = this.BorderColor;
				if (Checked && CheckedBorderColor != Color.Empty)
				{
					workBorderColor = CheckedBorderColor;
				}
				// 使用ﾌﾗｸﾞ無し
				if (this.Enabled == false)
				{
					// 背景色を淡色にする。
					workBorderColor = GetDisabledColor(workBorderColor);
				}

				using (Pen pen = new Pen(new SolidBrush(workBorderColor), this.BorderSize) { DashStyle = dashStyle })
				{
					// The outline follows the shape on top: the pressed path when checked, the
					// face when a shadow shows below it, and otherwise the shadow path, which then
					// equals the face.
					if (Checked)
					{
						g.DrawPath(pen, this.GetShadowGraphicsPath());
					}
					else
					{
						if (this.ShadowWeight > 0)
							g.DrawPath(pen, this.GetHighlightGraphicsPath());
						else
							g.DrawPath(pen, this.GetShadowGraphicsPath());
					}
				}
			}
		}

		/// <summary>文字列描画エリア</summary>
		protected virtual RectangleF GetTextRect()
		{
			// The text area leaves out the bottom ShadowWeight pixels, so text centres on the
			// raised face.
			return new RectangleF(0, 0, this.Width, this.Height - this.ShadowWeight);
		}

		/// <summary>文字列描画</summary>
		protected virtual void DrawText(Graphics g)
		{
			// 文字列設定あり
			if (string.IsNullOrEmpty(this.Text) == false)
			{
				// Checked is passed on so DrawString can swap in CheckedText and CheckedForeColor
				// and move the text down with the pressed face.
				this.DrawString(g, Text, CheckedText, this.ForeColor, this.GetTextRect(), Checked);
			}
		}

		/// <summary>使用不可色を取得</summary>
		protected Color GetDisabledColor(Color enabledColor)
		{
			// Color equality also compares the colour's name state, so only the named White stays
			// opaque; a white built with FromArgb is faded like any other colour.
			if (enabledColor == Color.White)
			{
				return enabledColor;
			}
			else
			{
				// Keeps RGB and sets alpha to 50, about a fifth of full opacity.
				return Color.FromArgb(50, enabledColor);
			}
		}

		/// <summary>文字列を描画</summary>
		protected void DrawString(Graphics g, string text, string checkedText, Color foreColor, RectangleF rect, bool isChecked)
		{
			// The one-pixel drop nudges text slightly down within its area.
			RectangleF rectString = new RectangleF(rect.X, rect.Y + 1, rect.Width, rect.Height);
			if (isChecked == true)
			{
				if (string.IsNullOrEmpty(checkedText) == false)
				{
					// 文字列が設定されている場合、差し替える。
					text = checkedText;
				}
				if (CheckedForeColor != Color.Empty)
				{
					foreColor = CheckedForeColor;

					// 使用ﾌﾗｸﾞ無し
					if (this.Enabled == false)
					{
						// 背景色を淡色にする。
						foreColor = GetDisabledColor(foreColor);
					}
				}
				// Checked text moves down by ShadowWeight, like the pressed face it sits on.
				rectString.Y += this.ShadowWeight;
			}
			else
			{
				// 使用ﾌﾗｸﾞ無し
				if (this.Enabled == false)
				{
					// 背景色を淡色にする。
					foreColor = GetDisabledColor(foreColor);
				}
			}

			using (Brush brush = new SolidBrush(foreColor))
			using (StringFormat sf = new StringFormat() { Alignment = Alignment, LineAlignment = LineAlignment })
			{
				// インデント
				if (Alignment == StringAlignment.Near) rectString.X += 5;
				// Near text starts 5 pixels in from the left, and Far text ends 5 pixels before
				// the right edge. Example: width 100 with Far alignment lays text out between 0
				// and 95.
				if (Alignment == StringAlignment.Far) rectString.Width -= 5;

				g.DrawString(text, this.Font, brush, rectString, sf);
			}
		}

		/// <summary>背景色イメージを透過色イメージに変更</summary>
		private Bitmap GetTransBitmap(Image baseImage, bool isDisabled = false)
		{
			// Returns null for a null image. Otherwise it builds a new bitmap and disposes the
			// input, so callers pass a copy (DrawImage passes new Bitmap(BackgroundImage)) rather
			// than BackgroundImage itself.
			if (baseImage == null)
			{
				return null;
			}

			Bitmap res = new Bitmap(baseImage.Width, baseImage.Height);
			using (Graphics g = Graphics.FromImage(res))
			{
				Rectangle rectSrc = new Rectangle(new Point(0, 0), new Size(baseImage.Width, baseImage.Height));
				// 元画像描画
				g.DrawImage(baseImage, rectSrc);

				for (int i = 0; i < baseImage.Width; i++)
				{
					for (int j = 0; j < baseImage.Height; j++)
					{
						// Every pixel is read and written one at a time, which is why DrawImage
						// caches the result. Pixels equal to the transparent or zero values, or
						// whose ARGB matches BackColor, become transparent; the rest keep their
						// colour, or for the disabled copy their RGB at alpha 50.
						Color colorCurrent = res.GetPixel(i, j);
						Color colorNew = Color.Transparent;
						if (colorCurrent != Color.Transparent && colorCurrent != Color.Empty && colorCurrent != Color.FromArgb(0) && colorCurrent.ToArgb() != BackColor.ToArgb())
						{
							if (isDisabled)
							{
								colorNew = Color.FromArgb(50, colorCurrent.R, colorCurrent.G, colorCurrent.B);
							}
							else
							{
								// TransparentKeyで置き換えた場合、画像の背景色になるらしい・・・。
								colorNew = colorCurrent;
							}
						}
						res.SetPixel(i, j, colorNew);
					}
				}
			}
			baseImage.Dispose();

			return res;
		}

		/// <summary>背景色のイメージを描画</summary>
		protected virtual void DrawImage(Graphics g)
		{
			if (this.BackgroundImage == null)
			{
				return;
			}
			int radius = Math.Max(this.RadiusLeft, this.RadiusRight);
			RectangleF useRectangle = GetTextRect();
			// Built on the first paint and reused until ResetTransImages clears it; a BackColor
			// change forces a rebuild because that is the colour made transparent.
			if (transBackgroundImage == null)
				transBackgroundImage = GetTransBitmap(new Bitmap(this.BackgroundImage), false);
			Image img = transBackgroundImage;
			if (!this.Enabled)
			{
				if (disabledBackgroundImage == null)
					disabledBackgroundImage = GetTransBitmap(new Bitmap(this.BackgroundImage), true);
				img = disabledBackgroundImage;
			}
			if (img == null)
			{
				return;
			}
			switch (this.BackgroundImageLayout)
			{
				// Tile is drawn like None: one copy at its own size at the top-left of the text
				// area.
				case ImageLayout.Tile:
				case ImageLayout.None:
					g.DrawImage(img, useRectangle.X, useRectangle.Y);
					break;
						
				case ImageLayout.Stretch:
					g.DrawImage(img, useRectangle);
					break;
						
				case ImageLayout.Zoom:
					// Scales by the smaller ratio so the whole image fits, then centres it.
					// Example: a 100x27 area and a 50x50 image give 0.54, so a 27x27 image is
					// drawn at x offset 36.5.
					double proportion = Math.Min((double)useRectangle.Width / (double)img.Width, (double)useRectangle.Height / (double)img.Height);
					int zoomWidth = (int)(img.Width * proportion);
					int zoomHeight = (int)(img.Height * proportion);
					RectangleF rzoom = new RectangleF(useRectangle.X + (float)Math.Abs(useRectangle.Width - zoomWidth) / 2
						, useRectangle.Y + (float)Math.Abs(useRectangle.Height - zoomHeight) / 2
						, (float)zoomWidth, (float)zoomHeight);
					g.DrawImage(img, rzoom);
					break;
						
				case ImageLayout.Center:
					// Each offset is half the absolute size difference; example: a 40-pixel-wide
					// image in a 100-wide area starts at x 30.
					g.DrawImage(img, useRectangle.X + (float)Math.Abs(useRectangle.Width - img.Width) / 2, useRectangle.Y + (float)Math.Abs(useRectangle.Height - img.Height) / 2);
					break;

				default:
					break;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Anti-aliasing smooths the arcs of the round-rect paths. All layers are painted here
			// rather than in OnPaint, and their order decides what covers what, leaving image and
			// text on top of the face and border.
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// コントロール描画
			this.DrawBase(g);

			// 縁取り描画
			this.DrawBorder(g);

			// 背景色のイメージを描画
			this.DrawImage(g);

			// 文字列を描画
			this.DrawText(g);
		}

		/// <summary>影エリア</summary>
		protected virtual GraphicsPath GetShadowGraphicsPath()
		{
			// OffsetRect with -1 shrinks the rectangle by one pixel on every side; the path then
			// moves down by ShadowWeight. Each radius loses half the weight (ShadowWeight >> 1),
			// floored at 0, to suit the shorter shape; e.g. radius 15 and weight 3 give 14.
			Rectangle rect = OffsetRect(this.DisplayRectangle, -1);
			rect.Height -= this.ShadowWeight;
			rect.Y += this.ShadowWeight;
			return this.GetRoundRect(rect, Math.Max(this.RadiusLeft - (this.ShadowWeight >> 1), 0), Math.Max(this.RadiusRight - (this.ShadowWeight >> 1), 0));
		}

		/// <summary>ハイライトエリア</summary>
		protected virtual GraphicsPath GetHighlightGraphicsPath()
		{
			// Uses the same shrunken rectangle and radii as the shadow path, but stays at the top
			// and is shortened by ShadowWeight, so the two paths differ only by the bottom band.
			Rectangle rect = OffsetRect(this.DisplayRectangle, -1);
			rect.Height -= this.ShadowWeight;
			return this.GetRoundRect(rect, Math.Max(this.RadiusLeft - (this.ShadowWeight >> 1), 0), Math.Max(this.RadiusRight - (this.ShadowWeight >> 1), 0));
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.Refresh();
		}

		protected override void OnBackgroundImageChanged(EventArgs e)
		{
			// The cached bitmaps were built from the old image and BackColor, so both are dropped
			// before the change is handled.
			ResetTransImages();
			base.OnBackgroundImageChanged(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			ResetTransImages();
			base.OnBackColorChanged(e);
		}

		private void ResetTransImages()
		{
			transBackgroundImage?.Dispose();
			transBackgroundImage = null;
			disabledBackgroundImage?.Dispose();
			disabledBackgroundImage = null;
		}
		#endregion

		#region その他
		/// <summary>指定矩形を拡大または縮小</summary>
		protected Rectangle OffsetRect(Rectangle rect, int offset)
		{
			// Moves each edge outward by offset, so the size grows by twice offset, and a negative
			// offset shrinks it. Example: offset -1 on (0,0,100,30) gives (1,1,98,28).
			rect.Y -= offset;
			rect.X -= offset;
			rect.Height += offset << 1;
			rect.Width += offset << 1;
			return rect;
		}

		/// <summary>角丸矩形取得</summary>
		public virtual GraphicsPath GetRoundRect(Rectangle rect, int radiusL, int radiusR)
		{
			// The figure runs clockwise from the top-left: arc, top edge, top-right arc, right
			// edge, bottom-right arc, bottom edge, bottom-left arc, left edge. A radius of 0 skips
			// its arcs and leaves square corners. Example: (0,0,100,30) with both radii 15 gives
			// 30-pixel arcs and a top edge from x 15 to 85; the side lines have zero length, so
			// the ends are semicircles.
			GraphicsPath gp = new GraphicsPath();
			int diameterL = radiusL << 1;
			int diameterR = radiusR << 1;

			gp.StartFigure();
			if (radiusL > 0)
			{
				gp.AddArc(rect.X, rect.Y, diameterL, diameterL, 180, 90);
			}
			gp.AddLine(rect.X + radiusL, rect.Y, rect.Right - radiusR, rect.Y);
			if (radiusR > 0)
			{
				gp.AddArc(rect.Right - diameterR, rect.Y, diameterR, diameterR, 270, 90);
			}
			gp.AddLine(rect.Right, rect.Y + radiusR, rect.Right, rect.Bottom - radiusR);

			if (radiusR > 0)
			{
				gp.AddArc(rect.Right - diameterR, rect.Bottom - diameterR, diameterR, diameterR, 0, 90);
			}

			gp.AddLine(rect.Right - radiusR, rect.Bottom, rect.X + radiusL, rect.Bottom);

			if (radiusL > 0)
			{
				gp.AddArc(rect.X, rect.Bottom - diameterL, diameterL, diameterL, 90, 90);
			}
			gp.AddLine(rect.X, rect.Bottom - radiusL, rect.X, rect.Y + radiusL);

			gp.CloseFigure();

			return gp;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// This reacts to the base Control.Enabled, which the Enabled property here hides,
			// while the drawing code reads the hiding property.
			this.Invalidate();
		}

		/// <summary>デフォルトでは、コントロールのサイズに合わせた四角形</summary>
		protected virtual Region GetRegion()
		{
			// Outside a ToolStrip the region is the full rectangle, so only ToolStrip hosts get
			// clipped corners and corner hit-testing.
			if (this.Parent is ToolStrip)
			{
				return new Region(GetRoundRect(this.DisplayRectangle, this.RadiusLeft, this.RadiusRight));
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
