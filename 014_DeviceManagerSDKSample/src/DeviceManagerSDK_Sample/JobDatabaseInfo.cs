using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// JobDatabaseInfo格納クラス
	/// </summary>
	public class JobDatabaseInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 著作者未登録番号
		/// </summary>
		public const byte noAuthorIDNumber = 0xFF;
		/// <summary>
		/// 著作者ID登録番号
		/// </summary>
		public byte authorIDNumber = 0xFF;
		/// <summary>
		/// 作業形式未登録番号
		/// </summary>
		public const byte noWorkTypeIDNumber = 0xFF;
		/// <summary>
		/// 作業形式登録番号
		/// </summary>
		public byte workTypeIDNumber = 0xFF;
		/// <summary>
		/// 作業形式
		/// </summary>
		public string workTypeID = "";
		/// <summary>
		/// 優先順位
		/// </summary>
		public byte priorityLevel=0x00;
		/// <summary>
		/// 作業形式の最大文字数
		/// </summary>
		public UInt16 workTypeIDSize=0x00;
		/// <summary>
		/// authorIDNumber and workTypeIDNumber start at 0xFF, the same as noAuthorIDNumber and
		/// noWorkTypeIDNumber. So a new instance has neither registered.
		/// </summary>
		public JobDatabaseInfo()
		{
		}
	}
}
