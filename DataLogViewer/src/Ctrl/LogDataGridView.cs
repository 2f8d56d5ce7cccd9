/*
 * Provides the base grid for maintenance logs read from controller memory: a sortable binding list
 * of MainteData rows that is rebuilt from each raw byte dump. UpdateDataSource passes the bytes to
 * ConvertDatas. That call first renames the column bindings for the command type through
 * UpdateDataProperty, then runs the type-0 or type-1 converter that a subclass overrides. The
 * resulting rows are filtered by the record count, loaded into the list and sorted by
 * SortBaseColumn. Subclasses set the address range, which fixes MaxRowCount and the 16-byte slots,
 * while MainteData turns raw readings into display strings whose '#' padding the grid and the
 * export strip off.
 */
using ActController2.Calveto;
using JXCController;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DataLogViewer.Ctrl
{
    public class LogDataGridView : DataGridView
    {
        #region メンバ変数
        /// <summary>
        /// Last header style seen, kept so the next style change can tell whether the font differs.
        /// </summary>
        private DataGridViewCellStyle _oldColumnHeadersDefaultCellStyle;
        /// <summary>
        /// Column sorted ascending after each update and before export; when null, no sort happens.
        /// </summary>
        protected DataGridViewColumn SortBaseColumn;
        /// <summary>
        /// Addresses of the first and last 16-byte slot, both included; subclasses set them in
        /// their constructors.
        /// </summary>
        protected int startAddress;
        protected int endAddress;
        protected const int blockSize = 16;
        protected const int sortArrowWidth = 8;
        protected const int sortWithStringWidth = 16;
        /// <summary>
        /// Static, so every grid and every MainteData row resolves alarm names through the same
        /// list; InitDataGridView replaces it only when given a non-null list.
        /// </summary>
        protected static JxcAlarms alarmList = new JxcAlarms();
        /// <summary>
        /// Listを追加するSortableBindingList
        /// </summary>
        protected SortableBindingList<MainteData> dataSource = new SortableBindingList<MainteData>();
        /// <summary>
        /// DataGridViewを構成するBindingSource
        /// </summary>
        public BindingSource ListDatas { get; set; } = new BindingSource();
        #endregion

        #region プロパティ
        ///　最大行数
        public int MaxRowCount
        {
            get
            {
                // First to last record address in 16-byte blocks, both ends included. Example:
                // ((0x77F0 - 0x4010) >> 4) + 1 = 895.
                return ((endAddress - startAddress) >> 4) + 1;
            }
        }
        #endregion

        #region 初期化・DataGridViewの制御
        /// <summary>
        /// DataGridViewの列の幅が変わった時に再描画する
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            // Repaints the whole grid, not only the resized column, after the width change has
            // been handled.
            this.Refresh();
        }

        /// <summary>
        /// ヘッダーのたてが不整合した時に整合を取る制御
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnColumnHeadersDefaultCellStyleChanged(EventArgs e)
        {
            base.OnColumnHeadersDefaultCellStyleChanged(e);
            DataGridViewCellStyle newColumnHeadersCellStyle = ColumnHeadersDefaultCellStyle;
            // On the first call, or when the font differs from the last style seen, clearing and
            // restoring the font makes the new style apply it again as a change.
            if (_oldColumnHeadersDefaultCellStyle == null || _oldColumnHeadersDefaultCellStyle.Font != newColumnHeadersCellStyle.Font)
            {
                Font font = newColumnHeadersCellStyle.Font;
                newColumnHeadersCellStyle.Font = null;
                newColumnHeadersCellStyle.Font = font;
            }
            _oldColumnHeadersDefaultCellStyle = newColumnHeadersCellStyle;
        }

        /// <summary>
        /// #を含む文字列から#を取り除いて整形
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // Only values containing '#', i.e. the padded strings from MainteData, are
            // reformatted; the cell shows the bare value while the bound value keeps its padding.
            if (this[e.ColumnIndex, e.RowIndex].Value.ToString().Contains("#"))
            {
                e.Value = this[e.ColumnIndex, e.RowIndex].Value.ToString().Replace("#", "");
                e.FormattingApplied = true;
            }
        }

        public LogDataGridView()
        {
            // Columns come only from a subclass's InitDataGridView, never from the MainteData
            // properties themselves.
            this.AutoGenerateColumns = false;
            ClearBindingList();
        }

        /// <summary>
        /// データグリッドの中身を消去する。
        /// </summary>
        public void ClearBindingList()
        {
            this.dataSource.Clear();
        }

        /// <summary>
        /// DataGridViewを初期化する
        /// </summary>
        /// <param name="alarms">アラーム一覧</param>
        public virtual void InitDataGridView(JxcAlarms alarms = null)
        {
            // Subclasses call this before adding columns; UpdateDataProperty rebinds the same list
            // later when the command type changes the bindings.
            this.DataSource = dataSource;

            if (alarms != null)
            {
                alarmList = alarms;
            }
        }

        /// <summary>
        /// 編集可能にしないのでデータエラーはスキップする
        /// </summary>
        /// <param name="displayErrorDialogIfNoHandler">エラーを表示するか</param>
        /// <param name="e">イベント</param>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // The base handler is not called, so neither DataError handlers nor the default error
            // dialog run for bad cell values; all cells are read-only.
            e.Cancel = false;
        }

        /// <summary>
        /// 保持する転送元値を更新してデータソースを更新する
        /// </summary>
        /// <param name="nextAddress">次の書き込みアドレス</param>
        /// <param name="dataCount">累計データ数</param>
        /// <param name="datas">データ</param>
        public virtual void UpdateDataSource(int nextAddress, int dataCount, List<byte> datas, PowerTypes powerType, LogCommandTypes logCommandType)
        {
            // Entry point for each new dump: convert, refill the list, then put the rows back in
            // ascending No order, even if the user had sorted by another column.
            UpdateBindingList(ConvertDatas(nextAddress, dataCount, datas, powerType, logCommandType), dataCount);
            SortListBaseColumn();
        }

        /// <summary>
        /// データバインドを解除後、Listを追加してデータバインドする
        /// </summary>
        /// <param name="datas">データ</param>
        /// <param name="dataCount">累計データ数</param>
        protected void UpdateBindingList(List<MainteData> datas, int dataCount)
        {
            // The list is emptied first, so an empty conversion result leaves an empty grid.
            dataSource.Clear();
            if (datas.Count > 0 && datas?[0] != null)
            {
                // Dropping rows numbered above dataCount hides unused slots before the ring fills,
                // e.g. dataCount 5 keeps rows 1–5 of the 128 built for alarms.
                datas = datas.FindAll(n => n.No <= dataCount);
                foreach (MainteData data in datas)
                {
                    dataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// バイナリデータを整理して表示用のデータを作成する
        /// </summary>
        /// <param name="nextAddress">次の書き込みアドレス</param>
        /// <param name="dataCount">累計データ数</param>
        /// <param name="datas">データ</param>
        /// <returns>変換したデータ</returns>
        protected virtual List<MainteData> ConvertDatas(int nextAddress, int dataCount, List<byte> datas, PowerTypes powerType, LogCommandTypes logCommandType)
        {
            // Bindings are switched before converting because the two command types show different
            // MainteData properties in the same columns.
            UpdateDataProperty(logCommandType);

            if (logCommandType == LogCommandTypes.CommandType1)
            {
                return ConvertDatasType1(nextAddress, dataCount, datas, powerType);
            }
            return ConvertDatasType0(nextAddress, dataCount, datas, powerType);
        }

        /// <summary>
        /// リトルエンディアンのデータをintに変換したデータを作成する
        /// </summary>
        /// <param name="nextAddress">次の書き込みアドレス</param>
        /// <param name="dataCount">累計データ数</param>
        /// <param name="datas">実値データ</param>
        /// <returns>変換したデータ</returns>
        protected virtual List<MainteData> ConvertDatasType0(int nextAddress, int dataCount, List<byte> datas, PowerTypes powerType)
        {
            // The base converters return an empty list, which UpdateBindingList turns into an
            // empty grid; subclasses override both.
            return new List<MainteData>(MaxRowCount);
        }

        /// <summary>
        /// リトルエンディアンのデータをintに変換したデータを作成する
        /// </summary>
        /// <param name="nextAddress">次の書き込みアドレス</param>
        /// <param name="dataCount">累計データ数</param>
        /// <param name="datas">実値データ</param>
        /// <returns>変換したデータ</returns>
        protected virtual List<MainteData> ConvertDatasType1(int nextAddress, int dataCount, List<byte> datas, PowerTypes powerType)
        {
            return new List<MainteData>(MaxRowCount);
        }

        /// <summary>
        /// RAMのデータはローリングされているので現在の記事＋今までの記事数を求めて実際のNOを求める
        /// </summary>
        protected virtual int GetCurrentNo(int startIndex, int currentIndex, int dataCount)
        {
            int tempNo = 0;
            // Counts from startIndex with wrap-around, then shifts so the slot just before
            // startIndex gets dataCount. With 128 slots, startIndex 10 and dataCount 300, slot 10
            // gives 1 + 300 - 128 = 173, and slot 9 gives (128 - 10 + 9 + 1) + 300 - 128 = 300.
            if (startIndex > currentIndex)
            {
                tempNo = MaxRowCount - startIndex + currentIndex + 1;
            }
            else
            {
                tempNo = currentIndex - startIndex + 1;
            }
            return tempNo + dataCount - MaxRowCount;

        }

        /// <summary>
        /// Noで再ソートをかける
        /// </summary>
        public void SortListBaseColumn()
        {
            if (SortBaseColumn != null)
            {
                Sort(SortBaseColumn, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// 出力するテキスト用のトレンドデータを作成する
        /// </summary>
        /// <returns>トレンドデータ</returns>
        public virtual List<List<string>> GetExportDatas()
        {
            // Export follows the grid's row order, so rows are first put back in No order; only
            // visible columns are written, so the output depends on the user level.
            SortListBaseColumn();
            List<List<string>> lists = new List<List<string>>(512);
            List<string> texts = new List<string>();

            for (int x = 0; x < this.Columns.Count; x++)
            {
                if (Columns[x].Visible)
                {
                    // Line breaks are removed so each header stays on one line of the export.
                    texts.Add(this.Columns[x].HeaderText.Replace("\r\n", ""));
                }
            }
            lists.Add(new List<string>(texts));

            for (int y = 0; y < Rows.Count; y++)
            {
                // One buffer is reused for every row, so each row is copied into a new list before
                // the next Clear.
                texts.Clear();
                for (int x = 0; x < Columns.Count; x++)
                {
                    if (Columns[x].Visible)
                    {
                        // The '#' padding is removed so the export holds the same text the grid
                        // shows.
                        texts.Add(this[x, y].Value.ToString().Replace("#", "") ?? "");
                    }
                }
                lists.Add(new List<string>(texts));
            }
            // An empty row closes the table.
            lists.Add(new List<string>());
            return lists;
        }

        /// <summary>
        /// ユーザーを考慮した表示内容に更新する
        /// </summary>
        public virtual void UpdateUser()
        {
        }

        protected void UpdateDataProperty(LogCommandTypes logCommandType)
        {
            string[] dataPropertyName = DataPropertyName(logCommandType);
            // Names are applied by index up to the shorter of the two lengths, so with the base's
            // empty array no column changes.
            for (int i = 0; i < Columns.Count && i < dataPropertyName.Length; i++)
            {
                Columns[i].DataPropertyName = dataPropertyName[i];
            }
            // Bound again so the new names take effect; Mono maps columns to properties only when
            // the source is bound.
            DataSource = null;
            DataSource = dataSource;
        }

        protected virtual string[] DataPropertyName(LogCommandTypes logCommandType)
        {
            return new string[] { };
        }
        #endregion

        #region どの表でも使えるデータクラス
        /// <summary>
        /// ドライバ種別
        /// </summary>
        public enum PowerTypes
        {
            /// <summary>
            /// Selects r1 in the supply-voltage conversion: 24 for Standerd, 54 for Hitakt, each
            /// over r2 = 2.2.
            /// </summary>
            Standerd,
            Hitakt,
        }

        /// <summary>
        /// One 16-byte log record with raw readings. The Formatted properties bound to columns
        /// convert these to text on every read, most padded to 16 characters with '#', which sorts
        /// below digits, so a text comparison orders shorter numbers first, e.g. '9' before '10'.
        /// </summary>
        public class MainteData
        {
            #region データ
            public PowerTypes PowerType { get; set; }
            public int Address { get; set; }
            public int No { get; set; }
            public uint OperatingTime { get; set; }
            public int PowerSupply { get; set; }
            public int Temperature { get; set; }
            public int Regenerative { get; set; }
            public int CurrentValueA { get; set; }
            public int CurrentValueB { get; set; }
            public int OverLoad { get; set; }
            public int OverCurrent { get; set; }
            public int Torque { get; set; }
            public int Input { get; set; }
            public int AlarmNo { get; set; }
            public int Position { get; set; }
            public int Speed { get; set; }
            #endregion

            #region 表示種別
            public string FormattedAddress
            {
                get
                {
                    // e.g. address 0x7800 shows as D7800.
                    return string.Format("D{0:X4}", this.Address);
                }
            }

            public string FormattedOperatingHour
            {
                get
                {
                    return OperatingTime.ToString().PadLeft(16, '#');
                }
            }

            public string FormattedOperatingTime
            {
                // H:MM:SS
                get
                {
                    return GetDate(OperatingTime).PadLeft(16, '#');
                }
            }

            public string FormattedPowerSupply10bit
            {
                get
                {
                    // Hitakt drives use r1 = 54 instead of 24 in GetPowerSupply.
                    if (PowerType == PowerTypes.Hitakt)
                    {
                        return GetPowerSupplyHiTakt10bit(PowerSupply).PadLeft(16, '#');
                    }
                    return GetPowerSupply10bit(PowerSupply).PadLeft(16, '#');
                }
            }

            public string FormattedPowerSupply8bit
            {
                get
                {
                    if (PowerType == PowerTypes.Hitakt)
                    {
                        return GetPowerSupplyHiTakt8bit(PowerSupply).PadLeft(16, '#');
                    }
                    return GetPowerSupply8bit(PowerSupply).PadLeft(16, '#');
                }
            }

            public string FormattedTemperature10bit
            {
                get
                {
                    return GetTemplature10bit(Temperature).PadLeft(16, '#');
                }
            }

            public string FormattedTemperature8bit
            {
                get
                {
                    return GetTemplature8bit(Temperature).PadLeft(16, '#');
                }
            }

            public string FormattedRegenerative
            {
                get
                {
                    return Regenerative.ToString().PadLeft(16, '#');
                }
            }

            public string FormattedCurrentValueA
            {
                get
                {
                    return GetCurrent(CurrentValueA).PadLeft(16, '#');
                }
            }

            public string FormattedCurrentValueB
            {
                get
                {
                    return GetCurrent(CurrentValueB).PadLeft(16, '#');
                }
            }
            public string FormattedOverLoad
            {
                get
                {
                    return OverLoad.ToString().PadLeft(16, '#');

                }
            }

            public string FormattedOverCurrent
            {
                get
                {
                    return OverCurrent.ToString().PadLeft(16, '#');

                }
            }

            public string FormattedTorque
            {
                get
                {
                    return Torque.ToString().PadLeft(16, '#');
                }
            }

            public string FormattedInput0
            {
                get
                {
                    // Four hex digits with no '#' padding, e.g. 255 shows as 00FF.
                    return Input.ToString("X4");
                }
            }

            public string FormattedInput1
            {
                get
                {
                    return Input.ToString();
                }
            }

            public string FormattedAlarmNo
            {
                get
                {
                    return GetAlarmInfo(AlarmNo).PadLeft(16, '#');
                }
            }
            public string FormattedPosition
            {
                get
                {
                    // Position is stored in hundredths, e.g. 12345 shows as 123.45.
                    return (Position / 100.0f).ToString("F2").PadLeft(16, '#');
                }
            }

            public string FormattedSpeed
            {
                get
                {
                    return Speed.ToString().PadLeft(16, '#');
                }
            }

            public string Reserved
            {
                get
                {
                    return "0".PadLeft(16, '#');
                }
            }
            private string GetAlarmInfo(int value)
            {
                // Shows the code with the name from the shared alarm list; a code not found there
                // formats with an empty name, e.g. "3: ".
                return string.Format("{0}: {1}", AlarmNo, alarmList.GetAlarmInfo(value)?.Name);
            }

            /// <summary>
            /// Reference voltage used by every supply conversion.
            /// </summary>
            private readonly double AdRefVoltage = 4.096;

            private string GetPowerSupply10bit(int value)
            {
                return GetPowerSupply(1023, AdRefVoltage, 24, 2.2, value);
            }

            private string GetPowerSupply8bit(int value)
            {
                return GetPowerSupply(255, AdRefVoltage, 24, 2.2, value);
            }

            private string GetPowerSupplyHiTakt10bit(int value)
            {
                return GetPowerSupply(1023, AdRefVoltage, 54, 2.2, value);
            }

            private string GetPowerSupplyHiTakt8bit(int value)
            {
                return GetPowerSupply(255, AdRefVoltage, 54, 2.2, value);
            }

            private string GetPowerSupply(int bitMax, double adRefVoltage, double r1, double r2, int value)
            {
                // Scales the reading to the reference voltage and by 1 + r1 / r2. Example: a
                // 10-bit 512 on a standard drive gives 512 / 1023 × 4.096 × (1 + 24 / 2.2) ≈
                // 24.41, and on Hitakt ≈ 52.37.
                return string.Format("{0:F2}", value / (double)bitMax * adRefVoltage * (1 + r1 / r2));
            }

            private string GetTemplature10bit(int value)
            {
                return GetTemplature(1023, value);
            }

            private string GetTemplature8bit(int value)
            {
                return GetTemplature(255, value);
            }

            private string GetTemplature(int bitMax, int value)
            {
                // Example: a 10-bit value of 22 gives v2 = (1023 / 22 − 1) × 2.2 = 100.1, then d ≈
                // 297.98 and a result of 24.98; a v2 of exactly 100 makes the log term zero and
                // gives 25.00.
                double v2 = (((double)bitMax / value) - 1.0) * 2.2;
                double d = 1.0 / (Math.Log(v2 / 100.0) / 4250.0 + (1.0f / (25.0f + 273.0f)));

                return string.Format("{0:F2}", (d - 273.0));
            }

            /// <summary>
            /// 計算できそうな変数は計算しておく
            /// 現在値=ADC読み取り値/284.0764=[A]
            /// </summary>
            private string GetCurrent(int value)
            {
                // e.g. a reading of 568 gives 1.9995, shown as 2.00.
                return string.Format("{0:F2}", (value / 284.0764));
            }

            /// <summary>
            /// 変換したデーターを時間な表示に直す
            /// </summary>
            private string GetDate(uint value)
            {
                // Splits seconds into H:MM:SS without wrapping hours at 24, e.g. 3725 gives
                // 1:02:05 and 90000 gives 25:00:00.
                uint HH = value / 3600;
                value %= 3600;
                uint MM = value / 60;
                value %= 60;
                uint SS = value;
                return string.Format("{0}:{1:00}:{2:00}", HH, MM, SS);
            }

            #endregion
        }
        #endregion
    }
}
