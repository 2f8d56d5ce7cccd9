using System;
using System.Runtime.InteropServices;

namespace ActController2.Calveto
{
	/// <summary>
	/// ミリ秒精度のタイマーを提供するTimerクラス
	/// </summary>
	// [参考]なっとく！Visual C#.NET・WindowsAPI編
	public class MmTimer : System.ComponentModel.Component
	{
		// 定数
		private const int TIMERR_BASE = 96;
		private const int TIMERR_NOERROR = 0;				// 成功
		private const int TIMERR_NOCANDO = (TIMERR_BASE + 1);//１回の分解能を確保できなかった
		private const int TIMERR_STRUCT = (TIMERR_BASE + 33);//TIMECAPS構造体をサポートできなかった

		// timeSetEvent()パラメータ
		private const uint TIME_ONESHOT = 0;		// １度だけ通知
		private const uint TIME_PERIODIC = 1;		// 繰り返し通知
		private const uint TIME_CALLBACK_FUNCTION = 0x0000;	// コールバックは関数
		private const uint TIME_CALLBACK_EVENT_SET = 0x0010;	// コールバックはイベントのセット
		private const uint TIME_CALLBACK_EVENT_PULSE = 0x0020;	// コールバックはイベントのパルス

		// デリゲート
		private delegate void TimerEventHandler(uint id, uint msg, ref uint userCtx,
				uint rsv1, uint rsv2);
		public delegate void OnTimerDelegate();

		// timeSetEvent でコールバックするメソッド
		private OnTimerDelegate onTimer = null;

		/// <summary>
		/// Shared by all instances, so the expired flag of every timer is set under one lock.
		/// </summary>
		private static object lockObj = new object();
		[StructLayout(LayoutKind.Sequential)]
		public struct CRITICAL_SECTION
		{
			public IntPtr DebugInfo;
			public Int64 LockCount;
			public Int64 RecursionCount;
			public uint OwningThread;
			public uint LockSemaphore;
			public int Reserved;

		}
		/// <summary>
		/// The flag is set from the timer callback thread and read by waiting code, so every read
		/// sees the latest value.
		/// </summary>
		private volatile bool _isExpired = false;//インスタンス初期化時のために、暫定の初期化を行います。

		/// <summary>
		/// 指定時間経過時にTrueで返します。
		/// </summary>
		public bool IsExpired
		{
			get { return _isExpired; }
			set
			{
				lock (lockObj)
				{
					_isExpired = value;
				}
			}
		}
		/// <summary>
		/// 精度(to 0)
		/// </summary>
		public uint Resolution
		{
			set;
			get;
		}

		/// <summary>
		/// 通知間隔（単位：ミリ秒）
		/// </summary>
		public uint Interval
		{
			set;
			get;
		}

		/// <summary>
		/// イベント通知の頻度設定
		/// </summary>
		public uint TimePeriodic
		{
			set;
			get;
		} = TIME_PERIODIC;

		private System.Runtime.InteropServices.GCHandle hCallback;	// コールバック用デリゲートハンドル

