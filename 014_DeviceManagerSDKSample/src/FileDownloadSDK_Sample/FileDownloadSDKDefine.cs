/*
 * Declares the values the file-download code exchanges with the SDK: its HRESULT result codes,
 * small enums for encryption, verbal comment and compression state, and structs for option items
 * and verbal comment ranges.
 */
using System;

namespace FileDownloadSDK_Sample
{
    /// <summary>
    /// FileDownload SDK の実行結果（SDKのHRESULT）
    /// </summary>
    public enum FileDownloadSDKResult : uint
    {
        /// <summary>
        /// The enum is uint so HRESULTs with the top bit set fit; that bit marks failure, and
        /// FD_S_OK is the only success code listed. E_FAIL, E_NOINTERFACE and E_INVALIDARG keep
        /// their standard COM values.
        /// </summary>
        FD_S_OK = 0x00000000,
        FD_E_FAIL = 0x80004005,
        FD_E_NO_INTERFACE = 0x80004002,
        FD_E_INVALIDARG = 0x80070057,
        /// <summary>
        /// The SDK's own codes sit under the 0x8004 interface-facility prefix and run from 0x0301
        /// to 0x0314; any other returned value casts to an unnamed number.
        /// </summary>
        FD_E_NO_DEVICE = 0x80040301,
        FD_E_NOT_INITIALILZED = 0x80040302,
        FD_E_NOT_FILE_SELECTED = 0x80040303,
        FD_E_NOT_DEVICE_FOLDER = 0x80040304,
        FD_E_FILE_NOT_FOUND = 0x80040305,
        FD_E_FILE_OPEN_ERROR = 0x80040306,
        FD_E_FILE_INVALID_FORMAT = 0x80040307,
        FD_E_FILE_INVALID_HANDLE = 0x80040308,
        FD_E_FILE_ALREADY_EXISTS = 0x80040309,
        FD_E_FILE_READ_ERROR = 0x8004030A,
        FD_E_FILE_WRITE_ERROR = 0x8004030B,
        FD_E_DSS_NO_HEADER = 0x8004030C,
        FD_E_DSS_NO_OPTIONAL_HEADER = 0x8004030D,
        FD_E_DSS_HEADER_PARAM = 0x8004030E,
        FD_E_PATH_ACCESS = 0x8004030F,
        FD_E_PASSWORD_ERROR = 0x80040310,
        FD_E_CONVERSION_FAILED = 0x80040311,
        FD_E_OPERATION_CANCELED = 0x80040312,
        FD_E_WORNG_LICENSE_ID = 0x80040313,
        FD_E_SYSTEM_EXCEPTION = 0x80040314
    }

    /// <summary>
    /// 暗号化状態
    /// </summary>
    public enum EncryptionStatus : uint
    {
        NotEncrypted = 0,
        Encrypted
    }

    /// <summary>
    /// 音声注釈の有無
    /// </summary>
    public enum VerbalCommentStatus : uint
    {
        NotIncluded = 0,
        Included
    }

    /// <summary>
    /// 圧縮モード
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// This enum is int-based, unlike those around it; Unknown is 0, so a default-initialised
        /// value reads as Unknown.
        /// </summary>
        Unknown = 0,
        SP,
        LP,
        mLP,
        QP
    }

    public enum ObjectWord : uint
    {
        Unknown = 0
    }

    public enum ProcessWord : uint
    {
        Unknown = 0
    }

    public enum AttributeFlag : uint
    {
        Writable = 0
    }

    public enum PriorityStatus : uint
    {
        Normal = 0
    }

    /// <summary>
    /// オプション項目
    /// </summary>
    public struct DssOptionItem
    {
        public string name;
        public string id;
    }

    /// <summary>
    /// 音声注釈の区間
    /// </summary>
    public struct DssVerbalComment
    {
        public uint startTime;
        public uint endTime;
    }
}
