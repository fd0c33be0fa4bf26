namespace DeviceManagerSDK_Sample
{
    /// <summary>
    /// Plain data holder. Numbers start at 0 and strings start empty, so unset fields read as zero
    /// or empty rather than null.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// ベンダーID
        /// </summary>
        public uint venderID = new uint();

        /// <summary>
        /// プロダクトID
        /// </summary>
        public uint productID = new uint();

        /// <summary>
        /// バージョン
        /// </summary>
        public uint version = new uint();

        /// <summary>
        /// メーカー名
        /// </summary>
        public string manufacture = "";

        /// <summary>
        /// 製品名
        /// </summary>
        public string product = "";

        /// <summary>
        /// シリアルナンバー
        /// </summary>
        public string serialNumber = "";

        /// <summary>
        /// 状態
        /// </summary>
        public DeviceStatus status = new DeviceStatus();

        /// <summary>
        /// Windowsが認識しているデバイス（COLDMDeviceインスタンス）へのハンドル
        /// DevicesProperty/AppControlウィンドウで使用する。
        /// </summary>
        public uint deviceHandle;
    }
}