		/// <summary>
		/// このタイマーが使用可能かどうかを取得または設定します
		/// </summary>
		public bool Enabled
		{
			// The timer is restarted or stopped only when the value actually changes.
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					UpdateTimerEvent();
				}
			}
			get
			{
				return _enabled;
			}
		}

		/// <summary>
		/// 暴走コードを実行するときにコントローラー内部をクリティカルセクションにセットしてデッドロックを回避する
		/// </summary>
		private CRITICAL_SECTION criticalSection;

		/// <summary>
		/// 暴走コードを実行するときにコントローラー内部をクリティカルセクションにセットしてデッドロックを回避する
		/// </summary>
		/// <param name="lpCriticalSection"></param>
		[DllImport("kernel32.dll")]
		private static extern void InitializeCriticalSection(out CRITICAL_SECTION lpCriticalSection);

		/// <summary>
		/// 暴走コードを実行するときにコントローラー内部をクリティカルセクションにセットしてデッドロックを回避する
		/// </summary>
		/// <param name="lpCriticalSection"></param>
		[DllImport("kernel32.dll")]
		private static extern void EnterCriticalSection(ref CRITICAL_SECTION lpCriticalSection);

		/// <summary>
		/// 暴走コードを実行するときにコントローラー内部をクリティカルセクションにセットしてデッドロックを回避する
		/// </summary>
		/// <param name="lpCriticalSection"></param>
		[DllImport("kernel32.dll")]
		private static extern void LeaveCriticalSection(ref CRITICAL_SECTION lpCriticalSection);

		[DllImport("winmm.dll", SetLastError = true)]
		private static extern uint timeSetEvent(uint msDelay, uint msResolution,
				TimerEventHandler handler, ref uint userCtx, uint eventType);
		[DllImport("winmm.dll", SetLastError = true)]
		private static extern uint timeKillEvent(uint timerEventId);

		[DllImport("winmm.dll")]
		public static extern uint timeBeginPeriod(uint uMilliseconds);

		[DllImport("winmm.dll")]
		public static extern uint timeEndPeriod(uint uMilliseconds);

		// フィールド
		uint timerID = 0;			// timeSetEvent()の戻り値（タイマーサービスを止める場合はtimeKillEvent()に渡すパラメータ）

		// 通知メソッドも含めて、timeSetEvent()は非同期
		// 終了時に通知メソッドが実行許可を求めてくることがある
		TimerEventHandler teHandler = null;	// このフィールドは直接使用しないこと
		private bool _enabled = false;
		public MmTimer()
		{
			InitalizeProperty();
		}

		public MmTimer(System.ComponentModel.IContainer container)
		{
			///
			/// Windows.Forms クラス コンポジション デザイナ サポートに必要です。
			///
			container.Add(this);
			InitalizeProperty();
		}

		private void InitalizeProperty()
		{
			Resolution = 1;
			Interval = 1000;
			Enabled = false;
			// Makes a handler for each instance.
			teHandler += new TimerEventHandler(TimerProc); // インスタンスごとに生成する
		}
		private void UpdateTimerEvent()
		{
			// No timer is created in the forms designer.
			if (!DesignMode)
			{
				if (Enabled && Interval > 0)
				{
					// Any running timer event is killed first so only one event is active per
					// instance.
					if (timerID != 0)
						timeKillEvent(timerID);
					// timeSetEvent is only called when timeBeginPeriod succeeds; otherwise timerID
					// is unchanged.
					if (timeBeginPeriod(Resolution) == TIMERR_NOERROR)
					{
						uint userCtx = 0;
						// The instance's delegate is held by a GC handle so native code can still
						// call it after this method returns.
						hCallback = GCHandle.Alloc(teHandler);

						timerID = timeSetEvent(Interval, Resolution, (TimerEventHandler)hCallback.Target,
												ref userCtx, TimePeriodic);
					}
				}
				else
				{
					// timeEndPeriod pairs with the earlier timeBeginPeriod, and runs only if an
					// event was started.
					if (timerID != 0)
					{
						timeKillEvent(timerID);
						timeEndPeriod(Resolution);
						// The stopped event's handle is released; the next start takes a new one.
						if (hCallback.IsAllocated)
							hCallback.Free();
					}
				}
			}
		}

		/// <summary>
		/// イベント完了のときに発生するイベントハンドラを定義します
		/// </summary>
		public event OnTimerDelegate OnTimer
		{
			add
			{
				onTimer += value;
			}
			remove
			{
				onTimer -= value;
			}
		}

		/// <summary>
		/// 周期タイマによる定周期コールバックメソッド
		/// （スレッドは別スレッド）
		/// </summary>
		private void TimerProc(uint id, uint msg, ref uint userCtx, uint rsv1, uint rsv2)
		{
			// Callbacks from a timer ID that is not current are ignored. The flag and the handlers
			// run under the lock that SetExpireMs holds, so a late handler cannot stop a restarted timer.
			lock (lockObj)
			{
				if (id == timerID)
				{
					IsExpired = true;
					//デッドロック回避。暴走コードを実行するときにコントローラー内部をクリティカルセクションにセットする。
					InitializeCriticalSection(out criticalSection);
					EnterCriticalSection(ref criticalSection);
					try
					{
						onTimer?.Invoke();
					}
					finally
					{
						LeaveCriticalSection(ref criticalSection);
					}
				}
			}
		}

		/// <summary>
		/// 指定時間の経過をマルチメディアタイマーで測定する。
		/// 使いかた
		///  1.タイマーリフレッシュ割込み  MmTimerTer.SetExpireMs(5000); <---イベント登録する
		///  2.ウェイト待ち                while(!MmTimerTer.IsExpired) ;
		/// 注意点
		///  タイマーのスレッド優先度がNormalで低いのでCPU使用率が高いと割込みがされず、
		///  いつまでもウェイトメソッドから抜けられないので注意すること。
		/// </summary>
		/// <param name="ms">指定時間</param>
		public int SetExpireMs(uint ms)
		{
			// Returns 1 when ms is zero and starts no timer; otherwise returns 0.
			int iErr = 0;
			// The timer is stopped and the flag cleared before starting the new interval.
			lock (lockObj)
			{
				Enabled = false;							//無効
				IsExpired = false;							//初期化
				if (ms <= 0)
				{
					iErr = 1;								//エラー
				}
				else
				{
					Interval = ms;							//ミリ秒引数のセット
					Enabled = true;							//タイマー開始
					// The handler that disables the timer is added once, so the first tick stops the
					// periodic timer.
					onTimer -= DisableOnExpire;
					onTimer += DisableOnExpire;
				}
			}
			return iErr;
		}

		private void DisableOnExpire()
		{
			Enabled = false;
		}
	}
}
