/*
 * Lets plugins reach the main form: its size, monitor stop mode, connected slave, active child
 * window and serial operations on slaves. The read and write calls return a SerialErrorCode, and
 * the slave calls and SendRawData take an optional isOnce flag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActController2.Serial;
using ActController2.Serial.Protocol;
using static ActController2.Serial.Protocol.SerialProtocol;

using JXCController;

namespace ActController2.Plugin
{
	/// <summary>
	/// 公開されている情報
	/// メインフォームからインターフェイスを通して利用可能なプロパティやメソッドを定義します。
	/// </summary>
	public interface IMain
	{
		/// <summary>
		/// サイズ
		/// メインフォームのサイズを取得します。
		/// メインフォームの表示が移動した（Applyメソッドが呼び出された）時でないと値は正しくないことに注意してください。
		/// </summary>
		Size Size { get; }

		/// <summary>
		/// IsStopMonitorMode
		/// </summary>
		bool IsStopMonitorMode { set; get; }

		/// <summary>
		/// 現在接続中のコントローラ
		/// </summary>
		Slave ConnectedSlave { get; }

		/// <summary>
		/// 現在アクティブ(子ウインドウ)を取得する
		/// </summary>
		Form ActiveMdiChild { get; }

		/// <summary>
		/// アプリケーションを終了する
		/// </summary>
		bool IsApplicationExit { get; }

		SerialErrorCode ReadStatus(uint slaveId, bool isOnce = false);
		/// <summary>
		/// Parameter calls address by word address and word length, while the input, output and
		/// coil calls below use byte-sized addresses and counts.
		/// </summary>
		SerialErrorCode ReadParameter(uint slaveId, uint wAddress, uint wLength, bool isOnce = false);
		SerialErrorCode WriteParameter(uint slaveId, uint wAddress, uint wLength, List<byte> sendData, bool isOnce = false);
		SerialErrorCode ReadInputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false);
		SerialErrorCode ReadOutputStatus(uint slaveId, byte bAddress, byte bLength, bool isOnce = false);
		SerialErrorCode WriteCoils(uint slaveId, byte bAddress, byte bLength, List<bool> isOns, bool isOnce = false);
		SerialErrorCode WriteCoil(uint slaveId, byte bAddress, bool isOn, bool isOnce = false);
		SerialErrorCode WriteStepNo(uint slaveId, int stepNo, bool isOnce = false);
        /// <summary>
        /// Takes raw bytes plus the recvLen and recvNgLen reply lengths, and returns a
        /// SerialCommand rather than an error code.
        /// </summary>
        SerialCommand SendRawData(List<byte> sendData, int recvLen, int recvNgLen, bool isOnce = false);
        SerialErrorCode ReadAllWithProgress(bool isScan = false);

        JxcSerialPort SelectTargetPort(uint portNo);
        Slave GetSlave(uint slaveId);
        void UpdateConnectedSlave();
        bool IsPluginEditingParameters();
        void InitToolStripCtrl();
        /// <summary>
        /// The parent form, the list of slave ids to search and the found-controller callback
        /// default to null, and the caller supplies the BackgroundWorker.
        /// </summary>
        List<Slave> ReScanSlave(BackgroundWorker bw, Form parent = null, List<uint> newSearchIdList = null, JxcSerialPort.FoundControllerHandler e = null);
        int GetCurrentScanNum();
    }
}
