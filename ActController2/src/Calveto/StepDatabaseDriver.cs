/*
 * Loads step definitions from a SQLite file opened read-only and turns them into a StepDataDefine.
 * GetParameters opens the connection, creates one step per row of the Group table, then builds
 * each step's items from the Define table joined to ParamType and Length. While doing so it shifts
 * per-step address references, attaches display texts per language ("en" then "ja") and combo-box
 * choices, and rebuilds each step's visible list. GetFileVersion opens and closes its own
 * connection. The private query helpers require the connection already opened by GetParameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JXCController;

namespace ActController2.Calveto
{
    /// <summary>
    /// 外部ファイルからのステップデータ読込みに使用するクラス
    /// 内部にSQLiteデータベースファイルを持つこと
    /// </summary>
    public class StepDatabaseDriver
    {
        /// <summary>
        /// パラメータの種別
        /// </summary>
        public enum ParamTypes
        {
            /// <summary>
            /// Values start at 1 because StepData.VisibleItemList uses slot 0 as padding and
            /// indexes the rest by these values.
            /// </summary>
            MoveMode = 1,   // 移動モード
            Speed,          // 速度
            Position,       // 位置
            Accel,          // 加速度
            Decel,          // 減速度
            PushingForce,   // 押し付け力
            TriggerLV,      // しきい値
            PushingSpeed,   // 押し付け速度
            MovingForce,    // 移動時推力
            Area1,          // エリア1出力範囲
            Area2,          // エリア2出力範囲
            PositionWidth,  // 位置決め幅
        }
        /// <summary>
        /// データベース接続
        /// </summary>
        private SQLiteConnection dataBaseConnection;

        /// <summary>
        /// データベースのモデル名
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// データベースのファイルパス
        /// </summary>
        public string DataBaseFilePath { get; set; }

        /// <summary>
        /// 最も基本となるテーブル名
        /// </summary>
        private readonly string baseTableName = "Define";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StepDatabaseDriver()
        {
        }

        /// <summary>
        /// 外部ファイルを開く
        /// </summary>
        private void OpenDataBase()
        {
            // The connection is opened read-only, so nothing in this class can write back to the
            // database file. The shipped database is a plain one, opened without a password; the
            // path goes to native code, so its separators are the platform's.
            var connectionStringBuilder = new SQLiteConnectionStringBuilder()
            {
                DataSource = DataBaseFilePath.Replace('\\', System.IO.Path.DirectorySeparatorChar),
                Version = 3,
                ReadOnly = true,
            };
            // DataBaseFilePath must be set before any open. A null path fails at the Replace call
            // above.
            dataBaseConnection = new SQLiteConnection(connectionStringBuilder.ToString());
            dataBaseConnection.Open();
        }

        /// <summary>
        /// 外部ファイルを閉じる
        /// </summary>
        private void CloseDataBase()
        {
            // Safe to call repeatedly: the field is reset to null, and GetParameters relies on
            // this by closing twice.
            dataBaseConnection?.Close();
            dataBaseConnection?.Dispose();
            dataBaseConnection = null;
        }

        /// <summary>
        /// Returns the first column of the first FileInfo row as text. Any query failure, such as a
        /// missing table or no rows, gives an empty string. A failure to open is not caught here
        /// and reaches the caller, but the connection is closed in every case.
        /// </summary>
        public string GetFileVersion()
        {
            try
            {
                OpenDataBase();
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("SELECT FileInfo.Version FROM FileInfo;");
                using (SQLiteCommand command = new SQLiteCommand(sb.ToString(), dataBaseConnection))
                {
                    try
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            reader.Read();
                            return reader[0].ToString();
                        }
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }
            finally
            {
                CloseDataBase();
            }
        }

        /// <summary>
        /// 外部ファイルステップ（DB）データを読み込む
        /// </summary>
        /// <returns>MainStepData（読込データ）</returns>
        public StepDataDefine GetParameters(Slave client, ref StepDataDefine parameters)
        {
            // The ref argument is replaced by the new instance, which is also returned. Callers
            // see the same object either way.
            parameters = new StepDataDefine(client);
            try
            {
                OpenDataBase();
                // Builds the steps first, since each step's number, base address and size feed the
                // per-step conversion below.
                parameters.StepList = GetStepDataList(parameters);
                // The Define table joined with ParamType and Length is read once and reused for
                // every step.
                var baseTable = GetBaseList(baseTableName);
                foreach (var param in parameters.StepList)
                {
                    ConvertDataTableToParameters(baseTable, param);
                    // The language order fixes the index into every Text, Info and Unit list: 0 is
                    // English and 1 is Japanese.
                    GetParamList(baseTableName,
                                 new List<string> { "en", "ja" },
                                 "ComboDefine",
                                 param);
                    param.UpdateVisibleList();
                }

                // Closed before reading the file version because GetFileVersion opens its own
                // connection on the same field.
                CloseDataBase();
                parameters.FileVersion = GetFileVersion();
            }
            catch (Exception)
            {
            }
            finally
            {
                CloseDataBase();
            }
            // Any failure above is swallowed, so the caller gets whatever was filled before it;
            // FileVersion then stays empty.
            return parameters;
        }
        /// <summary>
        /// Each Group row gives a step number, a hex base address, a size in bytes and a visibility
        /// expression. A parse failure ends the loop and returns the steps read so far.
        /// </summary>
        public List<StepData> GetStepDataList(StepDataDefine parent)
        {
            List<StepData> stepList = new List<StepData>();
            try
            {
                var stepTable = GetTableValue("Group");
                foreach (DataRow row in stepTable.Rows)
                {
                    stepList.Add(new StepData(parent)
                    {
                        StepNo = int.Parse(row["StepNo"].ToString()),
                        WordAddress = row["Address"].ToString(),
                        Byte = int.Parse(row["Byte"].ToString()),
                        RequiredText = row["Required"].ToString(),
                    });
                }

            }
            catch (Exception)
            {
            }

            return stepList;
        }

        /// <summary>
        /// Picks the row whose field, as text, is longest. Ties keep the earlier row, and one row
        /// or none gives 0. For example, values "A", "ABC" and "XY" give 1.
        /// </summary>
        private int GetMatchIndex<T>(DataTable table, string field)
        {
            if (table.Rows.Count == 1)
            {
                return 0;
            }
            var matchLength = 0;
            var matchIndex = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                int length = table.Rows[i].Field<T>(field ?? "").ToString().Length;
                if (matchLength < length)
                {
                    matchLength = length;
                    matchIndex = i;
                }
            }
            return matchIndex;
        }

        private void GetParamList(string paramTableName,
                                  List<string> langTableNames,
                                  string comboDefineName,
                                  StepData stepData)
        {
            // Display texts are loaded before combo entries; each query reads its whole table once
            // and then matches rows per item.
            GetLangDatas(paramTableName, langTableNames, stepData.Items);
            GetComboDatas(paramTableName, comboDefineName, stepData.Items);
        }

        /// <summary>
        /// 表示名の言語別の値リストを取得する
        /// </summary>
        /// <param name="baseTableName"></param>
        /// <param name="langTableNames"></param>
        /// <param name="parameterList"></param>
        private void GetLangDatas(string baseTableName,
                                  List<string> langTableNames,
                                  StepDataItemList parameterList)
        {
            // Each language table is joined to the base table through its Param column. Rows are
            // then matched to items by the language row's ID.
            foreach (var langTableName in langTableNames)
            {
                DataTable table = new DataTable();
                var sb = new StringBuilder();
                sb.AppendLine("SELECT");
                sb.AppendLine($"{langTableName}.ID, {langTableName}.Display, {langTableName}.Info, {langTableName}.Unit");
                sb.AppendLine($"FROM {langTableName} INNER JOIN {baseTableName} ON {baseTableName}.ID={langTableName}.Param;");

                using (var command = this.dataBaseConnection.CreateCommand())
                {
                    command.CommandText = sb.ToString();

                    using (var reader = command.ExecuteReader())
                    {
                        table.Load(reader);

                        foreach (var parameter in parameterList)
                        {
                            // Text is cleared before the first language only, so it holds one
                            // entry per language; Info and Unit keep growing if this runs again
                            // for the same items.
                            if (langTableName == langTableNames[0])
                            {
                                parameter.Text.Clear();
                            }
                            // SQLite integers come back as 64-bit, so the ID is read as long.
                            DataRow[] dataRows = table
                                                 .AsEnumerable()
                                                 .Where(row => row.Field<long>("ID") == parameter.ID)
                                                 .ToArray();
                            if (dataRows.Length != 0)
                            {
                                parameter.Text.Add(dataRows[0]["Display"].ToString());
                                parameter.Info.Add(dataRows[0]["Info"].ToString());
                                parameter.Unit.Add(dataRows[0]["Unit"].ToString());
                            }
                            else
                            {
                                // A missing row still adds empty entries, keeping every item's
                                // lists aligned by language index.
                                parameter.Text.Add(string.Empty);
                                parameter.Info.Add(string.Empty);
                                parameter.Unit.Add(string.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ComboBoxの定義を読み出す
        /// </summary>
        /// <param name="baseTableName"></param>
        /// <param name="defineName"></param>
        /// <param name="parameterList"></param>
        private void GetComboDatas(string baseTableName,
                                   string defineName,
                                   StepDataItemList parameterList)
        {
            // All combo definitions are loaded at once. Each item then takes the rows whose Param
            // equals its ID.
            DataTable table = new DataTable();
            var sb = new StringBuilder();
            sb.AppendLine($"SELECT '{defineName}'.* FROM '{defineName}';");
            using (var command = this.dataBaseConnection.CreateCommand())
            {
                command.CommandText = sb.ToString();

                using (var reader = command.ExecuteReader())
                {
                    table.Load(reader);
                    foreach (var param in parameterList)
                    {
                        // Existing choices are cleared first, so reloading does not duplicate
                        // them.
                        param.ComboBox.Clear();
                        DataRow[] dataRows = table
                                             .AsEnumerable()
                                             .Where(row => row.Field<long>("Param") == param.ID)
                                             .ToArray();
                        if (0 < dataRows.Length)
                        {
                            ConvertComboDataTableToParameter(dataRows, param);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DataTableの値をParameterに変換する
        /// </summary>
        /// <param name="dataRows"></param>
        /// <param name="param"></param>
        private void ConvertComboDataTableToParameter(DataRow[] dataRows,
                                                       StepDataItem param)
        {
            foreach (var valueRow in dataRows)
            {
                // Choice texts use the same order as GetLangDatas, English then Japanese, so one
                // language index serves both.
                param.ComboBox.Add(new Calveto.ComboBox(param)
                {
                    ValueText = valueRow["ComboValue"].ToString(),
                    Text = new List<string>() { valueRow["en"].ToString(), valueRow["ja"].ToString() },
                });
            }
        }

        /// <summary>
        /// 必要な情報をshifterがつながったテーブルを取得
        /// </summary>
        /// <param name="paramTableName"></param>
        /// <returns></returns>
        private DataTable GetBaseList(string paramTableName)
        {
            // Each row is one parameter definition, extended with its byte length (as Byte), its
            // byte offset inside a step, and the Length column taken from ParamType.
            DataTable table = new DataTable();
            var sb = new StringBuilder();
            sb.AppendLine($"SELECT '{paramTableName}'.*");
            sb.AppendLine($", 'Length'.'Length' AS Byte");
            sb.AppendLine($", 'ParamType'.'ByteOffset'");
            sb.AppendLine($", 'ParamType'.'Length'");
            sb.AppendLine($"FROM ('Length' INNER JOIN 'ParamType' ON 'Length'.'ID' = 'ParamType'.'Length')");
            sb.AppendLine($"INNER JOIN '{paramTableName}' ON 'ParamType'.'ID' = '{paramTableName}'.'ParamType';");
            using (var command = this.dataBaseConnection.CreateCommand())
            {
                command.CommandText = sb.ToString();

                using (var reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
            }
            return table;
        }

        /// <summary>
        /// Makes a per-step copy of an expression. "{StepNo}" becomes the step number, and each D
        /// or E reference written as four address characters followed by "{StepShift}" and a Length
        /// name is moved forward by stepNo × word words. For example,
        /// "E0400{StepShift}[ShortLongSigned]" with step 2 and 8 words per step becomes
        /// "E0410[ShortLongSigned]".
        /// </summary>
        private string ConvertStepShift(string text, int stepNo, int word)
        {
            var replaceText = text.Replace("{StepNo}", $"{stepNo}");
            // The length part accepts only names defined in JXCController.Length, so references
            // with other suffixes are left unchanged.
            var stepShiftSearcher = new Regex($@"(?<ref>((?<dataOrEdit>(D|E))(?<address>[0-9a-zA-Z]{{4}}){{StepShift}}\[(?<length>({string.Join("|", Enum.GetNames(typeof(Length)))}))\]))([\s\+\-\*/]|$)?");
            foreach (Match item in stepShiftSearcher.Matches(text + "$"))
            {
                // The four address characters are parsed as hex, so a non-hex character throws
                // FormatException.
                long newAddress = Convert.ToUInt32(item.Groups["address"].ToString(), 16) + (stepNo * word);
                // The rewritten address is printed as at least four uppercase hex digits, and the
                // reference keeps its D or E prefix and length suffix.
                replaceText = replaceText.Replace($"{item.Groups["ref"]}", $"{item.Groups["dataOrEdit"]}{newAddress:X4}[{item.Groups["length"]}]");
            }

            return replaceText;
        }

        /// <summary>
        /// パラメータ定義テーブルの値をステップの項目に変換する
        /// Ｅ：目標値（Write & Read）
        ///   Edit Memory  D:参照値（Read Only）
        /// </summary>
        /// <param name="dataTable">パラメータ定義テーブル</param>
        /// <param name="group"></param>
        private void ConvertDataTableToParameters(DataTable dataTable, StepData group)
        {
            // Clears the step's items, then adds one per definition row, in table order.
            group.Items.Clear();
            foreach (DataRow row in dataTable.Rows)
            {
                // The step size in bytes is halved to get words; for example, a 16-byte step
                // shifts by 8 words per step number.
                var newRequired = ConvertStepShift(row["Required"].ToString(),
                                                   group.StepNo,
                                                   group.Byte >> 1); // wordに変換

                // The item address is the step's base word plus half the byte offset. For example,
                // base "0400" with ByteOffset 6 gives "0403". Without a usable Length column the
                // item stays a signed one-word value.
                StepDataItem newParameter = new StepDataItem()
                {
                    ID = int.Parse(row["ID"].ToString()),
                    WordAddress = (Convert.ToUInt32(group.WordAddress, 16) + (int.Parse(row["ByteOffset"].ToString()) >> 1)).ToString("X4"),
                    RequiredText = newRequired,
                    Length = JXCController.Length.ShortLongSigned,
                    Byte = 2, // wordに変換
                    NeedReset = bool.Parse(row["NeedReset"].ToString()),
                    ParamType = int.Parse(row["ParamType"].ToString()),
                };

                // Optional columns are checked first, so a table without one of them leaves that
                // property unset.
                if (dataTable.Columns.Contains("Attribute")
                    && Enum.TryParse(row["Attribute"].ToString(), out Attributes attribute))
                {
                    newParameter.Attribute = attribute;
                }
                // Enum.TryParse accepts either a member name or a number. When it succeeds, the
                // byte size from the Length table replaces the default of 2.
                if (dataTable.Columns.Contains("Length")
                    && Enum.TryParse(row["Length"].ToString(), out JXCController.Length length))
                {
                    newParameter.Length = length;
                    newParameter.Byte = uint.Parse(row["Byte"].ToString());
                }
                if (dataTable.Columns.Contains("Maximum"))
                {
                    newParameter.MaximumText = ConvertStepShift(row["Maximum"].ToString(),
                                                                group.StepNo,
                                                                group.Byte >> 1);
                }
                if (dataTable.Columns.Contains("Minimum"))
                {
                    newParameter.MinimumText = ConvertStepShift(row["Minimum"].ToString(),
                                                                group.StepNo,
                                                                group.Byte >> 1);
                }
                // Unlike Maximum, Minimum and Available, the default text is taken as is, without
                // step shifting.
                if (dataTable.Columns.Contains("Default"))
                {
                    newParameter.DefalutText = row["Default"].ToString();
                }
                if (dataTable.Columns.Contains("Available"))
                {
                    newParameter.AvailableText = ConvertStepShift(row["Available"].ToString(),
                                                                  group.StepNo,
                                                                  group.Byte >> 1);
                }
                // An empty or non-numeric Shift value throws. The exception leaves this method and
                // ends in GetParameters' catch.
                if (dataTable.Columns.Contains("Shift"))
                {
                    newParameter.Shift = decimal.Parse(row["Shift"].ToString());
                }
                group.Items.Add(newParameter);
            }
        }

        /// <summary>
        /// 外部データベースのテーブルから指定カラムの指定WHERE条件の値を取得する
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <param name="fieldNameList">カラム名のリスト(Nullのとき「*」で返す）</param>
        /// <param name="whereClause">WHERE SQL句</param>
        /// <returns>DataTable</returns>
        public DataTable GetFields(string tableName,
                                   List<string> fieldNameList,
                                   string whereClause)
        {
            // Works only with a connection this class has already opened. With none, the call
            // fails inside the try and an empty table is returned.
            DataTable table = new DataTable();
            try
            {
                StringBuilder fieldsStr = new StringBuilder();
                if (fieldNameList == null || fieldNameList.Count == 0)
                {
                    fieldsStr.Append("*");
                }
                else
                {
                    for (int i = 0; i < fieldNameList.Count; i++)
                    {
                        if (1 <= i)
                        {
                            fieldsStr.Append(", ");
                        }
                        fieldsStr.Append(fieldNameList[i] ?? "");
                    }
                }

                var sb = new StringBuilder();
                sb.AppendLine($"SELECT {fieldsStr}");
                // Single quotes in the table name are doubled before it is wrapped in quotes.
                sb.AppendLine($"FROM '{tableName?.Replace("'", "''")}'");
                if (!string.IsNullOrEmpty(whereClause))
                {
                    // The keyword is added only when missing; for example, "StepNo = 1" becomes
                    // "WHERE StepNo = 1", and "where StepNo = 1" is kept as is.
                    if (whereClause.ToUpper().StartsWith("WHERE"))
                    {
                        sb.AppendLine($"{whereClause}");
                    }
                    else
                    {
                        sb.AppendLine($"WHERE {whereClause}");
                    }
                }
                sb.AppendLine(";");

                using (var command = this.dataBaseConnection.CreateCommand())
                {
                    command.CommandText = sb.ToString();
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        adapter.Fill(table);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure gives an empty table instead of an exception; Clear removes rows
                // only.
                table.Clear();
            }
            return table;
        }

        /// <summary>
        /// Same query with no WHERE condition.
        /// </summary>
        public DataTable GetFields(string tableName, List<string> fieldNameList)
        {
            return GetFields(tableName, fieldNameList, string.Empty);
        }

        /// <summary>
        /// 外部データベースのテーブルから指定カラムの値を取得する
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <returns>DataTable</returns>
        private DataTable GetTableValue(string tableName)
        {
            // Loads every row and column of the named table. Errors are not caught here;
            // GetStepDataList catches them.
            DataTable table = new DataTable();
            var sb = new StringBuilder();
            sb.AppendLine($"SELECT * FROM '{tableName}';");
            using (var command = this.dataBaseConnection.CreateCommand())
            {
                command.CommandText = sb.ToString();

                using (var reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
            }

            return table;
        }
    }
}
