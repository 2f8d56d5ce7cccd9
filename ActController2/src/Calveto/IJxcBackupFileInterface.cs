/*
 * Reads backup files: parameter files into a JxcController, and step data files into an untyped
 * edit buffer.
 */
using JXCController;

namespace ActController2.Calveto
{
    /// <summary>
    /// バックアップファイルの読み込み
    /// </summary>
    public interface IJxcBackupFileInterface
    {
        void ReadParameterFile(string filePath, JxcController controller);
        void ReadStepDataFile(string filePath, object editBuffer);
    }
}
