using System.Windows.Forms;

namespace ActController2.Dlg
{
	/// <summary>
	/// Option pages use this to refresh the UI and share one ToolTip.
	/// </summary>
	public interface IPageOption
    {
        /// <summary>
        /// UI更新
        /// </summary>
        void UpdateChange();

        //Hint
        /// <summary>
        /// 利用するToolTipのインスタンスを渡す
        /// </summary>
        /// <param name="toolTip"></param>
        void InitToolTip(ToolTip toolTip);

        /// <summary>
        /// ダイアログがアクティベートされるタイミングで表示・非表示を切り替える
        /// </summary>
        /// <param name="visible"></param>
        void VisibleToolTip(bool visible);
    }
}
