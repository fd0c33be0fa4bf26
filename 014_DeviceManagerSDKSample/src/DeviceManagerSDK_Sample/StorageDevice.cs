/*
 * Wraps a storage device behind three injected interfaces. The storage-operation interface serves
 * volumes, card state and the Fd* file download calls. The DVR configuration interface serves the
 * user ID, folder names, clock and job number. The third interface is used only to build an
 * ODIDevice. Getters and setters return ResultCode, check for null interfaces first, and report
 * ErrorGetAnyData when only part of a composite result could be read. The Fd* methods return
 * FileDownloadSDKResult, turning COM exceptions into their HRESULT and other exceptions into
 * FD_E_FAIL. Change notifications from the ODIDevice are relayed through this class, and Dispose
 * releases the interfaces it holds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FileDownloadSDK_Sample;

/// <summary>
/// StorageDevice.cs
/// ストレージ機器情報管理クラス
/// ※古いODI機器はこちらの機能を利用する
/// </summary>

namespace DeviceManagerSDK_Sample
{
    /// <summary>
    /// ストレージ機器情報管理クラス
    /// </summary>
    /// <remarks>
    /// 管理対象の機器（DS-2600とDS-7000以外）で有力な情報（特に古いODI機器：DS-2500等）ならこちらに掲載
    /// </remarks>
    public class StorageDevice : IDisposable
    {
        #region--- Public Property --- 
        /// <summary>
        /// ODI情報
        /// </summary>
        public ODIDevice odiDev
        {
            // Returns the ODIDevice built in the constructor. It stays null when any of the three
            // constructor interfaces was null, and it becomes null again after Dispose. That is
            // why callers here test it and its systemInfo.system3Info chain before use.
            get
            {
                return odiDevClass;
            }
        }
        #endregion--- Public Property --- 

        #region --- Define --- 
        // 長さ  
        public const UInt32 ODI_V3_FOLDER_NAME_LEN  = 16;
        /// <summary>
        /// Limit SetFolderName uses when an ODIDevice exists but its systemInfo.system3Info is not
        /// available. The 16-character limit above applies only when system3Info is present.
        /// </summary>
        public const UInt32 ODI_FOLDER_NAME_LEN     = 12;
        /// <summary>
        /// Fallback limit SetFolderName uses when no ODIDevice was built at all. That happens when
        /// the storage or the third constructor interface was null but the DVR interface was not.
        /// </summary>
        public const UInt32 DVR_FOLDER_NAME_LEN     =  8;

        #region Progress Update Dialog Interface
        /// <summary>
        /// Signature that progress subscribers implement. progressNotify_UpdateProgressEvent
        /// forwards each ProgressNotification callback with the same six arguments and hands the
        /// subscriber's int result back to the caller of the callback.
        /// </summary>
        public delegate int ProgressUpdateDlg(string toFile, string fromFile, string Remaining, string title, int notify, bool isEnd);
        /// <summary>
        /// Raised only while SaveAsWavFile runs. With no subscriber, the forwarding method returns
        /// 0 instead.
        /// </summary>
        public event ProgressUpdateDlg ProgressUpdateEvent;
        #endregion  Progress Update Dialog Interface
        #endregion --- Define --- 

        #region --- Constructor And Destructor --- 
        /// <summary>
        /// コンストラクタ（外部から機能操作インタフェースの引継ぎ）
        /// </summary>
        /// <param name="storageInfo">Storage核心API IF</param>
        /// <param name="dvrInfo">記録情報設定API IF</param>
        /// <param name="olympusInfo">olyAPI互換機能API IF</param>
        public StorageDevice(olydvmgr.IOLDMStorageOperation7   storageInfo,
                             olydvmgr.IOLDMDVRConfiguration    dvrInfo,
                             olydvmgr.IOLDMOlympusDeviceInfo   olympusInfo)
        {
            // Both interfaces are stored even when another argument is null, so DVR and storage
            // methods can still work without an ODIDevice. Each method checks its own interface
            // for null instead.
            storageOperationInterface = storageInfo;
            dvrInterface = dvrInfo;

            // ODIクラスのインスタンスインスタンス化
            if ((storageOperationInterface != null) &&
                (dvrInterface != null) &&
                (olympusInfo != null))
            {
                // The ODIDevice exists only when all three interfaces were supplied. Everything
                // that depends on system3Info depends on it too, such as the 16-character folder
                // limit, job number access and the active volume index.
                odiDevClass = new ODIDevice(olympusInfo);
                // ODIクラスから値が変更が通知されてくるイベントハンドラの登録
                odiDevClass.AuthorIDChangeNotify += new ODIDevice.DelegateAuthorIDChangeNotify(this.OnChangeAuthorID);
                // Active media notifications arrive in OnChangeActiveMedia, which may query the
                // device again before relaying them. Author ID notifications arrive in
                // OnChangeAuthorID.
                odiDevClass.ActiveMediaChangeNotify += new ODIDevice.DelegateChangeActiveMedia(this.OnChangeActiveMedia);
            }
        }
        #endregion --- Constructor And Destructor --- 

        #region --- Private Fields --- 

        /// <summary>
        /// Storage核心API IF
        /// </summary>
        private olydvmgr.IOLDMStorageOperation7 storageOperationInterface = null;

        /// <summary>
        /// 記録情報設定API IF
        /// </summary>
        private olydvmgr.IOLDMDVRConfiguration dvrInterface = null;

        // ODI機器情報管理クラス  
        private ODIDevice odiDevClass = null;

        #endregion --- Private Fields --- 

        #region --- Public Events ---
        /// <summary>
        /// active media変更通知デリゲート
        /// </summary>
        public delegate void DelegateChangeActiveMedia(object sender, ActiveMediaChangeEventArgs e);

        /// <summary>
        /// 製品固有ID変更通知デリゲート
        /// </summary>
        public delegate void DelegateAuthorIDChangeNotify(object sender, AuthorIDChangeEventArgs e);

        /// <summary>
        /// active media変更の通知
        /// </summary>
        public event DelegateChangeActiveMedia ActiveMediaChangeNotify;
        /// <summary>
        /// Relays an active media change to ActiveMediaChangeNotify, with this instance as the
        /// sender. Nothing happens when there are no subscribers, so the device is not queried
        /// needlessly.
        /// </summary>
        private void OnChangeActiveMedia( object sender, ActiveMediaChangeEventArgs e)
        {
            // 委譲発生
            if (this.ActiveMediaChangeNotify != null)
            {
                // ODI.StorageOperationでのDelegateChangeActiveMediaの呼び出し仕様が不完全なため、
                // DeviceManager.IOLDMStorageOperation.ActiveMediaが-1で通知された場合
                // ODI.DynamicsOfStorageOperation.ActiveMediaを読み出しEventArgsに設定
                if (e.activeMediaIndex == (int)-1)
                {
                    // When the index arrives as -1, the current index is read back through
                    // GetActiveVolumeIndex, which itself starts its out value at -1.
                    int activeIndex = 0;
                    ResultCode rst = GetActiveVolumeIndex(out activeIndex);
                    // Only ErrorNoData suppresses the event. If the query returns Error, for
                    // example because the device reports media 3 while only 2 volumes exist,
                    // activeIndex is still -1 and subscribers receive -1 anyway.
                    if (rst == ResultCode.ErrorNoData)
                    {
                        return;
                    }

                    // The media setting from the original arguments is kept; only the index is
                    // replaced.
                    ActiveMediaChangeEventArgs newEventArgs = new ActiveMediaChangeEventArgs(e.activeMediaSetting,
                                                                                            activeIndex);
                    ActiveMediaChangeNotify(this, newEventArgs);
                }
                else
                {
                    // The original arguments object is forwarded unchanged, but the sender becomes
                    // this instance rather than the ODIDevice.
                    ActiveMediaChangeNotify(this, e);
                }
            }
        }

        /// <summary>
        /// 製品固有ID変更の通知を受けるイベントハンドラ
        /// </summary>
        public event DelegateAuthorIDChangeNotify AuthorIDChangeNotify;
        /// <summary>
        /// Relays author ID changes to AuthorIDChangeNotify. An empty ID is replaced by the DVR
        /// interface's UserID with trailing whitespace removed, so subscribers get the value the
        /// DVR interface currently reports.
        /// </summary>
        private void OnChangeAuthorID(object sender, AuthorIDChangeEventArgs e)
        {
            // 委譲発生
            if (this.AuthorIDChangeNotify != null)
            {
                // ODI.StorageOperationでのDelegateAuthorIDChangeNotifyの呼び出し仕様が不完全なため、
                // DeviceManager.IOLDMDVRConfiguration.UserIDが空の文字列で通知された場合
                // ODI.DynamicsOfStorageOperation.AuthorIDを読み出しEventArgsに設定
                if (e.authorID == "")
                {
                    // Stays empty when the DVR interface or its UserID is null, so subscribers
                    // still receive an event, only with an empty ID.
                    String authorID = "";
                    if (dvrInterface != null)
                    {
                        if (dvrInterface.UserID != null)
                        {
                            // 文字列に不要な文字があるかもしれないのでTrim()行う
                            authorID = dvrInterface.UserID;
                            // UserID is a property read through the interface and is read again on
                            // the line above, so the value is tested again rather than relying on
                            // the earlier check.
                            if (authorID != null)
                            {
                                authorID = authorID.TrimEnd();
                            }
                            else
                            {
                                authorID = "";
                            }
                        }
                    }

                    AuthorIDChangeEventArgs newEventArgs = new AuthorIDChangeEventArgs(authorID);
                    AuthorIDChangeNotify(this, newEventArgs);
                }
                else
                {
                    // Non-empty IDs are forwarded as received, without trimming.
                    AuthorIDChangeNotify(this, e);
                }
            }
        }
        #endregion --- Public Events ---

        #region --- Public Methods ( DVRConfiguration IF ) ---
        /// <summary>
        /// 製品固有IDを取得
        /// </summary>
        /// <param name="authorID">製品固有ID</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetAuthorID(out String authorID)
        {
            // authorID is "" on every failing path, so callers can use it without a null check.
            authorID = "";

            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // A null UserID is reported as ErrorNoData rather than as an empty ID, which separates
            // a device giving no ID from one whose ID is blank.
            if (dvrInterface.UserID == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // Only trailing whitespace is removed. For example, a device value "ABC   " yields
            // "ABC", while leading spaces are kept.
            authorID = dvrInterface.UserID;
            if (authorID != null)
            {
                authorID = authorID.TrimEnd();
            }
            else
            {
                authorID = "";
            }

            return (ResultCode.Success);
        }


        /// <summary>
        /// 製品固有IDを設定
        /// </summary>
        /// <param name="authorID">製品固有ID</param>
        /// <param name="flush">フラッシュフラグ　※未サポート（falseを指定すること）</param>
        /// <returns>API実行結果</returns>
        public ResultCode SetAuthorID(String authorID,
                                     Boolean flush)
        {
            // 有効な文字かチェック
            Boolean valid = Device.CheckAuthorID(authorID);
            // Validation runs before any interface check, so an invalid ID yields
            // ErrorInvalidArgument even when no DVR interface exists. The flush argument is not
            // read by this method.
            if (valid == false)
            {
                return ResultCode.ErrorInvalidArgument;
            }

            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // A null current UserID stops the call with ErrorNoData, and nothing is written.
            if (dvrInterface.UserID == null)
            {
                return (ResultCode.ErrorNoData);
            }

            ResultCode retValue = ResultCode.Success;

            try
            {
                // Any exception from the write, COM or otherwise, becomes ResultCode.Error, and no
                // notification is raised.
                dvrInterface.UserID = authorID;
            }
            catch (Exception)
            {
                return (ResultCode.Error);
            }

            // 設定した値が読み出した値と一致しているかの確認
            String setUserID = dvrInterface.UserID;
            // Reading the value back confirms what the device holds. Both sides are right-trimmed,
            // so writing "ABC " passes when the device returns "ABC". A device that stores
            // "ABCDEF" as "ABC" makes this return Error after the write has already happened.
            if (setUserID != null)
            {
                setUserID = setUserID.TrimEnd();
            }
            if (setUserID != authorID.TrimEnd())
            {
                return (ResultCode.Error);
            }

            // 設定した製品固有IDを通知
            if (AuthorIDChangeNotify != null)
            {
                // Subscribers receive the trimmed read-back value, not the caller's argument. This
                // event is raised directly rather than through OnChangeAuthorID, so the empty-ID
                // replacement does not apply.
                AuthorIDChangeEventArgs newEventArgs = new AuthorIDChangeEventArgs(setUserID);
                AuthorIDChangeNotify(this, newEventArgs);
            }

            return (retValue);
        }
        #endregion --- Public Methods ( DVRConfiguration IF ) ---


        #region --- Public Methods ( DynamicsOfStorageOperation API Interface ) ---
        /// <summary>
        /// ボリューム数の取得
        /// </summary>
        /// <param name="volumeNum">ボリューム数</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetVolumeNum(out UInt32 volumeNum)
        {
            // NumOfMaxVolume is returned as is. Zero counts as Success here, whereas GetVolumeName
            // treats zero volumes as ErrorNoData.
            volumeNum = 0;

            if (storageOperationInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }
            volumeNum = storageOperationInterface.NumOfMaxVolume;

            return (ResultCode.Success);
        }


        /// <summary>
        /// アクティブメディアボリューム番号の取得
        /// </summary>
        /// <param name="activeIndex">アクティブなメディアボリューム番号</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetActiveVolumeIndex(out Int32 activeIndex)
        {
            ResultCode retValue;
            // -1 is what callers see on every failing path, including the Error returns below.
            // OnChangeActiveMedia relies on this.
            activeIndex = -1;
            if ((odiDev == null) ||
                (odiDev.systemInfo == null) ||
                (odiDev.systemInfo.system3Info == null))
            {
                return (ResultCode.ErrorNoData);
            }
            MediaSetting activeMedia;
            // The active media comes from the ODIDevice's system3Info, not from the storage
            // interface, so a device without system3Info always gets ErrorNoData here.
            retValue = odiDev.systemInfo.system3Info.GetActiveMedia(out activeMedia);
            if (retValue != ResultCode.Success)
            {
                return (ResultCode.ErrorNoData);
            }
            // UnSupport is rejected before the range check, so it never gets converted into an
            // index.
            if (activeMedia == MediaSetting.UnSupport)
            {
                return (ResultCode.ErrorNoData);  // 無効な値
            }

            // ボリューム数値と整合性チェック
            UInt32 volumeNum = 0;
            retValue = GetVolumeNum(out volumeNum);
            if (retValue != ResultCode.Success)
            {
                return (ResultCode.Error);
            }
            // The MediaSetting's numeric value is the volume index and must lie in 0..volumeNum-1.
            // With 2 volumes, value 1 gives index 1 and value 2 gives Error. The uint cast also
            // turns any negative value into a large number that fails this test.
            if ((uint)activeMedia >= volumeNum)
            {
                return (ResultCode.Error);  // ボリューム数が無効な値
            }
            activeIndex = (Int32)activeMedia;

            return (ResultCode.Success);
        }


        /// <summary>
        /// アクティブメディアボリューム番号の設定
        /// </summary>
        /// <param name="activeIndex">アクティブなメディアボリューム番号</param>
        /// <returns>API実行結果</returns>
        public ResultCode SetActiveVolumeIndex(Int32 activeIndex)
        {
            // The write goes through SetActiveMedia, the counterpart of the read in
            // GetActiveVolumeIndex, so system3Info is needed here as well.
            if ((odiDev == null) ||
                (odiDev.systemInfo == null) ||
                (odiDev.systemInfo.system3Info == null))
            {
                return (ResultCode.ErrorNoData);
            }

            // ボリューム数値と整合性チェック
            UInt32 volumeNum = 0;
            ResultCode retValue = GetVolumeNum(out volumeNum);
            if (retValue != ResultCode.Success)
            {
                return (ResultCode.Error);
            }
            // The sign check runs before the uint cast below, because that cast would turn -1 into
            // 4294967295. With 2 volumes, only 0 and 1 get through.
            if (activeIndex < 0)
            {
                return (ResultCode.ErrorInvalidArgument);  // ボリューム数が無効な値
            }
            if ((uint)activeIndex >= volumeNum)
            {
                return (ResultCode.ErrorInvalidArgument);  // ボリューム数が無効な値
            }

            // The index is converted back to MediaSetting by value, mirroring the cast in
            // GetActiveVolumeIndex. The device's result code is returned unchanged.
            MediaSetting activeMedia = (MediaSetting)activeIndex;
            retValue = odiDev.systemInfo.system3Info.SetActiveMedia(activeMedia);

            return (retValue);
        }


        /// <summary>
        /// ボリューム名を取得
        /// </summary>
        /// <param name="name[out]">ボリューム13文字の名前リスト</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetVolumeName(out String[] name)
        {
            // name stays null only on the first failing path. Once reading starts, it is always
            // set to an array, possibly shorter than the volume count.
            name = null;

            // ボリュームNumはコンストラクタでインスタンス化できている前提とする
            if ((storageOperationInterface == null) || (storageOperationInterface.NumOfMaxVolume == 0))
            {
                return (ResultCode.ErrorNoData);
            }

            Boolean errFlag = false;
            // The count is read once, so the loop bound does not change while the loop runs.
            UInt32 volume = storageOperationInterface.NumOfMaxVolume;
            List<String> nameList = new List<String>();
            try
            {
                for (UInt32 i = 0; i < volume; i++)
                {
                    // LogicalVolume is an indexed property; its entry is added as returned, null
                    // included.
                    String tmpName = storageOperationInterface.LogicalVolume[i];
                    nameList.Add(tmpName);
                }
            }
            catch (Exception)
            {
                // The first exception stops the loop, and names read before it are kept. With 3
                // volumes and a failure at index 2, name holds 2 entries and ErrorGetAnyData is
                // returned.
                errFlag = true;
            }
            name = nameList.ToArray();

            // 取れるところまで取る
            if (errFlag == true)
            {
                return (ResultCode.ErrorGetAnyData);
            }

            return (ResultCode.Success);
        }


        /// <summary>
        /// 音声フォルダを取得
        /// </summary>
        /// <param name="folderNo">1-7</param>
        /// <param name="name[out]">音声フォルダ名の取得　ODI3.0の場合は最大16文字、それ以外は12文字か8文字</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetFolderName(DeviceVoiceFolderNo folderNo, out String name)
        {
            // name is "" on every failing path: an invalid folder, a missing interface, an
            // exception from the read, or an empty result.
            name = "";

            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // The range check uses enum ordering, so values outside FOLDER_1..FOLDER_7 are refused
            // before the device is touched.
            if ((folderNo < DeviceVoiceFolderNo.FOLDER_1) ||
                (folderNo > DeviceVoiceFolderNo.FOLDER_7))
            {
                return (ResultCode.ErrorInvalidArgument);
            }

            // ODI3.2機器の場合は機器が持っているフォルダの数に制限がかかるので
            // これを超えた値は不正な情報ということでエラーにする
            // ※ 製品によっては機器が持っているフォルダの数とSystemInfo.dataStorageSize
            //    が数が合わないことがあるのでFolderPropertyListを見る
            if ((odiDev != null) &&
                (odiDev.systemInfo != null) &&
                (odiDev.systemInfo.system3Info != null)
                )
            {
                ResultCode rst;
                FolderPropertyList folderPropertyList = null;
                // If the folder property list cannot be read, this check is skipped and the folder
                // is read directly.
                rst = odiDev.systemInfo.system3Info.GetFolderPropertyList(
                                    out folderPropertyList);
                if (rst == ResultCode.Success)
                {
                    // numOfEntry caps which folders are valid. With numOfEntry 5, a folder whose
                    // numeric value is 6 or 7 yields ErrorInvalidArgument, the same result as an
                    // out-of-range folder.
                    if (folderPropertyList.numOfEntry < (UInt16)folderNo)
                    {
                        return (ResultCode.ErrorInvalidArgument);
                    }
                }
            }

            try
            {
                // ODI3.0機器の場合は16文字まで、それ以外は12文字か8文字
                name = dvrInterface.FolderName[(Byte)folderNo];
                // The folder enum is cast to Byte to index FolderName, so its numeric value is the
                // index passed to the DVR interface. A null value is turned into an empty string
                // and then rejected below.
                if (name == null)
                {
                    name = "";
                }
                // 文字列に不要な文字があるかもしれないのでTrim()行う
                name = name.TrimEnd();

            }
            catch (Exception)
            {
                return (ResultCode.Error);
            }

            // 空は許さない
            if (name == "")
            {
                // A folder whose name is empty or only trailing whitespace is reported as Error,
                // which GetDVRConfiguration treats as a failed folder.
                return (ResultCode.Error);
            }

            return (ResultCode.Success);
        }

        /// <summary>
        /// 音声フォルダを設定
        /// </summary>
        /// <param name="folderNo">1-7</param>
        /// <param name="name">音声フォルダ名の設定　ODI3.0の場合は最大16文字、それ以外は12文字か8文字</param>
        /// <returns>API実行結果</returns>
        public ResultCode SetFolderName(DeviceVoiceFolderNo folderNo, String name)
        {
            // Arguments are checked in this order: null name, missing DVR interface, folder range,
            // empty name, then length.
            if (name == null)
            {
                return (ResultCode.ErrorArgumentIsNull);
            }

            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            if ((folderNo < DeviceVoiceFolderNo.FOLDER_1) ||
                (folderNo > DeviceVoiceFolderNo.FOLDER_7))
            {
                // Out-of-range folders are reported as ErrorOverData in this method. No folder
                // property list check is made, so a folder beyond the device's numOfEntry reaches
                // the write.
                return (ResultCode.ErrorOverData);
            }

            // 文字列に不要な文字があるかもしれないのでTrim()行う
            String setName = name.Trim();
            // Trim removes both leading and trailing whitespace, so "  A  " is stored as "A".
            // Reads trim only the end.
            if (setName == "")
            {
                // 空文字は許さない
                return (ResultCode.ErrorInvalidArgument);
            }

            // ODI3.0機器の場合は16文字まで、それ以外は12文字か8文字
            // ※ 情報が取得できない場合は8文字までと判断する
            if (
                (odiDev != null) &&
                (odiDev.systemInfo != null) &&
                (odiDev.systemInfo.system3Info != null)
                )
            {
                // Limits are checked on the trimmed length. With system3Info a 16-character name
                // passes. A 13-character name passes here but fails the 12-character limit and the
                // 8-character limit below.
                if (setName.Length > ODI_V3_FOLDER_NAME_LEN)
                {
                    return (ResultCode.ErrorOverData);
                }
            }
            else
            {
                // An odiDev without system3Info selects the 12-character limit. A null odiDev
                // selects 8; that happens when the storage or third constructor interface was
                // null.
                if (odiDev != null)
                {
                    if (setName.Length > ODI_FOLDER_NAME_LEN)
                    {
                        return (ResultCode.ErrorOverData);
                    }
                }
                else
                {
                    if (setName.Length > DVR_FOLDER_NAME_LEN)
                    {
                        return (ResultCode.ErrorOverData);
                    }
                }
            }

            try
            {
                // Exceptions from the write become Error. Unlike SetAuthorID, the name is not read
                // back to confirm it.
                dvrInterface.FolderName[(Byte)folderNo] = setName;
            }
            catch (Exception)
            {
                return (ResultCode.Error);
            }

            return (ResultCode.Success);
        }


        /// <summary>
        /// 機器の時刻合わせ
        /// </summary>
        /// <param name="pcDateTime">PCの時刻</param>
        /// <returns>API実行結果</returns>
        public ResultCode SetDate(DateTime pcDateTime)
        {
            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            try
            {
                // The caller's DateTime is written as given, with no conversion in this method;
                // any exception becomes Error.
                dvrInterface.DateAndTime = pcDateTime;
            }
            catch (Exception)
            {
                return (ResultCode.Error);
            }

            return (ResultCode.Success);
        }

        /// <summary>
        /// ジョブ番号を取得
        /// </summary>
        /// <param name="jobNumber">jobNumber</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetJobNumber(out UInt32 jobNumber)
        {
            // UInt32.MaxValue marks "no job number" on every failing path, and GetDVRConfiguration
            // uses the same marker.
            jobNumber = UInt32.MaxValue;

            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // Job numbers are offered only when the ODIDevice and its system3Info exist. Missing
            // pieces give ErrorNoSupport rather than ErrorNoData, which separates an absent
            // feature from an absent interface.
            if (odiDev == null)
            {
                return (ResultCode.ErrorNoSupport);
            }

            if (odiDev.systemInfo == null)
            {
                return (ResultCode.ErrorNoSupport);
            }

            if (odiDev.systemInfo.system3Info == null)
            {
                return (ResultCode.ErrorNoSupport);
            }

            // This read has no try block, so an exception from the DVR interface reaches the
            // caller.
            jobNumber = dvrInterface.JobNumber;
            return (ResultCode.Success);
        }

        /// <summary>
        /// ジョブ番号を設定
        /// </summary>
        /// <param name="jobNumber">jobNumber</param>
        /// <returns>API実行結果</returns>
        public ResultCode SetJobNumber(UInt32 jobNumber)
        {
            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // Gated like GetJobNumber, so a value is written only where this class would also read
            // it.
            if (odiDev == null)
            {
                return (ResultCode.ErrorNoSupport);
            }

            if (odiDev.systemInfo == null)
            {
                return (ResultCode.ErrorNoSupport);
            }

            if (odiDev.systemInfo.system3Info == null)
            {
                return (ResultCode.ErrorNoSupport);
            }

            try
            {
                // Any UInt32, MaxValue included, is passed through; any exception from the write
                // becomes Error.
                dvrInterface.JobNumber = jobNumber;
            }
            catch (Exception)
            {
                return (ResultCode.Error);
            }
            return (ResultCode.Success);
        }

        /// <summary>
        /// 記録媒体の記憶域とカードの状態を取得
        /// </summary>
        /// <param name="storageOpeInfo">記録媒体の情報</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetStorageOperation(out StorageOperation storageOpeInfo)
        {
            // storageOpeInfo is null only when there is no storage interface. Otherwise an object
            // is always returned, possibly incomplete.
            storageOpeInfo = null;

            if (storageOperationInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            storageOpeInfo = new StorageOperation();

            Boolean isParameterIncomplete = false;

            // ボリューム数取得
            ResultCode retValue;
            UInt32 volume;
            // A failed count is stored as 0 and marks the result incomplete, but the remaining
            // fields are still read.
            retValue = GetVolumeNum(out volume);
            if (retValue == ResultCode.Success)
            {
                storageOpeInfo.maxVolume = volume;
            }
            else
            {
                storageOpeInfo.maxVolume = 0;
                isParameterIncomplete = true;
            }

            // ボリューム名取得
            String[] volumeNameList = null;
            // The partial list GetVolumeName gives with ErrorGetAnyData is dropped here. Anything
            // but Success leaves volumeNameList null and marks the result incomplete.
            retValue = GetVolumeName(out volumeNameList);
            if (retValue == ResultCode.Success)
            {
                storageOpeInfo.volumeNameList = volumeNameList;
            }
            else
            {
                storageOpeInfo.volumeNameList = null;
                isParameterIncomplete = true;
            }

            // フォーマット対応情報取得
            storageOpeInfo.supportFormat = storageOperationInterface.SupportFormat;

            // カード情報取得
            storageOpeInfo.cardStat = storageOperationInterface.CardStatus;

            // 取れるところまで取る
            if (isParameterIncomplete == true)
            {
                // Only the volume count and names affect this code. SupportFormat and CardStatus
                // are copied without a try block, so an exception from either reaches the caller
                // instead.
                return (ResultCode.ErrorGetAnyData);
            }

            return (ResultCode.Success);
        }

        /// <summary>
        /// ストレージ操作機能(IF)から取得した記録情報設定の取得
        /// </summary>
        /// <param name="dvrConfInfo">記録情報設定</param>
        /// <returns>API実行結果</returns>
        public ResultCode GetDVRConfiguration(out DVRConfiguration dvrConfInfo)
        {
            // dvrConfInfo is null only when the DVR interface is missing; otherwise it is always
            // returned, possibly incomplete.
            dvrConfInfo = null;

            if (dvrInterface == null)
            {
                return (ResultCode.ErrorNoData);
            }

            // ストレージ操作機能(IF)から取得した記録情報設定
            dvrConfInfo = new DVRConfiguration();
            ResultCode retValue;

            // ユーザーID製品固有ID取得
            Boolean isParameterIncomplete = false;
            String userID;
            // A failed author ID read stores "" and marks the result incomplete without stopping
            // the remaining reads.
            retValue = GetAuthorID(out userID);
            if (retValue == ResultCode.Success)
            {
                dvrConfInfo.userID = userID;
            }
            else
            {
                dvrConfInfo.userID = "";
                isParameterIncomplete = true;
            }

            // シリアルID取得
            dvrConfInfo.serialID = dvrInterface.SerialID;

            // フォルダ名リスト取得
            List<String> folderNameList = new List<String>();
            // フォルダ名の取得にまだ一度も失敗していないかを示すフラグ
            Boolean isErrorFirstTime = true;
            // Folders are read in order from FOLDER_1 to FOLDER_7, and names are appended until
            // the first failure. For example, if 1 and 2 succeed, 3 fails, 4 succeeds and 5 to 7
            // fail, the list is [n1, n2, "", n4] and ErrorGetAnyData is returned.
            for (Int32 no = (Int32)DeviceVoiceFolderNo.FOLDER_1;
                       no <= (Int32)DeviceVoiceFolderNo.FOLDER_7;
                       no++)
            {
                String folderName = "";
                retValue = GetFolderName((DeviceVoiceFolderNo)no, out folderName);
                if (isErrorFirstTime == true)
                {
                    // 取得に失敗するまでは取得できたフォルダ名を追加
                    if (retValue == ResultCode.Success)
                    {
                        folderNameList.Add(folderName);
                    }
                    else
                    {
                        // Failures after the first are not recorded. Trailing missing folders
                        // therefore leave the result complete: 1 to 3 succeeding and 4 to 7
                        // failing gives three names and Success.
                        isErrorFirstTime = false;
                    }
                }
                else
                {
                    // 一度失敗した後に取得できたら取得パラメータ不完全
                    if (retValue == ResultCode.Success)
                    {
                        // Each later success adds one placeholder, however many folders failed
                        // before it. List positions therefore need not match folder numbers: 1
                        // succeeding, 2 and 3 failing and 4 succeeding gives [n1, "", n4].
                        folderNameList.Add("");
                        folderNameList.Add(folderName);
                        isParameterIncomplete = true;
                    }
                }
            }
            dvrConfInfo.folderNameList = folderNameList.ToArray();

            // ジョブ番号情報取得
            dvrConfInfo.jobNumber = UInt32.MaxValue;    
            // Without system3Info the job number stays UInt32.MaxValue. The result of GetJobNumber
            // does not change the code this method returns.
            if ((odiDev != null) &&
                (odiDev.systemInfo != null) &&
                (odiDev.systemInfo.system3Info != null))
            {
                retValue = GetJobNumber(out dvrConfInfo.jobNumber);
            }

            // 取れるところまで取る
            if (isParameterIncomplete == true)
            {
                return (ResultCode.ErrorGetAnyData);
            }

            return (ResultCode.Success);
        }
        #endregion --- Public Methods ( DynamicsOfStorageOperation API Interface ) ----


        #region --- Public Methods (FileDownloadSDK) ---
        /// <summary>
        /// ステータスWORD
        /// </summary>
        public enum StatusWord : uint
        {
            /// <summary>
            /// Values follow declaration order from 0 to 4. FdDssGetStatusWord casts the device
            /// value directly, so an unlisted number becomes an unnamed enum value rather than an
            /// error.
            /// </summary>
            NoStatus = 0x0,
            Pending,
            InProgress,
            Interrupted,
            Finished
        }

        /// <summary>
        /// ライセンスID
        /// </summary>
        public enum LicenseID : uint
        {
            /// <summary>
            /// The members after Unknown take 1 to 3 in order. FdDssGetLicenseID casts the raw
            /// value the same way, so unlisted numbers are not mapped to Unknown.
            /// </summary>
            Unknown = 0x0,
            Olympus,
            Philips,
            Grundig
        }
        /// <summary>
        /// プログレスバー表示デリゲード
        /// </summary>
        private int progressNotify_UpdateProgressEvent(string toFile,
                                                       string fromFile,
                                                       string remind,
                                                       string title,
                                                       int notify,
                                                       Boolean isEnd)
        {
            // The subscriber's return value is passed back to the ProgressNotification that raised
            // the callback.
            if (ProgressUpdateEvent != null)
            {
                return ProgressUpdateEvent(toFile, fromFile, remind, title, notify, isEnd);
            }
            return 0;
        }

        /// <summary>
        /// FdInitialize
        /// </summary>
        public FileDownloadSDKResult FdInitialize()
        {
            // Every Fd* method follows this pattern. A missing storage interface gives
            // FD_E_NO_INTERFACE, a COMException's ErrorCode becomes the result, and any other
            // exception becomes FD_E_FAIL.
            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                storageOperationInterface.FdInitialize();
            }
            catch (COMException exc)
            {
                // ErrorCode is an int HRESULT. Casting it to UInt32 in the default unchecked
                // context keeps its bits, so -1 becomes 0xFFFFFFFF before conversion to the result
                // enum, which may then be an unnamed value.
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdUninitialize
        /// </summary>
        public FileDownloadSDKResult FdUninitialize()
        {
            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                // This class keeps no initialization state of its own. The call is passed straight
                // to the interface, and its errors are mapped as in FdInitialize.
                storageOperationInterface.FdUninitialize();
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdSelectFile
        /// </summary>
        /// <param name="handle">ハンドル</param>
        /// <param name="path">パス </param>
        public FileDownloadSDKResult FdSelectFile(out UInt32 handle, String path)
        {
            // handle is 0 on every failing path. The value returned on success is the kind of
            // handle that the FdDss* getters, SaveAsWavFile and FdCloseHandle take.
            handle = 0;
            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                // The path is passed without any check in this method.
                handle = storageOperationInterface.FdSelectDssFile(path);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdCloseHandle
        /// </summary>
        /// <param name="handle">ハンドル</param>
        public FileDownloadSDKResult FdCloseHandle(UInt32 handle)
        {
            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                // Nothing in this class tracks open handles, so closing each selected handle is up
                // to the caller.
                storageOperationInterface.FdCloseHandle(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetEncryptStatus
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="encrypt">暗号化状態</param>
        public FileDownloadSDKResult FdDssGetEncryptStatus(UInt32 handle, out EncryptionStatus encrypt)
        {
            // Defaults such as NotEncrypted are left in place when the call fails, so check the
            // result code before trusting the out value.
            encrypt = EncryptionStatus.NotEncrypted;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                UInt32 e = storageOperationInterface.FdDssGetEncryptStatus(handle);
                // The raw number is cast straight to the enum without a range check.
                encrypt = (EncryptionStatus)(e);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }

            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetVerbalCommentStatus
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="verbalStatus">音声注釈のステータス</param>
        public FileDownloadSDKResult FdDssGetVerbalCommentStatus(UInt32 handle, out VerbalCommentStatus verbalStatus)
        {
            // NotIncluded is the value left when the call fails.
            verbalStatus = VerbalCommentStatus.NotIncluded;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                UInt32 e = storageOperationInterface.FdDssGetVerbalCommentStatus(handle);
                verbalStatus = (VerbalCommentStatus)(e);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssSetPassword
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="password">パスワード</param>
        public FileDownloadSDKResult FdDssSetPassword(UInt32 handle, String password)
        {
            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                // The password is forwarded without checks. Only an exception from the interface,
                // if any, decides the result.
                storageOperationInterface.FdDssSetPassword(handle, password);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetLicenseID
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="licenseID">ライセンスID</param>
        public FileDownloadSDKResult FdDssGetLicenseID(UInt32 handle, out LicenseID licenseID)
        {
            // Unknown is both the failure default and value 0, so the out value alone cannot tell
            // a failed call from a device value of 0.
            licenseID = LicenseID.Unknown;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                UInt32 e = storageOperationInterface.FdDssGetLicenseID(handle);
                licenseID = (LicenseID)(e);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetCompressionMode
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="compression">圧縮モード</param>
        public FileDownloadSDKResult FdDssGetCompressionMode(UInt32 handle, out CompressionMode compression)
        {
            compression = CompressionMode.Unknown;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                UInt32 mode = storageOperationInterface.FdDssGetCompressionMode(handle);
                // Device codes map in pairs: 0 or 1 gives SP, 2 or 3 LP, 4 or 5 mLP, and 6 or 7
                // QP. For example, 5 becomes mLP, while 8 or anything higher becomes Unknown and
                // still returns FD_S_OK.
                switch (mode)
                {
                    case 0:
                    case 1:
                        compression = CompressionMode.SP;
                        break;

                    case 2:
                    case 3:
                        compression = CompressionMode.LP;
                        break;

                    case 4:
                    case 5:
                        compression = CompressionMode.mLP;
                        break;

                    case 6:
                    case 7:
                        compression = CompressionMode.QP;
                        break;

                    default:
                        compression = CompressionMode.Unknown;
                        break;
                }
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetAuthorID
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="authorID">製造元ID</param>
        public FileDownloadSDKResult FdDssGetAuthorID(UInt32 handle, out String authorID)
        {
            // authorID is "" on failure. On success it is the interface's string as returned,
            // without the trimming GetAuthorID applies.
            authorID = "";

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                authorID = storageOperationInterface.FdDssGetAuthorID(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetJobNumber
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="number">ジョブ番号</param>
        public FileDownloadSDKResult FdDssGetJobNumber(UInt32 handle, out UInt32 number)
        {
            // 0 is the failure default here, unlike GetJobNumber, which uses UInt32.MaxValue.
            number = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                number = storageOperationInterface.FdDssGetJobNumber(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetStatusWord
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="statusWord">ステータス WORD</param>
        public FileDownloadSDKResult FdDssGetStatusWord(UInt32 handle, out StatusWord statusWord)
        {
            statusWord = StatusWord.NoStatus;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                UInt32 e = storageOperationInterface.FdDssGetStatusWord(handle);
                statusWord = (StatusWord)(e);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetRecStartDateTime
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="time">記録開始日時</param>
        public FileDownloadSDKResult FdDssGetRecStartDateTime(UInt32 handle, out DateTime time)
        {
            // DateTime.MinValue marks a failed read; the end-time getter below uses the same
            // default.
            time = DateTime.MinValue;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                time = storageOperationInterface.FdDssGetRecStartDateTime(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetRecEndDateTime
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="time">記録終了日時</param>
        public FileDownloadSDKResult FdDssGetRecEndDateTime(UInt32 handle, out DateTime time)
        {
            time = DateTime.MinValue;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                time = storageOperationInterface.FdDssGetRecEndDateTime(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetRecTimeLength
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="length">記録経過時間</param>
        public FileDownloadSDKResult FdDssGetRecTimeLength(UInt32 handle, out UInt32 length)
        {
            // length, like the other numeric getters, is returned in the interface's own units,
            // with no conversion.
            length = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                length = storageOperationInterface.FdDssGetRecTimeLength(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetPriorityLevel
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="level">優先度</param>
        public FileDownloadSDKResult FdDssGetPriorityLevel(UInt32 handle, out UInt32 level)
        {
            level = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                level = storageOperationInterface.FdDssGetPriorityLevel(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetTypistID
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="typistID">タイピストID</param>
        public FileDownloadSDKResult FdDssGetTypistID(UInt32 handle, out String typistID)
        {
            typistID = "";

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                typistID = storageOperationInterface.FdDssGetTypistID(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetObjectWord
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="objectWord">状態WORD</param>
        public FileDownloadSDKResult FdDssGetObjectWord(UInt32 handle, out ObjectWord objectWord)
        {
            objectWord = ObjectWord.Unknown;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                // Cast directly, so unlisted raw values become unnamed ObjectWord values.
                objectWord = (ObjectWord)storageOperationInterface.FdDssGetObjectWord(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetProcessWord
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="processWord">プロセスワード </param>
        public FileDownloadSDKResult FdDssGetProcessWord(UInt32 handle, out ProcessWord processWord)
        {
            processWord = ProcessWord.Unknown;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                processWord = (ProcessWord)storageOperationInterface.FdDssGetProcessWord(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetAttributeFlag
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="attributeFlag">属性フラグ</param>
        public FileDownloadSDKResult FdDssGetAttributeFlag(UInt32 handle, out AttributeFlag attributeFlag)
        {
            // Writable is the default on failure, so a failed call looks like a writable file
            // unless the result code is checked.
            attributeFlag = AttributeFlag.Writable;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                attributeFlag = (AttributeFlag)storageOperationInterface.FdDssGetAttributeFlag(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetIndexMarkCapacity
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="capacity">インデックスマーク数</param>
        public FileDownloadSDKResult FdDssGetIndexMarkCapacity(UInt32 handle, out UInt32 capacity)
        {
            // This capacity is the buffer size that FdDssGetIndexMarks passes to the interface.
            capacity = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                capacity = storageOperationInterface.FdDssGetIndexMarkCapacity(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetIndexMarks
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="indexmarks">インデックスマーク</param>
        public FileDownloadSDKResult FdDssGetIndexMarks(UInt32 handle, out UInt32[] indexmarks)
        {
            // The count starts at UInt32.MaxValue but is replaced by the interface's count before
            // use. indexmarks is an empty array on every path that fails before the copy.
            UInt32 indexmarksCount = 0xffffffff;
            indexmarks = new UInt32[0];

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }
            UInt32 capacity = 0;
            // The capacity is read first to size the request, and its failure code is returned
            // unchanged.
            FileDownloadSDKResult retRes = FdDssGetIndexMarkCapacity(handle, out capacity);
            if (retRes != FileDownloadSDKResult.FD_S_OK)
            {
                return retRes;
            }

            try
            {
                Object obj1;
                UInt32 _indexmarksCount = 0xffffffff;
                // The interface fills obj1 using capacity as the buffer size and reports the
                // number of entries actually used in _indexmarksCount.
                storageOperationInterface.FdDssGetIndexMarks(handle, out obj1, out _indexmarksCount, capacity);
                UInt32[] arryIndexmarks = new UInt32[capacity];
                // obj1 must be a UInt32 array; any other type throws InvalidCastException, which
                // becomes FD_E_FAIL.
                arryIndexmarks = (UInt32[])obj1;
                indexmarksCount = _indexmarksCount;

                indexmarks = new UInt32[indexmarksCount];
                // Only the first count entries are copied, so capacity 32 and count 3 give 3
                // marks. A count above the returned array's length makes Array.Copy throw,
                // returning FD_E_FAIL with indexmarks already sized to count but unfilled.
                Array.Copy(arryIndexmarks, indexmarks, indexmarksCount);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetQuality
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="quality">録音品質</param>
        public FileDownloadSDKResult FdDssGetQuality(UInt32 handle, out UInt32 quality)
        {
            quality = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                quality = storageOperationInterface.FdDssGetQuality(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetWorkTypeID
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="worktypeID">仕事種別</param>
        public FileDownloadSDKResult FdDssGetWorkTypeID(UInt32 handle, out String worktypeID)
        {
            worktypeID = "";

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                worktypeID = storageOperationInterface.FdDssGetWorkTypeID(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetOptionItemCapacity
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="capacity">オプションアイテム数</param>
        public FileDownloadSDKResult FdDssGetOptionItemCapacity(UInt32 handle, out UInt32 capacity)
        {
            capacity = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                capacity = storageOperationInterface.FdDssGetOptionItemCapacity(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetOptionItems
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="optionItems">オプションアイテム情報</param>
        public FileDownloadSDKResult FdDssGetOptionItems(UInt32 handle, out DssOptionItem[] optionItems)
        {
            UInt32 itemSectionCount = 0xffffffff;
            optionItems = new DssOptionItem[0];

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }
            UInt32 capacity = 0;
            // Same two-step read as for index marks: capacity first, then the item arrays.
            FileDownloadSDKResult retRes = FdDssGetOptionItemCapacity(handle, out capacity);
            if (retRes != FileDownloadSDKResult.FD_S_OK)
            {
                return retRes;
            }

            try
            {
                Object obj1;
                Object obj2;
                UInt32 _itemSectionCount = 0xffffffff;
                // Names and IDs come back as two parallel arrays, and entry cnt of each forms one
                // DssOptionItem.
                storageOperationInterface.FdDssGetOptionItems(handle, out obj1, out obj2, out _itemSectionCount, capacity);
                String[] arryNames = (String[])obj1;
                String[] arryIDs = (String[])obj2;
                itemSectionCount = _itemSectionCount;

                optionItems = new DssOptionItem[itemSectionCount];
                for (UInt32 cnt = 0; cnt < itemSectionCount; cnt++)
                {
                    // TrimEnd with an empty char array removes trailing whitespace. A null or
                    // missing entry throws and the call returns FD_E_FAIL, while optionItems keeps
                    // the array already allocated with only the earlier entries filled.
                    optionItems[cnt].name = ((string)arryNames[cnt]).TrimEnd(new char[0]);
                    optionItems[cnt].id = ((string)arryIDs[cnt]).TrimEnd(new char[0]);
                }
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetPriorityStatus
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="priority">優先状態</param>
        public FileDownloadSDKResult FdDssGetPriorityStatus(UInt32 handle, out PriorityStatus priority)
        {
            // Normal is the value left when the call fails.
            priority = PriorityStatus.Normal;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                priority = (PriorityStatus)storageOperationInterface.FdDssGetPriorityStatus(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetPlaybackPosition
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="playbackPosition">再生位置</param>
        public FileDownloadSDKResult FdDssGetPlaybackPosition(UInt32 handle, out UInt32 playbackPosition)
        {
            playbackPosition = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                playbackPosition = storageOperationInterface.FdDssGetPlaybackPosition(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetNotes
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="notes">メモ</param>
        public FileDownloadSDKResult FdDssGetNotes(UInt32 handle, out String notes)
        {
            notes = "";

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                notes = storageOperationInterface.FdDssGetNotes(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetVerbalCommentCapacity
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="capacity">音声注釈セクション数</param>
        public FileDownloadSDKResult FdDssGetVerbalCommentCapacity(UInt32 handle, out UInt32 capacity)
        {
            capacity = 0;

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                capacity = storageOperationInterface.FdDssGetVerbalCommentCapacity(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetVerbalComments
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="verbalComments">音声注釈</param>
        public FileDownloadSDKResult FdDssGetVerbalComments(UInt32 handle, out DssVerbalComment[] verbalComments)
        {
            UInt32 verbalCommentSectionCount = 0xffffffff;
            verbalComments = new DssVerbalComment[0];

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            UInt32 capacity = 0;
            // Capacity first, then the section arrays, as for index marks.
            FileDownloadSDKResult retRes = FdDssGetVerbalCommentCapacity(handle, out capacity);
            if (retRes != FileDownloadSDKResult.FD_S_OK)
            {
                return retRes;
            }

            try
            {
                Object obj1;
                Object obj2;
                UInt32 _verbalCommentSectionCount = 0xffffffff;
                storageOperationInterface.FdDssGetVerbalComments(handle, out obj1, out obj2, out _verbalCommentSectionCount, capacity);
                // Start and end times are parallel arrays. If either is shorter than the reported
                // count, indexing throws and the call returns FD_E_FAIL, with verbalComments
                // already sized and filled only up to that point.
                UInt32[] startTimes = (UInt32[])obj1;
                UInt32[] endTimes = (UInt32[])obj2;
                verbalCommentSectionCount = _verbalCommentSectionCount;

                verbalComments = new DssVerbalComment[verbalCommentSectionCount];
                for (UInt32 cnt = 0; cnt < verbalCommentSectionCount; cnt++)
                {
                    verbalComments[cnt].startTime = startTimes[cnt];
                    verbalComments[cnt].endTime = endTimes[cnt];
                }
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// FdDssGetSerialNumber
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="serialNumber">シリアル番号</param>
        public FileDownloadSDKResult FdDssGetSerialNumber(UInt32 handle, out String serialNumber)
        {
            serialNumber = "";

            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_NO_INTERFACE;
            }

            try
            {
                serialNumber = storageOperationInterface.FdDssGetSerialNumber(handle);
            }
            catch (COMException exc)
            {
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            return FileDownloadSDKResult.FD_S_OK;
        }

        /// <summary>
        /// SaveAsWavFile
        /// </summary>
        /// <param name="handle">DSSハンドル</param>
        /// <param name="newFileName1">新しいファイル名</param>
        /// <param name="newFileName2">音声注釈の新しいファイル名</param>
        /// <param name="newAudioFormat">認可音声フォーマット</param>
        /// <param name="failIfExists">ファイルフラグの存在に失敗</param>
        public FileDownloadSDKResult SaveAsWavFile(UInt32 handle,
            String newFileName1,
            String newFileName2,
            UInt32 newAudioFormat,
            UInt32 failIfExists)
        {
            #region "Interface"
            // Unlike the other Fd* methods, a missing interface here returns FD_E_FAIL, not
            // FD_E_NO_INTERFACE.
            if (storageOperationInterface == null)
            {
                return FileDownloadSDKResult.FD_E_FAIL;
            }
            #endregion

            // Each call gets a new ProgressNotification carrying the target file name and a fixed
            // title. Its callbacks reach ProgressUpdateEvent through
            // progressNotify_UpdateProgressEvent.
            ProgressNotification progressNotify = new ProgressNotification();
            progressNotify.ToFileName = newFileName1;
            progressNotify.Title = "SaveAsWavFile";
            progressNotify.UpdateProgressEvent += new ProgressNotification.UpdateProgressDelg(progressNotify_UpdateProgressEvent);

            try
            {
                // Only an exactly empty second name selects the single-file save. A null or
                // non-empty string selects the call that also takes newFileName2 for the verbal
                // comment.
                if (newFileName2 == "")
                {
                    storageOperationInterface.FdSaveAsWavFile(handle, newFileName1, newAudioFormat, failIfExists, progressNotify);
                }
                else
                {
                    storageOperationInterface.FdSaveAsWavFileAndSeparateVerbalComment(handle, newFileName1, newFileName2, newAudioFormat, failIfExists, progressNotify);
                }
            }
            catch (COMException exc)
            {
                // Both failure paths write the exception message to the debug log before
                // returning, which the other Fd* methods do not do.
                CNGlobal.DebugLog("FileDownloadSDKResult-COMException: " + exc.Message);
                return (FileDownloadSDKResult)(UInt32)(exc.ErrorCode);
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog("FileDownloadSDKResult: " + ex.Message);
                return FileDownloadSDKResult.FD_E_FAIL;
            }

            return FileDownloadSDKResult.FD_S_OK;
        }

        #endregion --- Public Methods (FileDownloadSDK) ---

        #region --- IDisposable Support ---
        /// <summary>
        /// Dispose can run more than once, because each field is nulled after release and later
        /// calls skip it. Afterwards the other methods return ErrorNoData, ErrorNoSupport or
        /// FD_E_NO_INTERFACE.
        /// </summary>
        public void Dispose()
        {
            if (odiDevClass != null)
            {
                // The ODIDevice is disposed before the storage and DVR interfaces are released.
                // The third constructor interface is not held by this class.
                odiDevClass.Dispose();
                odiDevClass = null;
            }

            if (storageOperationInterface != null)
            {
                // ReleaseComObject is called only for actual COM objects; managed implementations
                // of the interface are simply dropped.
                if (Marshal.IsComObject(storageOperationInterface)) Marshal.ReleaseComObject(storageOperationInterface);
                storageOperationInterface = null;
            }

            if (dvrInterface != null)
            {
                if (Marshal.IsComObject(dvrInterface)) Marshal.ReleaseComObject(dvrInterface);
                dvrInterface = null;
            }
        }
        #endregion --- IDisposable Support ---
    }
}
