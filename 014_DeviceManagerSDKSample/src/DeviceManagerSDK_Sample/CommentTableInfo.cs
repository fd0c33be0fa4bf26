using System;
using HRESULT = System.UInt32;

using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// CommentTableInfo格納クラス
	/// </summary>
	public class CommentTableInfo
	{
		/// <summary>
		/// データバージョン
		/// </summary>
		public UInt32 version = 0;
		/// <summary>
		/// 登録可能な最大コメント数
		/// </summary>
		public UInt16 maxComment;
		/// <summary>
		/// 1コメントの最大文字数
		/// </summary>
		public UInt16 size;
		/// <summary>
		/// 登録されているコメント数
		/// </summary>
		public UInt16 commentEntry;
		/// <summary>
		/// コメントリスト
		/// </summary>
		public string[] commentList;
		/// <summary>
		/// commentList stays null and every count is 0 until the fields are filled, so a new
		/// instance holds no comments.
		/// </summary>
		public CommentTableInfo()
		{
		}
	}
}
