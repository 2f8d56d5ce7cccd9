using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActController2.Calveto
{
    /// <summary> 選択ウィンドウ印刷プレビューダイアログ </summary>
    public class SelectedWindowPrintPreviewDialog : PrintPreviewDialog
    {
        /// <summary> Printerselect印刷をさせて終了させるか </summary>
        public bool AutoClose { get; set; }           
        /// <summary> 初めてのLoad時か </summary>
        private bool NewLoad { get; set; } = true;  
        /// <summary> コンストラクタ </summary>
        public SelectedWindowPrintPreviewDialog() { }
        /// <summary> ロード時のイベント処理</summary>
        protected override void OnLoad(EventArgs e)
        {
            // The toolbar is changed only on the first load; a reopened dialog would otherwise
            // gain another button and separator.
            // Mono's preview has a ToolBar first and no ToolStrip: its own print button stays.
            if (NewLoad && this.Controls[1] is ToolStrip toolStrip1) // 初めてのLoad時か
            {
                // The second control of the base preview dialog is taken as its toolbar, and its
                // first item as the print button.
                ToolStripButton btn = new ToolStripButton();
                ToolStripSeparator separator = new ToolStripSeparator();

                //一番目のボタンを新規作成するボタンに置き換える
                btn.Image = toolStrip1.Items[0].Image.Clone() as Image;
                btn.ToolTipText = toolStrip1.Items[0].ToolTipText;
                btn.Click += new EventHandler(PrinterselectAndPrint);
                // The built-in print button, which prints straight away, is replaced by one that
                // first lets the user choose a printer.
                toolStrip1.Items.RemoveAt(0);
                toolStrip1.Items.Insert(0, btn);
                toolStrip1.Items.Insert(1, separator);
                NewLoad = false;
            }
            //ベースのOnLoadを呼び出し
            base.OnLoad(e);
        }
        /// <summary> プリンター選択ダイアログを押したときの処置 </summary>
        private void PrinterselectAndPrint(object sender, EventArgs e)
        {
            if (Document == null) { return; }//印刷物の情報が無ければそのまま、それ以外ならプリンター選択ダイアログ
            using (PrintDialog pd = new PrintDialog())
            {
                pd.UseEXDialog = true;
                pd.Document = Document;
                if (pd.ShowDialog() == DialogResult.OK)
                {
                    // The document carries the printer chosen in the dialog, so printing goes to
                    // that printer.
                    Document = pd.Document;
                    Document.Print(); //印刷開始

                    // The preview closes after printing only when AutoClose is set; a cancelled
                    // dialog keeps it open.
                    if (AutoClose) { Close(); } //指定があれば印刷プレビューダイアログを閉じる
                }
            }
        }
    }
}
