/*
 * Loads the controller firmware restriction list from an XML file in the Sys folder beside the
 * executable. The result is a FunctionalFile whose two public lists hold FunctionalRestriction and
 * LogCommand entries. ReadFile is the only entry point: it builds the path, deserializes the whole
 * file with XmlSerializer and returns the object. It returns null when the file is absent or
 * cannot be read. The nested Limit class and the LogCommandTypes enum give shape to the integer
 * values in those entries, and nothing here checks their ranges or duplicates.
 */
using JXCController.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace JXCController.Calveto
{
    /// <summary>
    /// コントローラファームウェア判別リストXMLファイル
    /// </summary>
    public class FunctionalFile
    {
        /// <summary>
        /// システムフォルダ名称
        /// </summary>
        private const string SystemFolderName = "Sys";

        /// <summary>
        /// ファームウェアと機能制限のリスト
        /// </summary>
        public List<FunctionalRestriction> FunctionalRestrictions = new List<FunctionalRestriction>();

        /// <summary>
        /// ログとコマンドのリスト
        /// </summary>
        public List<LogCommand> LogCommands = new List<LogCommand>();

        /// <summary>
        /// XMLのシリアライズのためのデフォルトconstructor
        /// </summary>
        public FunctionalFile()
        {
        }

        /// <summary>
        /// 機能制限判別ファイル読み込み
        /// </summary>
        /// <returns></returns>
        public static FunctionalFile ReadFile()
        {
            try
            {
                // The path is built from the directory of the running executable, not the current
                // working directory, so the lookup does not depend on where the program was
                // started from.
                var fullPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + SystemFolderName + "\\" + Resources.FunctionalRestrictionsFileName;

                if (File.Exists(fullPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(FunctionalFile));
                    // UTF-8 without a byte order mark is the encoding the reader falls back to,
                    // and the reader is disposed as soon as Deserialize returns.
                    using (StreamReader sr = new StreamReader(fullPath, new UTF8Encoding(false)))
                    {
                        return (FunctionalFile)serializer.Deserialize(sr);
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed XML or an unreadable file, is only written to the
                // console. Callers get null exactly as they do for a missing file, so they must
                // check for it.
                Console.WriteLine(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// ファームウェアと機能制限のリスト
    /// </summary>
    public class FunctionalRestriction
    {
        /// <summary>
        /// バージョン最大値最小値
        /// </summary>
        public Limit SoftwareVersion { get; set; }

        /// <summary>
        /// バックアップタイプ
        /// </summary>
        public int BkcType { get; set; }

        /// <summary>
        /// コントローラ名
        /// </summary>
        public string ControllerName { get; set; }

        /// <summary>
        /// バックアップコントローラ名
        /// </summary>
        public string BackupControllerName { get; set; }

        /// <summary>
        /// 最大値最小値
        /// </summary>
        public class Limit
        {
            /// <summary>
            /// 最大値
            /// </summary>
            public int Max { get; set; }

            /// <summary>
            /// 最小値
            /// </summary>
            public int Min { get; set; }
        }
    }

    /// <summary>
    /// ログとコマンドのリスト
    /// </summary>
    public class LogCommand
    {
        /// <summary>
        /// コマンド判別用の値
        /// </summary>
        public int LogCommandType { get; set; }

        /// <summary>
        /// コマンド実行に必要なレスポンス文言
        /// </summary>
        public string RequiredText { get; set; }

        /// <summary>
        /// ログ取得コマンド判別用の値を列挙する用の列挙体
        /// </summary>
        public enum LogCommandTypes
        {
            Command1 = 0,
            Command2 = 1,
        }
    }
}
