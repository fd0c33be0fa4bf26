/*
 * Exercises the device library in-process: the constructor takes the single device the controller
 * lists, initializes its storage and points the library at a TestFolder through OLYDVMGR_VOLUME
 * and CNGlobal.gRoot_Path; Dispose undoes each of these. The settings tests round-trip author ID,
 * folder name and job number and check the result codes for bad values. The file tests read the
 * folder, file list and header text of the rec0001.dss that TestFolder writes. The cancel test
 * runs the TelbeTix form on that file while a progress handler presses Cancel.
 */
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
        private TestFolder folder;
        private Device device;

        public DeviceLibraryTests()
        {
            Device[] devices;
            DeviceController.GetInstance().GetDeviceList(out devices);
            Assert.Single(devices);
            device = devices[0];
            device.storageDev.FdInitialize();
            // Made after the device, so no folder is left behind when there is none.
            folder = new TestFolder(3 * 4096);
            Environment.SetEnvironmentVariable("OLYDVMGR_VOLUME", folder.Volume);
            CNGlobal.gRoot_Path = folder.Root + Path.DirectorySeparatorChar;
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
            // Surrounding spaces are trimmed: " Letters " is stored as Letters.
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
            // A name of only spaces is empty once trimmed and gives ErrorInvalidArgument, while a
            // 17-character name gives ErrorOverData instead.
            Assert.Equal(ResultCode.ErrorInvalidArgument, device.storageDev.SetFolderName(DeviceVoiceFolderNo.FOLDER_1, "  "));
            Assert.Equal(ResultCode.ErrorOverData, device.storageDev.SetFolderName(DeviceVoiceFolderNo.FOLDER_1, "ABCDEFGHIJKLMNOPQ"));
            string name;
            // FOLDER_2 is rejected because the recorder's only folder is A.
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
            // The job field 00000042 that TestFolder.Dss writes is shown without its leading
            // zeros.
            Assert.Contains("JobNumber : 42\r\n", text);
            Assert.Contains("Length : 90000\r\n", text);
            Assert.Contains("Rec Start Time : 2025/3/14 , 9:30:0\r\n", text);
            Assert.Contains("[Not Encrypted]", text);
        }

        /// <summary>
        /// The notify values PressCancel has seen, in order, for the cancel test to compare.
        /// </summary>
        private List<int> progress = new List<int>();

        /// <summary>Subscribed ahead of the dialog's own handler: presses Cancel once the dialog is open.</summary>
        private int PressCancel(string toFile, string fromFile, string remaining, string title, int notify, bool isEnd)
        {
            progress.Add(notify);
            // Each open ProgressForm gets a Cancel click; before the dialog exists the loop finds
            // none, and the call only records the step.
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
        public void Program_CancelInProgressDialog_EndsWithCode2()
        {
            string wav = Path.Combine(folder.Root, "cancel.wav");
            string currentDirectory = Environment.CurrentDirectory;
            StorageDevice.ProgressUpdateDlg pressCancel = new StorageDevice.ProgressUpdateDlg(PressCancel);
            device.storageDev.ProgressUpdateEvent += pressCancel;
            try
            {
                // The program expects to run from BIN under the root; the finally restores the old
                // folder and removes the handler even if the run throws.
                Environment.CurrentDirectory = folder.Bin;
                // Application.Run returns once the form closes, so the outcome is read from
                // CNGlobal.gExitCode rather than a process exit code.
                Application.Run(new TelbeTix(new string[] { "/INPUT=" + folder.DssFile, "/OUTPUT=" + wav }));
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                device.storageDev.ProgressUpdateEvent -= pressCancel;
            }
            // The dialog opened at the first step (33 %) and was cancelled at the second.
            Assert.Equal(new List<int> { 33, 66 }, progress);
            Assert.Equal(CNResult.ERROR_CANCELLED, CNGlobal.gExitCode);
            Assert.False(File.Exists(wav));
            Assert.Contains("The operation has been cancelled!", folder.LogText());
            Assert.Contains("2 - User Canceled successfully.", folder.LogText());
        }
    }
}
