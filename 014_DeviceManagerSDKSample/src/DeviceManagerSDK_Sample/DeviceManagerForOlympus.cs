using System;
using System.Runtime.InteropServices;
using HRESULT = System.UInt32;
using CFStringRef = System.IntPtr;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;


namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// 操作キャンセル例外クラス
	/// </summary>
	public class CancelException : COMException
	{
		/// <summary>
		/// HRESULT used for a user cancel; unchecked lets a value with the high bit set fit in an
		/// int.
		/// </summary>
		const int OperationCencelHResult = unchecked((int)0x80040312);
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CancelException()
		{
			// Exception.HResult has a protected setter, so the code is set here in the
			// constructor.
			this.HResult = OperationCencelHResult;
		}
	}

	/// <summary>
	/// SDKからのコールバック通知を処理する為のクラスです。
	/// olydvmgr.IOLDMFileProgressNotification を継承しています。
	/// </summary>
	public class ProgressNotification : olydvmgr.IOLDMFileProgressNotification
	{
		// 進捗状況表示のために次のサンプルプログラムを参考にさせていただきました。
		// https://msdn.microsoft.com/library/ff750072.aspx

		/// <summary>
		/// 各種ファイル操作の進捗状況表示用コールバック通知のためのデリゲート型
		/// </summary>
		/// <param name="toFile">転送先ファイル名</param>
		/// <param name="fromFile">転送元ファイル名</param>
		/// <param name="Remaining">進捗状況の数値</param>
		/// <param name="title">動作内容</param>
		/// <param name="notify">転送進捗状況(値：0-100)</param>
		/// <param name="isEnd">終了フラグ(true:終了 false:継続中)</param>
		public delegate int UpdateProgressDelg(
			string toFile,
			string fromFile,
			string Remaining,
			string title,
			int notify,
			bool isEnd);

		/// <summary>
		/// 進捗状況用コールバック通知のイベント
		/// </summary>
		public event UpdateProgressDelg UpdateProgressEvent
		{
			add
			{
				updateProgress += value;
			}
			remove
			{
				updateProgress -= value;
			}
		}

		/// <summary>
		/// 転送進捗状況コールバック処理
		/// </summary>
		/// <param name="totalFileSize">ファイルサイズ</param>
		/// <param name="totalBytesTransferred">現在までの転送サイズ</param>
		public void OnProgressNotify(ulong totalFileSize, ulong totalBytesTransferred)
		{
			bool iffinish = false;
			int result = 0;
			// Example: 512 of 2048 bytes gives percent 0.25, notify 25 and Remaining "25.00 %".
			// The int cast truncates, so 99.9 % is reported as 99.
			double percent = (double)totalBytesTransferred / (double)totalFileSize;
			int intpercent = (int)(percent * 100);

			// The quotient is exactly 1.0 only when the transferred count equals the file size.
			if (percent == 1)
			{
				// 最後の1回は必ず通知してくるようなので、その1回を調整
				iffinish = true;
			}

			// 呼び出し元にコールバック通知をいれる
			if (updateProgress != null)
				result = updateProgress(
					toFileName,
					fromFileName,
					string.Format("{0:F2} %", percent * 100),
					title,
					intpercent,
					iffinish);
			// With no subscriber, result stays 0 and the transfer goes on. A handler that returns
			// -1 cancels, and the thrown exception reaches the COM caller as its HRESULT.
			if (result == -1)
			{
				// 例外発生
				CancelException ce = new CancelException();
				throw ce;
			}

		}


		/// <summary>
		/// 進捗状況用コールバック通知のイベントを実装
		/// </summary>
		private event UpdateProgressDelg updateProgress;
		/// <summary>
		/// 出力先ファイル名
		/// </summary>
		private String toFileName = "";

		/// <summary>
		/// 出力先ファイル名の設定用プロパティ
		/// </summary>
		public string ToFileName
		{
			set
			{
				toFileName = value;
			}
		}

		/// <summary>
		/// 入力元ファイル名
		/// </summary>
		private String fromFileName = "";
		/// <summary>
		/// 入力元ファイル名の設定用プロパティ
		/// </summary>
		public string FromFileName
		{
			set
			{
				fromFileName = value;
			}
		}

		/// <summary>
		/// タイトル
		/// </summary>
		private string title = "";

		/// <summary>
		/// タイトルの設定用プロパティ
		/// </summary>
		public string Title
		{
			set
			{
				title = value;
			}
		}
	}
}
