using System.ComponentModel;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    /// <summary>
    /// Tool tip whose title follows the control it pops up for: the control's own ToolTipTitle
    /// when it has one (ColorCheckBox, ControlEllipse), else its text, else DefaultTitle.
    /// </summary>
    public class DynamicTitleToolTip : ToolTip
    {
        [Localizable(true)]
        public string DefaultTitle { get; set; }

        public DynamicTitleToolTip(IContainer container) : base(container)
        {
            Popup += OnPopupTitle;
        }

        private void OnPopupTitle(object sender, PopupEventArgs e)
        {
            var control = e.AssociatedControl;
            var title = control?.GetType().GetProperty("ToolTipTitle")?.GetValue(control) as string;
            if (string.IsNullOrEmpty(title))
            {
                title = string.IsNullOrEmpty(control?.Text) ? DefaultTitle : control.Text;
            }
            ToolTipTitle = title ?? string.Empty;
        }
    }
}
