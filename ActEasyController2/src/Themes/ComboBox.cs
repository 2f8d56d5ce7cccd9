using System.Windows;

namespace ActController2.Themes
{
    /// <summary>
    /// The controller list of ActEasyController2 (a WPF control, hosted in an ElementHost):
    /// ObjectHeight is the height of each entry of the drop-down list.
    /// </summary>
    public class ComboBox : System.Windows.Controls.ComboBox
    {
        public double ObjectHeight { get; set; } = double.NaN;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((FrameworkElement)element).Height = ObjectHeight;
        }
    }
}
