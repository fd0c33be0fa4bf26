using System;
using System.Collections.Generic;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
    #region StorageOperation

    /// <summary>
    /// The class which provides function for accessing media.
    /// </summary>
    public class StorageOperation
    {
        /// <summary>The maximum number of volume</summary>
        public UInt32 maxVolume;
        /// <summary>List of loaded volume name</summary>
        public string[] volumeNameList;
        /// <summary>Usable formatting volume</summary>
        public UInt32 supportFormat;
        /// <summary>SD Card status</summary>
        public UInt32 cardStat;
    }
    #endregion

    #region DVRConfiguration
    /// <summary>
    /// DVR Confuguration
    /// </summary>
    public class DVRConfiguration
    {
        /// <summary>Folder Name List</summary>
        public string[] folderNameList;
        /// <summary>Date and Time</summary>
        public DateTime dateAndTime;
        /// <summary>Number of jobs that are generated</summary>
        public UInt32 jobNumber;
        /// <summary>Device user ID</summary>
        public string userID = "";
        /// <summary>Device Serial ID</summary>
        public string serialID = "";
        /// <summary>Download process</summary>
        public Byte downloadProgress;
    };
    #endregion
}
