/*
 * Lists the read commands as a read-only table with one row per command, showing the data type
 * name, the start address and the data count. InitDataGrid builds the three columns once, and
 * UpdateDataGrid then replaces every row from a command list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WaveMonitor.Calveto;

namespace WaveMonitor.Ctrl
{
    /// <summary>
    /// 通信コマンド一覧 (表示のみ) : データ種別, 開始アドレス, データ数
    /// </summary>
    public class CommandDataGridView : DataGridView
    {
        public void InitDataGrid()
        {
            this.Columns.Clear();
            this.Columns.Add("DataType", Properties.Resources.DataGridCommandDataType);
            this.Columns.Add("StartAddress", Properties.Resources.DataGridCommandStartAddress);
            this.Columns.Add("DataCount", Properties.Resources.DataGridCommandDataCount);
            this.ReadOnly = true;
            this.AllowUserToAddRows = false;
            this.RowHeadersVisible = false;
        }

        public void UpdateDataGrid(DataTypes dataTypes, List<Command> commands)
        {
            this.Rows.Clear();
            foreach (Command command in commands)
            {
                // A function code with no matching data type falls back to its number, and the
                // address is shown as four hex digits, e.g. 256 becomes 0100.
                this.Rows.Add(dataTypes.GetItem(command.FunctionCode)?.Name ?? command.FunctionCode.ToString(), command.DecAddress.ToString("X4"), command.DataLength);
            }
        }
    }
}
