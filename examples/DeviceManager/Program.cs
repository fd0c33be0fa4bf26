/*
 * Runs a console session against one recorder. It lists the devices and works on the first one,
 * reading and overwriting its author ID, first folder name and job number. It then prints every
 * folder and file on the volume with header text and converts the first file found to a WAV in the
 * output folder. It returns 0 only when the conversion succeeds, and 1 when there is no device, no
 * file, or the conversion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DeviceManagerSDK_Sample;
using FileDownloadSDK_Sample;

namespace DeviceManagerExample
{
    /// <summary>
    /// The DeviceManagerSDK_Sample library's jobs for a caller, one after the other.
    /// Usage: DeviceManagerExample.exe &lt;output folder for the WAV&gt;
    /// (the recorder's volume is the folder in OLYDVMGR_VOLUME).
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // Without an argument, the WAV file is written to the current directory.
            string outputFolder = args.Length > 0 ? args[0] : Environment.CurrentDirectory;

            // List the devices.
            Device[] devices;
            DeviceController.GetInstance().GetDeviceList(out devices);
            Console.WriteLine("Devices: " + devices.Length);
            if (devices.Length == 0)
            {
                return 1;
            }
            Device device = devices[0];
            string modelName;
            device.GetModelName(out modelName);
            Console.WriteLine("Model: " + modelName);

            // Read and set the author ID.
            string authorID;
            device.GetAuthorID(out authorID);
            Console.WriteLine("AuthorID: '" + authorID + "'");
            // Each Set is followed by a Get, so the printed value shows what the device reports
            // afterwards.
            Console.WriteLine("SetAuthorID(EXAMPLE): " + device.SetAuthorID("EXAMPLE"));
            device.GetAuthorID(out authorID);
            Console.WriteLine("AuthorID: '" + authorID + "'");

            // Read and set the folder names and the job number.
            string folderName;
            Console.WriteLine("GetFolderName(1): " + device.storageDev.GetFolderName(DeviceVoiceFolderNo.FOLDER_1, out folderName) + " '" + folderName + "'");
            Console.WriteLine("SetFolderName(1, Letters): " + device.storageDev.SetFolderName(DeviceVoiceFolderNo.FOLDER_1, "Letters"));
            device.storageDev.GetFolderName(DeviceVoiceFolderNo.FOLDER_1, out folderName);
            Console.WriteLine("GetFolderName(1): '" + folderName + "'");
            uint jobNumber;
            Console.WriteLine("GetJobNumber: " + device.storageDev.GetJobNumber(out jobNumber) + " " + jobNumber);
            Console.WriteLine("SetJobNumber(7): " + device.storageDev.SetJobNumber(7));
            device.storageDev.GetJobNumber(out jobNumber);
            Console.WriteLine("JobNumber: " + jobNumber);

            // List the folders and files of the volume with their header text (read through the
            // SDK's file download functions, which need FdInitialize first).
            device.storageDev.FdInitialize();
            FileOperation.FileOperation fileOperation = new FileOperation.FileOperation();
            string firstFolder = null, firstFile = null;
            foreach (string folder in fileOperation.GetFolderList(device))
            {
                foreach (string file in fileOperation.GetFileList(device, folder))
                {
                    Console.WriteLine(folder + "/" + file);
                    Console.WriteLine(fileOperation.GetFileInfo(device, folder, file));
                    // Only the first file of the first folder that has one is kept for conversion;
                    // the loops still list every file.
                    if (firstFile == null)
                    {
                        firstFolder = folder;
                        firstFile = file;
                    }
                }
            }
            if (firstFile == null)
            {
                return 1;
            }

            // Convert a file.
            uint handle;
            // FdSelectFile takes the device-side path built from the folder and file names and
            // gives the handle that SaveAsWavFileOperate reads from.
            FileDownloadSDKResult ret = device.storageDev.FdSelectFile(out handle, fileOperation.GetDeviceFilePath(device, firstFolder, firstFile));
            Console.WriteLine("FdSelectFile: " + ret);
            // For example, firstFile "DS0001.DS2" with output folder C:\out gives
            // C:\out\DS0001.wav.
            string wavFile = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(firstFile) + ".wav");
            bool converted = fileOperation.SaveAsWavFileOperate(device, handle, wavFile, "", 0, 0);
            // The handle is closed and the download functions are uninitialized whether or not the
            // conversion worked, since converted is only checked afterwards.
            device.storageDev.FdCloseHandle(handle);
            device.storageDev.FdUninitialize();
            Console.WriteLine("SaveAsWavFileOperate: " + converted + " " + wavFile);
            return converted ? 0 : 1;
        }
    }
}
