/*
 * Wraps ellipse-shaped controls so they can sit on a ToolStrip. ToolStripEllipseButton hosts a
 * ControlEllipse, or whatever control a subclass passes in, and each property and the
 * CheckedChanged event forward to that hosted control, so the host keeps no state of its own. The
 * blink and toggle subclasses pass their own control types to the base constructor and add typed
 * access to their extra properties. Every accessor casts the hosted control, so a control of the
 * wrong type fails with InvalidCastException only when a member is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    public class ToolStripEllipseButton : ToolStripControlHost
    {
        /// <summary>
        /// Declared without override, so it hides the base Enabled: code holding the item as a
        /// ToolStripItem uses the base property, not this one.
        /// </summary>
        public bool Enabled { get { return ((LabelEllipse)Control).Enabled; } set { ((LabelEllipse)Control).Enabled = value; } }

        /// <summary>
        /// Subclasses hand their own control here; the base host keeps it and returns it from
        /// Control.
        /// </summary>
        public ToolStripEllipseButton(Control control) : base(control)
        {
        }

        /// <summary>
        /// The default host creates a new ControlEllipse.
        /// </summary>
        public ToolStripEllipseButton() : base(new ControlEllipse())
        {
        }

        /// <summary>
        /// Typed view used by the forwarding properties; every read casts Control again.
        /// </summary>
        public ControlEllipse ControlEllipse => (ControlEllipse)Control;

        [Localizable(true)]
        public string ToolTipTitle { get { return ((ControlEllipse)Control).ToolTipTitle; } set { ((ControlEllipse)Control).ToolTipTitle = value; } }

        /// <summary>
        /// Handlers are added to and removed from the hosted control's event directly; the host
        /// keeps no list of its own.
        /// </summary>
        public event EventHandler CheckedChanged
        {
            add { this.ControlEllipse.CheckedChanged += value; }
            remove { this.ControlEllipse.CheckedChanged -= value; }
        }

        // Borderプロパティ
        [Browsable(true)]
        [Description("ボタンの縁の表示")]
        [Category("表示")]
        public int BorderSize { get { return this.ControlEllipse.BorderSize; } set { this.ControlEllipse.BorderSize = value; } }

        // Borderの色
        [Browsable(true)]
        [Description("ボタンの縁の色")]
        [Category("表示")]
        public Color BorderColor { get { return this.ControlEllipse.BorderColor; } set { this.ControlEllipse.BorderColor = value; } }

        // 選択モード
        [Browsable(true)]
        [Description("クリック時に自動でチェックを入れる")]
        [Category("表示")]
        public bool CheckOnClick { get { return this.ControlEllipse.CheckOnClick; } set { this.ControlEllipse.CheckOnClick = value; } }

        // ShadowWeight
        [Browsable(true)]
        [Description("影の厚み")]
        [Category("表示")]
        public int ShadowWeight { get { return this.ControlEllipse.ShadowWeight; } set { this.ControlEllipse.ShadowWeight = value; } }

        // RadiusLeft
        [Browsable(true)]
        [Description("角丸の半径(左)")]
        [Category("表示")]
        public int RadiusLeft { get { return this.ControlEllipse.RadiusLeft; } set { this.ControlEllipse.RadiusLeft = value; } }

        // RadiusRight
        [Browsable(true)]
        [Description("角丸の半径(右)")]
        [Category("表示")]
        public int RadiusRight { get { return this.ControlEllipse.RadiusRight; } set { this.ControlEllipse.RadiusRight = value; } }

        //  選択時のText
        [Browsable(true)]
        [Description("選択時のText")]
        [Localizable(true)]
        [Category("表示")]
        public String CheckedText { get { return this.ControlEllipse.CheckedText; } set { this.ControlEllipse.CheckedText = value; } }

        // CheckedBackColor プロパティ
        [Browsable(true)]
        [Description("選択時のBackColor")]
        [Category("表示")]
        public Color CheckedBackColor { get { return this.ControlEllipse.CheckedBackColor; } set { this.ControlEllipse.CheckedBackColor = value; } }

        // CheckedForeColor プロパティ
        [Browsable(true)]
        [Description("選択時のForeColor")]
        [Category("表示")]
        public Color CheckedForeColor { get { return this.ControlEllipse.CheckedForeColor; } set { this.ControlEllipse.CheckedForeColor = value; } }

        // MouseOverBackColor プロパティ
        [Browsable(true)]
        [Description("マウスポインターがコントロール境界線内にあるときに、このプロパティはボタンのクライアント領域の色を指定します。")]
        [Category("表示")]

        public Color MouseOverBackColor { get { return this.ControlEllipse.MouseOverBackColor; } set { this.ControlEllipse.MouseOverBackColor = value; } }

        // MouseOverForeColor プロパティ
        [Browsable(true)]
        [Description("マウスポインターがコントロール境界線内にあるときに、このプロパティはボタンのフォントの色を指定します。")]
        [Category("表示")]

        public Color MouseOverForeColor { get { return this.ControlEllipse.MouseOverForeColor; } set { this.ControlEllipse.MouseOverForeColor = value; } }

        /// <summary>
        /// The checked state lives only in the hosted control; reading and writing here touch it
        /// directly.
        /// </summary>
        public bool Checked { get { return this.ControlEllipse.Checked; } set { this.ControlEllipse.Checked = value; } }
    }

    /// <summary>
    /// Hosts a BlinkEllipse and exposes its interval and toggle colours.
    /// </summary>
    public class ToolStripBlinkEllipseButton : ToolStripEllipseButton
    {
        public ToolStripBlinkEllipseButton() : base(new BlinkEllipse())
        {
        }

        /// <summary>
        /// The only constructor hosts a BlinkEllipse, so this cast holds for the item's lifetime.
        /// </summary>
        public BlinkEllipse BlinkEllipse => (BlinkEllipse)Control;

        /// <summary>
        /// Localizable lets the designer keep a separate value for each culture in resources.
        /// </summary>
        [Localizable(true)]
        public int Interval { get { return this.BlinkEllipse.Interval; } set { this.BlinkEllipse.Interval = value; } }

        [Localizable(true)]
        public Color ToggleBackColor { get { return this.BlinkEllipse.ToggleBackColor; } set { this.BlinkEllipse.ToggleBackColor = value; } }

        [Localizable(true)]
        public Color ToggleForeColor { get { return this.BlinkEllipse.ToggleForeColor; } set { this.BlinkEllipse.ToggleForeColor = value; } }
    }

    /// <summary>
    /// Hosts a ToggleEllipse, adding right-hand text and a checked border colour.
    /// </summary>
    public class ToolStripToggleEllipseButton : ToolStripEllipseButton
    {
        /// <summary>
        /// Declared with new and the same cast as the base, so access through this type also
        /// reaches the hosted control.
        /// </summary>
        public new bool Enabled { get { return ((LabelEllipse)Control).Enabled; } set { ((LabelEllipse)Control).Enabled = value; } }

        public ToolStripToggleEllipseButton() : base(new ToggleEllipse())
        {
        }

        /// <summary>
        /// As with BlinkEllipse, the only constructor fixes the hosted type, so this cast holds.
        /// </summary>
        public ToggleEllipse ToggleEllipse => (ToggleEllipse)Control;

        [Localizable(true)]
        public string TextRight { get { return this.ToggleEllipse.TextRight; } set { this.ToggleEllipse.TextRight = value; } }

        //  選択時のText
        [Localizable(true)]
        public string CheckedTextRight { get { return this.ToggleEllipse.CheckedTextRight; } set { this.ToggleEllipse.CheckedTextRight = value; } }

        // 選択時のBorderの色
        [Localizable(true)]
        public Color CheckedBorderColor { get { return this.ToggleEllipse.CheckedBorderColor; } set { this.ToggleEllipse.CheckedBorderColor = value; } }
    }
}
