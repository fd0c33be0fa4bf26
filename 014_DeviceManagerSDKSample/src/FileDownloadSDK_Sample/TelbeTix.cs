/*
 * Runs one conversion as a form with no taskbar entry: the Load handler parses the arguments,
 * picks the first listed device that has a storage interface, opens the input there and has
 * FileOperation save it as WAV, then stores a CNResult code and closes the form. ConvertFile
 * reports each failure by returning its code, and the progress handler records whether the dialog
 * was cancelled, which decides the code when the save fails.
 */
using System;
using System.Windows.Forms;
using DeviceManagerSDK_Sample;

namespace FileDownloadSDK_Sample
{
    /// <summary>
    /// Batch form: converts one dictation file (.dss/.ds2) to WAV through the SDK's virtual device,
    /// logs the result and closes with it in CNGlobal.gExitCode.
    /// Arguments: /INPUT=&lt;dictation file&gt; /OUTPUT=&lt;wav file&gt;
    /// </summary>
    public class TelbeTix : Form
    {
        private string[] args;
        private bool canceled = false;

        public TelbeTix(string[] args)
        {
            this.args = args;
            this.Text = "TelbeTix";
            this.ShowInTaskbar = false;
            // The work starts from Load rather than the constructor, so it runs when the form is
            // first shown and can close the form when done.
            this.Load += new EventHandler(this.TelbeTix_Load);
        }

        private void TelbeTix_Load(object sender, EventArgs e)
        {
            CNGlobal.InitializeEnvironmentVariables();

            // If ConvertFile throws, result keeps this value: the exception message is logged,
            // then ERROR_UNKNOWN is logged and stored.
            int result = CNResult.ERROR_UNKNOWN;
            try
            {
                result = ConvertFile();
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog("TelbeTix: " + ex.Message);
            }

            CNGlobal.DebugLog(CNResult.ToString(result));
            CNGlobal.gExitCode = result;
            this.Close();
        }

        private int ConvertFile()
        {
            if (args == null || args.Length == 0)
            {
                return CNResult.ERROR_ARGUMENTS_ZERO;
            }

            string inputFile = "";
            string outputFile = "";
            for (int i = 0; i < args.Length; i++)
            {
                // Matching is case-insensitive, so /input=a.dss counts; a repeated switch keeps
                // its last value, and any other argument, a bare path included, ends the run with
                // ERROR_ARGUMNETS_INVALID.
                if (args[i].ToUpper().StartsWith(@"/INPUT="))
                    inputFile = CNGlobal.GetPiece(args[i]);
                else if (args[i].ToUpper().StartsWith(@"/OUTPUT="))
                    outputFile = CNGlobal.GetPiece(args[i]);
                else
                {
                    CNGlobal.DebugLog("Unknown argument: " + args[i]);
                    return CNResult.ERROR_ARGUMNETS_INVALID;
                }
            }
            if (inputFile == "" || outputFile == "")
            {
                return CNResult.ERROR_ARGUMENTS_INCORRECT_NUMBER;
            }

            DeviceController controller = null;
            try
            {
                controller = DeviceController.GetInstance();
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog("DeviceController: " + ex.Message);
                return CNResult.ERROR_VIRTUAL_DEVICE;
            }

            Device[] deviceList;
            controller.GetDeviceList(out deviceList);
            Device virtualDevice = null;
            // The first device in the list that has a storage interface is used; if there is none
            // the result is ERROR_VIRTUAL_IS_NULL.
            foreach (Device device in deviceList)
            {
                if (device.storageDev != null)
                {
                    virtualDevice = device;
                    break;
                }
            }
            if (virtualDevice == null)
            {
                return CNResult.ERROR_VIRTUAL_IS_NULL;
            }

            FileOperation.FileOperation fileOperation = new FileOperation.FileOperation();
            FileDownloadSDKResult retFD = virtualDevice.storageDev.FdInitialize();
            uint handle = 0;
            if (retFD == FileDownloadSDKResult.FD_S_OK)
            {
                retFD = virtualDevice.storageDev.FdSelectFile(out handle, inputFile);
            }
            // Reached when either FdInitialize or FdSelectFile failed; FdUninitialize is called in
            // both cases before ERROR_DS2_SDK_ERROR is returned.
            if (retFD != FileDownloadSDKResult.FD_S_OK)
            {
                CNGlobal.DebugLog("Error.FdSelectFile: " + inputFile + fileOperation.GetErrorMessage(retFD));
                virtualDevice.storageDev.FdUninitialize();
                return CNResult.ERROR_DS2_SDK_ERROR;
            }

            // The handler is attached only around the save, so canceled reflects this conversion,
            // and it is detached before the handle is closed and the SDK uninitialised.
            virtualDevice.storageDev.ProgressUpdateEvent += new StorageDevice.ProgressUpdateDlg(this.storageDev_ProgressUpdateEvent);
            bool converted = fileOperation.SaveAsWavFileOperate(virtualDevice, handle, outputFile, "", 0, 0);
            virtualDevice.storageDev.ProgressUpdateEvent -= new StorageDevice.ProgressUpdateDlg(this.storageDev_ProgressUpdateEvent);
            virtualDevice.storageDev.FdCloseHandle(handle);
            virtualDevice.storageDev.FdUninitialize();

            if (converted)
            {
                return CNResult.ERROR_SUCCESS;
            }
            // A failed save counts as cancelled only if the progress handler saw the dialog's
            // Cancel; otherwise it is a conversion error.
            return canceled ? CNResult.ERROR_CANCELLED : CNResult.ERROR_CONVERTING_AUDIO;
        }

        /// <summary>
        /// Runs before FileOperation's own handler, which shows the progress dialog; notes whether
        /// its Cancel was pressed.
        /// </summary>
        private int storageDev_ProgressUpdateEvent(string toFile, string fromFile, string Remaining, string title, int notify, bool isEnd)
        {
            // Lets a Cancel click on the dialog arrive before it is checked.
            Application.DoEvents();
            // Any open ProgressForm whose DialogResult is Cancel sets the flag; it is never
            // cleared, so one cancel during the run sticks.
            foreach (Form form in Application.OpenForms)
            {
                if (form is ProgressForm && form.DialogResult == DialogResult.Cancel)
                {
                    canceled = true;
                }
            }
            return 0;
        }
    }
}
