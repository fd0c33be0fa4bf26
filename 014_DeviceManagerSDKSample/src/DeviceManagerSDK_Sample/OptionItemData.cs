namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// ボタナオプション情報を格納するためのクラス
	/// </summary>
	public class OptionItemData
	{
		/// <summary>
		/// ＩＤのラベル(16文字)、10件
		/// </summary>
		public string[] labelList = new string[10];
		/// <summary>
		/// 入力の種類、10件
		/// </summary>
		public OnOffSetting[] inputList = new OnOffSetting[10];
		/// <summary>
		/// "INPUT"状態での入力、10件
		/// </summary>
		public InputButtonDefault[] inputButtonDefaultList = new InputButtonDefault[10];
		/// <summary>
		/// バーコード読み取り開始文字、10件
		/// </summary>
		public byte[] barcordStartDigitsList = new byte[10];
		/// <summary>
		/// バーコード読み取り終了文字、10件
		/// </summary>
		public byte[] barcordStopDigitsList = new byte[10];
		/// <summary>
		/// デフォルト入力、10件
		/// </summary>
		public string[] defaultList = new string[10];
		/// <summary>
		/// All six arrays get 10 slots here, so index i across them describes one option item.
		/// String slots start as null, not empty.
		/// </summary>
		public OptionItemData()
		{
		}
	}
}
