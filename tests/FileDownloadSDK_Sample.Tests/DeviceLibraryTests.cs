using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DeviceManagerSDK_Sample;
using Xunit;

namespace FileDownloadSDK_Sample.Tests
{
    /// <summary>The library's jobs for a caller, against the SDK stand-in's virtual recorder.</summary>
    public class DeviceLibraryTests : IDisposable
    {
        private TestFolder folder = new TestFolder(3 * 4096);
        private Device device;

        public DeviceLibraryTests()
        {
            Environment.SetEnvironmentVariable("OLYDVMGR_VOLUME", folder.Volume);
            CNGlobal.gRoot_Path = folder.Root.ToUpper() + Path.DirectorySeparatorChar;
            Device[] devices;
            DeviceController.GetInstance().GetDeviceList(out devices);
            Assert.Single(devices);
            device = devices[0];
            device.storageDev.FdInitialize();
        }

        public void Dispose()
        {
            device.storageDev.FdUninitialize();
            Environment.SetEnvironmentVariable("OLYDVMGR_VOLUME", null);
            CNGlobal.gRoot_Path = null;
            folder.Dispose();
        }

        [Fact]
        public void Settings_AuthorIdFolderNameAndJobNumber_AreSetOnTheDevice()
        {
            Assert.Equal(ResultCode.Success, device.SetAuthorID("DRJONES"));
            string authorID;
            device.storageDev.GetAuthorID(out authorID);
            Assert.Equal("DRJONES", authorID);

            string name;
            Assert.Equal(ResultCode.Success, device.storageDev.GetFolderName(DeviceVoiceFolderNo.FOLDER_1, out name));
            Assert.Equal("A", name);
            Assert.Equal(ResultCode.Success, device.storageDev.SetFolderName(DeviceVoiceFolderNo.FOLDER_1, " Letters "));
            device.storageDev.GetFolderName(DeviceVoiceFolderNo.FOLDER_1, out name);
            Assert.Equal("Letters", name);

            Assert.Equal(ResultCode.Success, device.storageDev.SetJobNumber(77));
            uint job;
            Assert.Equal(ResultCode.Success, device.storageDev.GetJobNumber(out job));
            Assert.Equal(77u, job);
        }

        [Fact]
        public void Settings_InvalidValues_AreRejected()
        {
            // More than 16 bytes, empty names, names over 16 characters and folders the recorder
            // does not have.
            Assert.Equal(ResultCode.ErrorInvalidArgument, device.SetAuthorID("ABCDEFGHIJKLMNOPQ"));
            Assert.Equal(ResultCode.ErrorInvalidArgument, device.storageDev.SetFolderName(DeviceVoiceFolderNo.FOLDER_1, "  "));
            Assert.Equal(ResultCode.ErrorOverData, device.storageDev.SetFolderName(DeviceVoiceFolderNo.FOLDER_1, "ABCDEFGHIJKLMNOPQ"));
            string name;
            Assert.Equal(ResultCode.ErrorInvalidArgument, device.storageDev.GetFolderName(DeviceVoiceFolderNo.FOLDER_2, out name));
        }

        [Fact]
        public void FileOperation_ListsFoldersFilesAndHeaderText()
        {
            FileOperation.FileOperation fileOperation = new FileOperation.FileOperation();
            Assert.Equal(new List<string> { "A" }, fileOperation.GetFolderList(device));
            Assert.Equal(new List<string> { "rec0001.dss" }, fileOperation.GetFileList(device, "A"));

            string text = fileOperation.GetFileInfo(device, "A", "rec0001.dss");
            Assert.Contains("AuthorID : JSMITH\r\n", text);
            Assert.Contains("JobNumber : 42\r\n", text);
            Assert.Contains("Length : 90000\r\n", text);
            Assert.Contains("Rec Start Time : 2025/3/14 , 9:30:0\r\n", text);
            Assert.Contains("[Not Encrypted]", text);
        }

        [Fact]
        public void SdkErrors_AreMappedToFileDownloadSDKResult()
        {
            string other = Path.Combine(folder.Root, "notes.dss");
            File.WriteAllText(other, "plain text, not a recording");
            uint handle;
            Assert.Equal(FileDownloadSDKResult.FD_E_FILE_INVALID_FORMAT, device.storageDev.FdSelectFile(out handle, other));
            Assert.Equal(FileDownloadSDKResult.FD_E_FILE_NOT_FOUND, device.storageDev.FdSelectFile(out handle, other + "x"));

            Assert.Equal(FileDownloadSDKResult.FD_S_OK, device.storageDev.FdSelectFile(out handle, folder.DssFile));
            string wav = Path.Combine(folder.Root, "exists.wav");
            File.WriteAllText(wav, "");
            Assert.Equal(FileDownloadSDKResult.FD_E_FILE_ALREADY_EXISTS, device.storageDev.SaveAsWavFile(handle, wav, "", 0, 1));
            device.storageDev.FdCloseHandle(handle);
            Assert.Equal(FileDownloadSDKResult.FD_E_FILE_INVALID_HANDLE, device.storageDev.SaveAsWavFile(handle, wav, "", 0, 0));
        }

        private List<int> progress = new List<int>();

        /// <summary>Subscribed ahead of the dialog's own handler: presses Cancel once the dialog is open.</summary>
        private int PressCancel(string toFile, string fromFile, string remaining, string title, int notify, bool isEnd)
        {
            progress.Add(notify);
            foreach (Form form in Application.OpenForms)
            {
                ProgressForm dialog = form as ProgressForm;
                if (dialog != null)
                {
                    dialog.cancelButton.PerformClick();
                }
            }
            return 0;
        }

        [Fact]
        public void Conversion_ShowsProgressAndCancelStopsIt()
        {
            FileOperation.FileOperation fileOperation = new FileOperation.FileOperation();
            uint handle;
            device.storageDev.FdSelectFile(out handle, folder.DssFile);
            string wav = Path.Combine(folder.Root, "cancel.wav");
            StorageDevice.ProgressUpdateDlg pressCancel = new StorageDevice.ProgressUpdateDlg(PressCancel);
            device.storageDev.ProgressUpdateEvent += pressCancel;
            try
            {
                Assert.False(fileOperation.SaveAsWavFileOperate(device, handle, wav, "", 0, 0));
            }
            finally
            {
                device.storageDev.ProgressUpdateEvent -= pressCancel;
                device.storageDev.FdCloseHandle(handle);
            }
            // The dialog opened at the first step (33 %) and was cancelled at the second.
            Assert.Equal(new List<int> { 33, 66 }, progress);
            Assert.False(File.Exists(wav));
            Assert.Contains("The operation has been cancelled!", folder.LogText());
        }

        [Fact]
        public void Program_CancelInProgressDialog_EndsWithCode2()
        {
            string wav = Path.Combine(folder.Root, "cancel.wav");
            string currentDirectory = Environment.CurrentDirectory;
            StorageDevice.ProgressUpdateDlg pressCancel = new StorageDevice.ProgressUpdateDlg(PressCancel);
            device.storageDev.ProgressUpdateEvent += pressCancel;
            try
            {
                Environment.CurrentDirectory = folder.Bin;
                Application.Run(new TelbeTix(new string[] { "/INPUT=" + folder.DssFile, "/OUTPUT=" + wav }));
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                device.storageDev.ProgressUpdateEvent -= pressCancel;
            }
            Assert.Equal(CNResult.ERROR_CANCELLED, CNGlobal.gExitCode);
            Assert.False(File.Exists(wav));
            Assert.Contains("2 - User Canceled successfully.", folder.LogText());
        }
    }
}
