/*
 * Shows the controller's alarm log as a grid of 128 fixed 16-byte records held at addresses 0x7800
 * to 0x7FF0. InitDataGridView builds ten read-only text columns. For each new dump, the base class
 * renames the column bindings through DataPropertyName and then calls one of the two
 * ConvertDatasType methods, which split the raw bytes into MainteData rows. Both record layouts
 * begin with running time, alarm code and torque. After that, the A columns show input, two
 * currents, supply and temperature for type 0, and input, position, speed, supply and temperature
 * for type 1. Which columns are shown depends on the user level, which UpdateUser reads again.
 */
using ActController2.Calveto;
using System.Collections.Generic;
using System.Windows.Forms;
using DataLogViewer.Properties;
using JXCController;

namespace DataLogViewer.Ctrl
{
    public class AlarmDataGridView : LogDataGridView
    {
        #region 初期化
        /// <summary>
        /// The range set here determines MaxRowCount, each row's address and the ring start index
        /// derived from the next write address.
        /// </summary>
        public AlarmDataGridView()
        {
            // MaxRowCount = ((0x7FF0 - 0x7800) >> 4) + 1 = 128 rows.
            this.startAddress = 0x7800;
            this.endAddress = 0x7FF0;
        }

        /// <summary>
        /// DataGridViewを初期化する
        /// </summary>
        /// <param name="alarms">アラームリスト</param>
        public override void InitDataGridView(JxcAlarms alarms = null)
        {
            // The base binds the shared list and stores a non-null alarm list before any columns
            // exist, so each column added below binds through its DataPropertyName.
            base.InitDataGridView(alarms);

            // Headers, property names, widths and visibility flags are matched by index; a missing
            // resource string becomes an empty header rather than null.
            string[] headerText = { "Address", "#", Resources.DataGridAlarmHeadderTime ?? "",
                Resources.DataGridAlarmHeadderCode ?? "", "A1", "A2", "A3", "A4", "A5", "A6" };
            // These names fit the type-0 layout; UpdateDataProperty replaces them with the list
            // from DataPropertyName once the command type of a dump is known.
            string[] dataPropertyName = { "FormattedAddress", "No", "FormattedOperatingTime",
                "FormattedAlarmNo", "FormattedTorque", "FormattedInput", "FormattedCurrentValueA",
                "FormattedCurrentValueB", "FormattedPowerSupply10bit", "FormattedTemperature10bit" };
            // Only the first ten widths are read, and each gets the sort-arrow margin added, e.g.
            // the time column is 100 + 8 = 108 pixels wide.
            int[] columnWidths = { 65, 30, 100, 120, 80, 80, 80, 80, 80, 80, 80 };
            bool[] visibles = GetVisibleArray();

            for (int i = 0; i < headerText.Length; i++)
            {
                DataGridViewColumn column = new DataGridViewTextBoxColumn() {
                    CellTemplate = new DataGridViewTextBoxCell(),
                    DataPropertyName = dataPropertyName[i],
                    SortMode = DataGridViewColumnSortMode.Automatic,
                    HeaderText = headerText[i],
                    Width = columnWidths[i] + sortArrowWidth,
                    ReadOnly = true,
                    Visible = visibles[i]
                };
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // The address column stays hidden at every user level; GetVisibleArray also gives
                // false for it, so UpdateUser keeps it hidden.
                if(i == 0)
                {
                    column.Visible = false;
                }
                this.Columns.Add(column);
            }
            // The # column holds No, the running record number, which SortListBaseColumn sorts
            // ascending after each update and before export.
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
            // Always builds MaxRowCount rows, one per slot in address order. Slots beyond the
            // bytes received keep zero readings and their slot number, and UpdateBindingList later
            // drops those whose No exceeds dataCount.
            List<MainteData> rows = new List<MainteData>(this.MaxRowCount);

            int dataLength = datas.Count / blockSize;
            // Once the ring has wrapped, the slot to be written next holds the oldest record, e.g.
            // nextAddress 0x78A0 gives (0x78A0 - 0x7800) / 16 = 10.
            int startIndex = (nextAddress - this.startAddress) / blockSize;
            for (int i = 0; i < this.MaxRowCount; i++)
            {
                int no = i + 1;
                int address = startAddress + i * blockSize;
                uint operatingTime = 0;
                int alarmNo = 0;
                int torque = 0;
                int input = 0;
                int i1 = 0;
                int i2 = 0;
                int powerSupply = 0;
                int temperature = 0;
                if (i < dataLength)
                {
                    // Until more records have been written than there are slots, slot i holds
                    // record i + 1; after that, GetCurrentNo rebuilds the numbering from
                    // startIndex.
                    if (dataCount > this.MaxRowCount)
                    {
                        no = GetCurrentNo(startIndex, i, dataCount);
                    }
                    // Type-0 byte offsets: 0–3 operating time (shown as H:MM:SS), 4 alarm code, 5
                    // torque, 6–7 input, 8–9 and 10–11 two currents, 12–13 supply and 14–15
                    // temperature, both read by the 10-bit conversions.
                    operatingTime = JXCController.Calveto.Required.MakeDWord(datas.GetRange(i * blockSize, 4));
                    alarmNo = datas.GetRange(i * blockSize + 4, 1)[0];
                    torque = datas.GetRange(i * blockSize + 5, 1)[0];
                    input = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 6, 2));
                    i1 = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 8, 2));
                    i2 = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 10, 2));
                    powerSupply = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 12, 2));
                    temperature = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 14, 2));
                }
                rows.Add(new MainteData() {
                    PowerType = powerType,
                    No = no,
                    Address = address,
                    OperatingTime = operatingTime,
                    AlarmNo = alarmNo,
                    Torque = torque,
                    Input = input,
                    CurrentValueA = i1,
                    CurrentValueB = i2,
                    PowerSupply = powerSupply,
                    Temperature = temperature
                });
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
            // Same slot walk and numbering as ConvertDatasType0; only the byte layout inside each
            // 16-byte record differs.
            List<MainteData> rows = new List<MainteData>(this.MaxRowCount);

            int dataLength = datas.Count / blockSize;
            int startIndex = (nextAddress - this.startAddress) / blockSize;
            for (int i = 0; i < this.MaxRowCount; i++)
            {
                int no = i + 1;
                int address = startAddress + i * blockSize;
                uint operatingTime = 0;
                int alarmNo = 0;
                int torque = 0;
                int input = 0;
                int pos = 0;
                int speed = 0;
                int powerSupply = 0;
                int temperature = 0;
                if (i < dataLength)
                {
                    if (dataCount > this.MaxRowCount)
                    {
                        no = GetCurrentNo(startIndex, i, dataCount);
                    }
                    // Type-1 byte offsets: 0–3 operating time, 4 alarm code, 5 torque, 6 input as
                    // one byte, 7 not read, 8–11 position, 12–13 speed, 14 supply and 15
                    // temperature as single bytes for the 8-bit conversions.
                    operatingTime = JXCController.Calveto.Required.MakeDWord(datas.GetRange(i * blockSize, 4));
                    alarmNo = datas.GetRange(i * blockSize + 4, 1)[0];
                    torque = datas.GetRange(i * blockSize + 5, 1)[0];
                    input = datas.GetRange(i * blockSize + 6, 1)[0];
                    // Position passes through long so that the mask keeps the low 32 bits and the
                    // int cast reads them as signed, e.g. 0xFFFFFF9C becomes -100, shown as -1.00.
                    string posStr = long.Parse(JXCController.Calveto.Required.MakeDWord(datas.GetRange(i * blockSize + 8, 4)).ToString()).ToString();
                    pos = (int)(long.Parse(posStr) & 0xFFFFFFFF);
                    speed = JXCController.Calveto.Required.MakeWord(datas.GetRange(i * blockSize + 12, 2));
                    powerSupply = datas.GetRange(i * blockSize + 14, 1)[0];
                    temperature = datas.GetRange(i * blockSize + 15, 1)[0];
                }
                rows.Add(new MainteData() {
                    PowerType = powerType,
                    No = no,
                    Address = address,
                    OperatingTime = operatingTime,
                    AlarmNo = alarmNo,
                    Torque = torque,
                    Input = input,
                    Position = pos,
                    Speed = speed,
                    PowerSupply = powerSupply,
                    Temperature = temperature
                });
            }
            return rows;
        }
        #endregion

        #region 表示切り替え
        /// <summary>
        /// ユーザーレベルに応じた列の表示有無のArrayを取得する
        /// </summary>
        private bool[] GetVisibleArray()
        {
            // Users at Administrator level or above see the six A columns; all others see only #,
            // time and alarm code. Index 0 of both arrays is the hidden address column.
            if(Protect.User >= Protect.UserType.Administrator)
            {
                return new bool[] { false, true, true, true, true, true, true, true, true, true, true };
            }
            return new bool[] { false, true, true, true, false, false, false, false, false, false, false };
        }
        /// <summary>
        /// ユーザーに応じた表示内容に更新する
        /// </summary>
        public override void UpdateUser()
        {
            bool[] visibles = GetVisibleArray();
            // Only flips visibility of columns that InitDataGridView has already built, so it must
            // run after that; call it whenever the user level changes.
            for(int i = 0; i < Columns.Count; i++)
            {
                Columns[i].Visible = visibles[i];
            }
        }
        #endregion

        /// <summary>
        /// Names are applied to columns by index, so their order must match the headers from
        /// InitDataGridView: address, #, time, code, then A1–A6.
        /// </summary>
        protected override string[] DataPropertyName(LogCommandTypes logCommandType)
        {
            // Type 1 binds position and speed and the 8-bit supply and temperature conversions,
            // with input in decimal; every other type binds the currents and 10-bit conversions,
            // with input in hex.
            if (logCommandType == LogCommandTypes.CommandType1)
            {
                return new string[] {
                    "FormattedAddress", "No", "FormattedOperatingTime", "FormattedAlarmNo",
                    "FormattedTorque", "FormattedInput1", "FormattedPosition", "FormattedSpeed",
                    "FormattedPowerSupply8bit", "FormattedTemperature8bit"
                };
            }

            return new string[] {
                "FormattedAddress", "No", "FormattedOperatingTime", "FormattedAlarmNo",
                "FormattedTorque", "FormattedInput0", "FormattedCurrentValueA",
                "FormattedCurrentValueB", "FormattedPowerSupply10bit", "FormattedTemperature10bit"
            };
        }
    }
}
