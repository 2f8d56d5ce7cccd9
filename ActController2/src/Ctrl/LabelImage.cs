/*
 * Label that shows its Image scaled to its size, with pixels of its back colour made transparent,
 * as a zoomed background.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Ctrl
{
    public class LabelImage : Label
    {
        public LabelImage() { }

        //Bitmapを透過させて、Imageを非表示にする
        public void Initialize()
        {
            var bm = new Bitmap(this.Image, this.Width, this.Height);
            bm.MakeTransparent(this.BackColor);

            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.BackgroundImage = bm;

            // Image is cleared, so a second Initialize call has no Image to copy.
            this.Image = null;
            this.BackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.None;
        }
    }
}
