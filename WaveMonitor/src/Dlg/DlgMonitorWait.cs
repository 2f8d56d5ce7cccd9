/*
 * Gives the borderless wait dialog rounded corners by clipping its window region. The designer
 * wires SizeChanged to the handler below, which rebuilds the region from the current Width and
 * Height.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WaveMonitor.Calveto;

namespace WaveMonitor.Dlg
{
    /// <summary>
    /// 処理中メッセージ
    /// </summary>
    public partial class DlgMonitorWait : Form
    {
        #region 本画面

        /// <summary>
        /// 初期化
        /// </summary>
        public DlgMonitorWait()
        {
            InitializeComponent();
        }

        public void SetRegion()
        {
            // For a 300x100 form, the corner pies sit in 40x40 squares and the centre band is 260
            // wide.
            int arcSize = 20; //角丸の半径
            int diameter = arcSize * 2;

            GraphicsPath gp = new GraphicsPath();

            //四隅を弧にする
            gp.AddPie(0, 0, diameter, diameter, 180, 90);
            gp.AddPie(Width - diameter, 0, diameter, diameter, 270, 90);
            gp.AddPie(0, Height - diameter, diameter, diameter, 90, 90);
            gp.AddPie(Width - diameter, Height - diameter,
                diameter, diameter, 0, 90);

            //四隅以外
            gp.AddRectangle(new Rectangle(arcSize, 0, Width - diameter, Height));
            // The left and right strips span from y=20 to Height-20. Together with the band and
            // the pies, they cover everything except the outer curve of each corner.
            gp.AddRectangle(new Rectangle(0, arcSize, arcSize, Height - diameter));
            gp.AddRectangle(new Rectangle(Width - arcSize, arcSize,
                arcSize, Height - diameter));

            //Region作成
            this.Region = new Region(gp);
        }

        public void SetupBackColor(MonitorSetup.ColorType colorType)
        {
            
        }

        #endregion

        #region イベント

        private void DlgMonitorWait_SizeChanged(object sender, EventArgs e)
        {

            // The region is rebuilt here so it matches the new size. A region left at the old size
            // would crop the form or leave square corners.
            SetRegion();
        }


        #endregion
    }
}
