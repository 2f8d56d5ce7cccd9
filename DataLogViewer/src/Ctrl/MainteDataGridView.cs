/*
 * Shows the maintenance log as a fixed ring of 895 sixteen-byte records between 0x4010 and 0x77F0.
 * InitDataGridView builds eleven read-only text columns and makes the No column the sort key. The
 * base UpdateDataSource then rebinds those columns by position through DataPropertyName. It next
 * calls one of the two converters, which emit one row per slot, or no rows if the data holds more
 * records than there are slots. When the device's record count exceeds the slot count, rows are
 * renumbered from the next write address so that the oldest record gets the lowest No. UpdateUser
 * only toggles the columns that InitDataGridView created, so it has to run after it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using JXCController;

namespace DataLogViewer.Ctrl
{
    /// <summary>
    /// Maintenance log grid for 0x4010..0x77F0, which is 895 rows of 16 bytes.
    /// </summary>
    public class MainteDataGridView : LogDataGridView
    {
        #region 初期化
        public MainteDataGridView()
        {
            // These bounds drive MaxRowCount and the slot index math in both converters, so
            // changing them changes the row count and every computed Address.
            this.startAddress = 0x4010;
            this.endAddress = 0x77F0;
        }

        /// <summary>
        /// DataGridViewを初期化する
        /// </summary>
        /// <param name="alarms">アラームリスト</param>
        public override void InitDataGridView(ActController2.Calveto.JxcAlarms alarms = null)
        {
            // The base call binds the shared list and may replace the static alarm list before any
            // column exists.
            base.InitDataGridView(alarms);

            // The three arrays are read with the same index and must keep the same length and
            // order. DataPropertyName below repeats this order because columns are later rebound
            // by position.
            string[] headerText = { "Address", "#", "L1", "L2", "L3", "L4", "L5", "L6", "L7", "L8", "L9" };
            string[] dataPropertyName = { "FormattedAddress", "No", "FormattedOperatingHour",
                "FormattedPowerSupply10bit", "FormattedTemperature10bit", "FormattedRegenerative",
                "FormattedCurrentValueA", "FormattedCurrentValueB", "FormattedOverLoad", "FormattedOverCurrent",
                "FormattedTorque" };
            int[] columnWidths = { 65, 30, 70, 80, 80, 80, 80, 80, 80, 80, 80 };

            for (int i = 0; i < headerText.Length; i++)
            {
                // Each width gets sortArrowWidth added so the sort glyph fits; for example, the No
                // column becomes 30 + 8 = 38 pixels wide. Automatic sort mode lets a header click
                // sort through SortableBindingList.
                DataGridViewColumn column = new DataGridViewTextBoxColumn() {
                    CellTemplate = new DataGridViewTextBoxCell(),
                    DataPropertyName = dataPropertyName[i],
                    SortMode = DataGridViewColumnSortMode.Automatic,
                    HeaderText = headerText[i],
                    Width = columnWidths[i] + sortArrowWidth,
                    ReadOnly = true
                };
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if(i == 0)
                {
                    column.Visible = false;
                }
                this.Columns.Add(column);
            }
            // Index 1 is the No column, so the base SortListBaseColumn restores ascending record
            // order after each update and before export.
            this.SortBaseColumn = this.Columns[1];
        }
        #endregion

        #region データセット
        /// <summary>
        /// リトルエンディアンのデータをintに変換したデータを作成する
        /// </summary>
        /// <param name="nextAddress">次の書き込みアドレス</param>
        /// <param name="dataCount">累計データ数</param>
        /// <param name="datas">実値データ</param>
        /// <returns>変換したデータ</returns>
        protected override List<MainteData> ConvertDatasType0(int nextAddress, int dataCount, List<byte> datas, PowerTypes powerType)
        {
            List<MainteData> rows = new List<MainteData>(this.MaxRowCount);

            // Integer division drops a trailing partial block. It also keeps every GetRange below
            // inside the buffer, because for any i below dataLength the last byte read is i * 16 +
            // 15, which is under datas.Count.
            int dataLength = datas.Count / blockSize;
            // The slot that the device writes next holds the oldest record once the ring has
            // wrapped. Example: nextAddress 0x40B0 gives 0xA0 / 16 = slot 10.
            int startIndex = (nextAddress - this.startAddress) / blockSize;
            // If more data arrives than there are slots, the result is an empty list and the grid
            // shows nothing.
            if (dataLength <= this.MaxRowCount)
            {
                // Every slot yields a row, even past the received data. Those rows keep zero
                // values and No = i + 1, and the base UpdateBindingList drops any row whose No
                // exceeds dataCount.
                for (int i = 0; i < this.MaxRowCount; i++)
                {
                    int no = i + 1;
                    int address = startAddress + i * blockSize;
                    uint operatingTime = 0;
                    int power = 0;
                    int temp = 0;
                    int regen = 0;
                    int i1 = 0;
                    int i2 = 0;
                    int overLoad = 0;
                    int overCurrent = 0;
                    int posTorque = 0;
                    if (i < dataLength)
                    {
                        // Numbers are re-based only after the ring has wrapped. With startIndex 10
                        // and dataCount 1000, slot 10 gets 1 + 1000 - 895 = 106 and slot 9 gets
                        // 895 + 1000 - 895 = 1000, so the slots hold records 106 to 1000.
                        if (dataCount > this.MaxRowCount)
                        {
                            no = GetCurrentNo(startIndex, i, dataCount);
                        }
                        // Only a 2-byte run time is read here, unlike the 4-byte run time in the
                        // alarm log. It is shown raw, in FormattedOperatingHour.
                        operatingTime = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize, 2));
                        power = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 2, 2));
                        temp = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 4, 2));
                        regen = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 6, 2));
                        i1 = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 8, 2));
                        i2 = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 10, 2));
                        overLoad = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 12, 2));
                        // Bytes 14 and 15 are single-byte fields taken straight from the list, so
                        // OverCurrent and Torque range from 0 to 255.
                        overCurrent = datas.GetRange(i * blockSize + 14, 1)[0];
                        posTorque = datas.GetRange(i * blockSize + 15, 1)[0];
                    }
                    // Address is the computed slot address, not a value from the data, so
                    // FormattedAddress shows D4010 for slot 0.
                    rows.Add(new MainteData() {
                        PowerType = powerType,
                        No = no,
                        Address = address,
                        OperatingTime = operatingTime,
                        PowerSupply = power,
                        Temperature = temp,
                        Regenerative = regen,
                        CurrentValueA = i1,
                        CurrentValueB = i2,
                        OverLoad = overLoad,
                        OverCurrent = overCurrent,
                        Torque = posTorque
                    });
                }
            }
            return rows;
        }

        /// <summary>
        /// リトルエンディアンのデータをintに変換したデータを作成する
        /// </summary>
        /// <param name="nextAddress">次の書き込みアドレス</param>
        /// <param name="dataCount">累計データ数</param>
        /// <param name="datas">実値データ</param>
        /// <returns>変換したデータ</returns>
        protected override List<MainteData> ConvertDatasType1(int nextAddress, int dataCount, List<byte> datas, PowerTypes powerType)
        {
            List<MainteData> rows = new List<MainteData>(this.MaxRowCount);

            int dataLength = datas.Count / blockSize;
            int startIndex = (nextAddress - this.startAddress) / blockSize;

            // Slot layout, numbering and the empty result on oversized data are the same as in
            // ConvertDatasType0; only byte 14 is handled differently.
            if (dataLength <= this.MaxRowCount)
            {
                for (int i = 0; i < this.MaxRowCount; i++)
                {
                    int no = i + 1;
                    int address = startAddress + i * blockSize;
                    uint operatingTime = 0;
                    int power = 0;
                    int temp = 0;
                    int regen = 0;
                    int i1 = 0;
                    int i2 = 0;
                    int overLoad = 0;
                    int overCurrent = 0;
                    int posTorque = 0;
                    if (i < dataLength)
                    {
                        if (dataCount > this.MaxRowCount)
                        {
                            no = GetCurrentNo(startIndex, i, dataCount);
                        }
                        operatingTime = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize, 2));
                        power = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 2, 2));
                        temp = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 4, 2));
                        regen = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 6, 2));
                        i1 = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 8, 2));
                        i2 = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 10, 2));
                        overLoad = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 12, 2));
                        // In the LogRead layout byte 14 is not read, so OverCurrent stays 0. Its
                        // column is bound to "Reserved" instead.
                        posTorque = datas.GetRange(i * blockSize + 15, 1)[0];
                    }
                    rows.Add(new MainteData() {
                        PowerType = powerType,
                        No = no,
                        Address = address,
                        OperatingTime = operatingTime,
                        PowerSupply = power,
                        Temperature = temp,
                        Regenerative = regen,
                        CurrentValueA = i1,
                        CurrentValueB = i2,
                        OverLoad = overLoad,
                        OverCurrent = overCurrent,
                        Torque = posTorque
                    });
                }
            }
            return rows;
        }
        #endregion

        public override void UpdateUser()
        {
            // Maintenance columns do not depend on the user level; only the address column stays
            // hidden.
            bool[] visibles = new bool[] { false, true, true, true, true, true, true, true, true, true, true };
            // The indexes follow the column order built in InitDataGridView. Before that call
            // there are no columns, and nothing changes.
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].Visible = visibles[i];
            }
        }

        /// <summary>
        /// Both arrays follow the InitDataGridView column order because the base UpdateDataProperty
        /// rebinds by position. They differ only at index 9, where CommandType1 binds the L8 column
        /// to Reserved, which always shows 0.
        /// </summary>
        protected override string[] DataPropertyName(LogCommandTypes logCommandType)
        {
            if (logCommandType == LogCommandTypes.CommandType1)
            {
                return new string[] {
                    "FormattedAddress", "No", "FormattedOperatingHour", "FormattedPowerSupply10bit",
                    "FormattedTemperature10bit", "FormattedRegenerative", "FormattedCurrentValueA",
                    "FormattedCurrentValueB", "FormattedOverLoad", "Reserved",
                    "FormattedTorque"
                };
            }
            return new string[] {
                "FormattedAddress", "No", "FormattedOperatingHour", "FormattedPowerSupply10bit",
                "FormattedTemperature10bit", "FormattedRegenerative", "FormattedCurrentValueA",
                "FormattedCurrentValueB", "FormattedOverLoad", "FormattedOverCurrent",
                "FormattedTorque"
            };
        }
    }
}
