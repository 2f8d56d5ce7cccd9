/*
 * Turns the label's Image into a background image scaled to the label's size, with the original
 * back color made transparent.
 */
using System.Windows.Forms;
using System.Drawing;
/// <summary>
/// 实现图片透明的label
/// </summary>
namespace ActController2.Ctrl
{
    public class LabelImage : Label
    {
        public LabelImage()
        {
        }

        public void Initialize()
        {
            Bitmap TransparentImage = new Bitmap(this.Image, this.Width, this.Height);
            // This must run before BackColor is set to Transparent below.
            TransparentImage.MakeTransparent(this.BackColor);
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.BackgroundImage = TransparentImage;
            this.Image = null;
            this.BackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.None;
        }
    }
}
