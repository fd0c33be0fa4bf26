/*
 * Keeps one list of connected devices for the process. The list is filled once by enumerating the
 * COM device manager, then kept current by its connect, disconnect and setting-change callbacks.
 * The nested notification sink receives those callbacks, decodes their parameters and uses
 * Control.Invoke to run the matching Process method on the thread that built the controller. Each
 * Process method finds the Device by handle, then updates, adds or removes it. It raises
 * DeviceConnectionNotify only after StartDeviceNotify has run, and that call first replays every
 * listed device as an added connection. Dispose disposes every Device, unregisters the sink and
 * releases the COM objects.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using olydvmgr;

namespace DeviceManagerSDK_Sample
{
    public class DeviceController :IDisposable
    {
        /// <summary>
        /// Event IDs arriving as param1 of OnDeviceNotify; only DeviceConnect, DeviceDisConnect and
        /// DeviceSettingChange are handled there.
        /// </summary>
        private enum DeviceEventID
        {
            DeviceNotifyStart = 0x06BC,
            DeviceConnect = 0x06BD,
            DeviceDisConnect = 0x06BE,
            DeviceSettingChange = 0x06C1,
        }

        /// <summary>
        /// COM callback sink registered through Advise; it turns raw notifications into typed
        /// events and marshals them onto the thread that constructed it.
        /// </summary>
        private class DeviceNotifyInfo : IOLDMDeviceNotification
        {
            public delegate void DelegateAddConnectDevice(uint deviceHandle, DeviceController.EventDeviceType deviceType);

            public delegate void DelegateDisConnectDevice(uint deviceHandle, DeviceController.EventDeviceType deviceType);

            public delegate void DelegateChangeDeviceSetting(uint deviceHandle, DeviceSettingChangeLargeItem changeLargeItem, UInt16 changeSmallItem);

            public event DelegateAddConnectDevice AddConnectDevice;

            public event DelegateDisConnectDevice DisConnectDevice;

            public event DelegateChangeDeviceSetting ChangeDeviceSetting;
            
            /// <summary>
            /// Hidden control used only for its window handle, so Invoke can marshal callbacks back
            /// to the creating thread.
            /// </summary>
            private Control invokeControl;
            public DeviceNotifyInfo()
            {
                this.invokeControl = new Control();
                // CreateControl creates the handle now, on the constructing thread; Invoke needs
                // an existing handle and throws without one.
                this.invokeControl.CreateControl();
            }

            #region IOLDMDeviceNotification メンバ

            void IOLDMDeviceNotification.OnDeviceErrorNotify(uint Param1, uint Param2, uint Param3)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            /// <summary>
            /// param1 selects the event, param2 is the device handle and param3 is either the
            /// EventDeviceType or a packed setting-change code; any other param1 value is ignored.
            /// </summary>
            void IOLDMDeviceNotification.OnDeviceNotify(uint param1, uint param2, uint param3)
            {
                // デバイスイベント通知
                if (param1 == (uint)DeviceEventID.DeviceConnect)
                {
                    if ((this.AddConnectDevice != null)&&(this.invokeControl != null))
                    {
                        try
                        {
                            // Invoke is synchronous, so the sink waits until the handler finishes
                            // on the owning thread; any exception, including one thrown by the
                            // handler, is swallowed by the empty catch.
                            this.invokeControl.Invoke((MethodInvoker)delegate
                            {
                                this.AddConnectDevice(param2, (DeviceController.EventDeviceType)param3); ;
                            });
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (param1 == (uint)DeviceEventID.DeviceDisConnect)
                {
                    if ((this.DisConnectDevice != null) && (this.invokeControl != null))
                    {
                        try
                        {
                            this.invokeControl.Invoke((MethodInvoker)delegate
                            {
                                this.DisConnectDevice(param2, (DeviceController.EventDeviceType)param3);
                            });

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (param1 == (uint)DeviceEventID.DeviceSettingChange)
                {
                    if ((this.ChangeDeviceSetting != null) && (this.invokeControl != null))
                    {
                        // param3 packs two 16-bit items: for example 0x00030005 gives large item 3
                        // and small item 5.
                        UInt16 large = (UInt16)((param3 & 0xFFFF0000) >> 16);
                        DeviceSettingChangeLargeItem changeItem = (DeviceSettingChangeLargeItem)large;
                        UInt16 small = (UInt16)(param3 & 0x0000FFFF);
                        try
                        {
                            this.invokeControl.Invoke((MethodInvoker)delegate
                            {                         
                                this.ChangeDeviceSetting(param2,changeItem,small);
                            });
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            void IOLDMDeviceNotification.OnDeviceNotifyString(uint Param1, uint Param2, string Param3)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion
        }
        
        /// <summary>
        /// Handler type for DeviceConnectionNotify; Sender is always the controller itself.
        /// </summary>
        public delegate void DelegateDeviceConnectionNotify(Object Sender, DeviceConnectEventArgs e);

        public enum DeviceConnectEvent
        {
            EventAddConnection = 1,
            EventDisConnection = 2,
            EventComposite = 3,     // イベント合成切り替え中（ODIデバイス切り替え中等)
        }

        public enum EventDeviceType
        {
            StorageDevice = 1,
            HidDevice = 2
        }

        /// <summary>
        /// Event data naming what happened and the Device it concerns; for EventDisConnection that
        /// Device is disposed as soon as the event returns.
        /// </summary>
        public class DeviceConnectEventArgs : EventArgs
        {
            private DeviceConnectEvent myEvent;
            private Device eventDevice;

            public DeviceConnectEventArgs(DeviceConnectEvent DevEvent, Device dev)
            {
                this.myEvent = DevEvent;
                this.eventDevice = dev;
            }

            public DeviceConnectEvent connectEvent
            {
                get { return this.myEvent; }
            }
            public Device targetDevice
            {
                get { return this.eventDevice; }
            }
        }
        /// <summary>
        /// Raised by StartDeviceNotify and, once it has run, by the Process methods.
        /// </summary>
        public event DelegateDeviceConnectionNotify DeviceConnectionNotify;

        public const int WM_USER = 0x0400;

        /// <summary>
        /// Lazily created single instance returned by GetInstance.
        /// </summary>
        private static DeviceController devControllerInstance = null;
        
        private IOLDeviceManager deviceManager;
        private DeviceNotifyInfo deviceNotify = null;
        private List<Device> connectDeviceList;
        /// <summary>
        /// Enumerator filled by EnumDevices and held until ReleaseProcess releases it.
        /// </summary>
        private COLDMEnumDevice enumDev = null;
        /// <summary>
        /// Registration cookie from Advise; ReleaseProcess calls Unadvise only while it is
        /// non-zero.
        /// </summary>
        private uint cookieAdvise = 0;
        /// <summary>
        /// Set once by StartDeviceNotify; while false, the Process methods update the list without
        /// raising any event.
        /// </summary>
        private bool startEvent = false;

        /// <summary>
        /// The first call constructs the controller, which enumerates devices and registers for
        /// callbacks; that calling thread becomes the one callbacks are marshalled to.
        /// </summary>
        public static DeviceController GetInstance()
        {
            if (devControllerInstance == null)
            {
                devControllerInstance = new DeviceController();
            }
            return devControllerInstance;
        }
        
        /// <summary>
        /// Finalizer falls back on Dispose; a second call finds the list empty and the COM fields
        /// null, so it does nothing more.
        /// </summary>
        ~DeviceController()
        {
             Dispose();
        }
        
        /// <summary>
        /// Releases in order the enumerator, the sink registration and then the manager, nulling
        /// each field so a later call skips it.
        /// </summary>
        private void ReleaseProcess()
        {
            if (enumDev != null)
            {
                // IsComObject guards ReleaseComObject, which throws for objects that are not
                // runtime callable wrappers.
                if (System.Runtime.InteropServices.Marshal.IsComObject(enumDev)) System.Runtime.InteropServices.Marshal.ReleaseComObject(enumDev);
                enumDev = null;
            }

            // コールバック管理を削除
            if (deviceManager != null)
            {
                if (deviceNotify != null && cookieAdvise != 0)
                {
                    // An Unadvise failure is only traced; the manager is released regardless.
                    try
                    {
                        deviceManager.Unadvise(cookieAdvise);

                    }
                    catch (Exception)
                    {
                        Trace.WriteLine("ERR! : Device Controller Unadvise");
                    }
                }
                
                if (System.Runtime.InteropServices.Marshal.IsComObject(deviceManager)) System.Runtime.InteropServices.Marshal.ReleaseComObject(deviceManager);
                deviceManager = null;
            }
        }


        //
        // 接続デバイスの操作
        //
        public void GetDeviceList(out Device[] deviceList)
        {
            // Returns a snapshot array: later adds and removals change the list, not this array,
            // though the Device objects themselves are shared.
            deviceList = this.connectDeviceList.ToArray();
        }

        //
        // 接続デバイスの通知
        //
        public void StartDeviceNotify()
        {
            // Only the first call has any effect; later calls return without replaying.
            if (this.startEvent)
            {
                return;
            }

            this.startEvent = true;
            // If nobody has subscribed yet, startEvent is still set but nothing is replayed, so
            // devices already listed are not announced to later subscribers.
            if (this.DeviceConnectionNotify != null)
            {
                for (int i = 0; i < this.connectDeviceList.Count; i++)
                {
                    DeviceConnectEventArgs ae = new DeviceConnectEventArgs(DeviceConnectEvent.EventAddConnection, this.connectDeviceList[i]);
                    DeviceConnectionNotify(this, ae);
                }
            }
        }

        /// <summary>
        /// Handles a connect callback. A known handle means the same device came back: its Device
        /// is refreshed and EventComposite raised. Otherwise a listed device in mode change with
        /// the same vendor and HID product ID silently takes the new COLDMDevice. Failing that, a
        /// new Device is added and EventAddConnection raised.
        /// </summary>
        public void ProcessAddconnectDevice(uint deviceHandle, EventDeviceType deviceType)
        {
            DeviceConnectEventArgs e = null;
            Device foundDevice = null;
            COLDMDevice newDevice = null;

            // After ReleaseProcess the manager is null, so late callbacks are dropped.
            if (deviceManager == null)
            {
                return;
            }

            // 接続したデバイスの取得
            try
            {
                // Failing to get the device, by exception or a null result, drops the event and
                // leaves the list unchanged.
                deviceManager.GetDevice(deviceHandle, ref newDevice);
                if (newDevice == null)
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;             
            }
            
            bool isFindDevice = this.FindDeviceClass(deviceHandle, out foundDevice);
            // 既に取得しているデバイスイベントである
            if (isFindDevice)
            {
                Trace.WriteLine("Find Same Device.");
                // The existing Device object is kept and given the fresh COLDMDevice, so handlers
                // keep seeing the same instance.
                foundDevice.ResetDeviceInfo(newDevice);
                if (this.startEvent && this.DeviceConnectionNotify != null)
                {
                    e = new DeviceConnectEventArgs(DeviceConnectEvent.EventComposite, foundDevice);
                    DeviceConnectionNotify(this, e);
                }
            }
            else
            {
                // No match by handle: a device that was changing mode may have reconnected under a
                // new handle.
                isFindDevice = FindModeChangeDevice(newDevice, out foundDevice);
                if (isFindDevice)
                {
                    Trace.WriteLine("Find Match Changing Device.");
                    foundDevice.ResetDeviceInfo(newDevice);
                    // 通知はしない
                }
                else
                {
                    Trace.WriteLine("New Device.");
                    Device addDevice = new Device(newDevice);
                    this.connectDeviceList.Add(addDevice);

                    if (this.startEvent && this.DeviceConnectionNotify != null)
                    {
                        e = new DeviceConnectEventArgs(DeviceConnectEvent.EventAddConnection, addDevice);
                        DeviceConnectionNotify(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a disconnect callback; handles not in the list are ignored. If GetMode fails, or
        /// the special case below does not apply, EventDisConnection is raised and then the Device
        /// is removed and disposed.
        /// </summary>
        public void ProcessDisConnectDevice(uint deviceHandle, EventDeviceType deviceType)
        {
            DeviceConnectEventArgs e = null;
            Device foundDevice = null;
            
            // 切断したデバイスが管理中デバイスか調査
            bool isFindDevice = this.FindDeviceClass(deviceHandle, out foundDevice);
            if (!isFindDevice)
            {
                Trace.WriteLine("No Find Match Device");
                return;
            }

            // HIDデバイスでは、以前の状態を保存し次のイベントの指針にする
           // DV 初期化のため切断するケースでは、イベントを削除しない。
            uint mode;
            ResultCode result = foundDevice.GetMode(out mode);
            if (result == ResultCode.Success)
            {

                // This mode-change branch only traces and does not alter what follows.
                if ((mode & (uint)DeviceMode.ModeChange) > 0)
                {
                    Trace.WriteLine("DisConnect Device is Mode Change Device");
                    if (((mode & (uint)DeviceMode.MSC) > 0) &&
                            (deviceType == EventDeviceType.HidDevice))
                    {
                        Trace.WriteLine("DisConnect Device is Audio Device");

                    }
                }


                // Example: a device whose mode has the HID bit gets a StorageDevice disconnect;
                // only its storage information is dropped, and it stays listed with no event
                // raised.
                if (((mode & (uint)DeviceMode.HID) > 0) &&
                    (deviceType == EventDeviceType.StorageDevice))
                {
                    Trace.WriteLine("DisConnect Device is Now Support HID And DisConnect Storage");
                    foundDevice.DeleteStorageInformation();

                    return;
                }
            }

            // イベント実行
            if (this.startEvent && this.DeviceConnectionNotify != null)
            {
                // Raised before removal and Dispose, so handlers can still query the device.
                e = new DeviceConnectEventArgs(DeviceConnectEvent.EventDisConnection, foundDevice);
                DeviceConnectionNotify(this, e);
            }

             uint supportMode = 0;
            result = foundDevice.GetSupportMode(out supportMode);
            // Removed by reference and then disposed; arrays handed out earlier by GetDeviceList
            // still hold this now-disposed Device.
            this.connectDeviceList.Remove(foundDevice);
            foundDevice.Dispose();
        }

        /// <summary>
        /// Forwards a decoded setting change to the matching Device; unknown handles are ignored.
        /// </summary>
        public void ProcessChangeDeviceSetting(uint deviceHandle, DeviceSettingChangeLargeItem changeLargeItem, UInt16 changeSmallItem)
        {
            Device foundDevice;
            bool isFindDevice = this.FindDeviceClass(deviceHandle, out foundDevice);
            if (!isFindDevice)
            {
                return;
            }

            foundDevice.NotificationChangeDeviceSetting(changeLargeItem, changeSmallItem);
        }

        /// <summary>
        /// Scans every entry without stopping early, so if two entries share a handle the last one
        /// wins; with no match it returns false and devClass is null.
        /// </summary>
        public bool FindDeviceClass(uint DeviceHandle, out Device devClass)
        {
            bool isFindDevice = false;
            devClass = null;
            for (int i = 0; i < this.connectDeviceList.Count; i++)
            {
                if (DeviceHandle == this.connectDeviceList[i].GetDeviceHandle())
                {
                    devClass = this.connectDeviceList[i];
                    isFindDevice = true;
                }
            }
            return isFindDevice;
        }

        /// <summary>
        /// Matches a freshly connected DVR against listed devices that are in mode change. The key
        /// is vendor ID plus HID product ID, read through GetODIHIDProductID in HID or HIDTX mode
        /// and from ProductID otherwise. The first listed entry with the ModeChange bit and the
        /// same pair wins.
        /// </summary>
        public bool FindModeChangeDevice(IOLDMDevice dmDevice, out Device devClass)
        {
            devClass = null;
            bool isFindDevice = false;
            // Devices of any other type never match.
            if (dmDevice.DeviceType != (uint)DeviceType.DVR)
            {
                return false;
            }

            uint a_VenderID = 0;
            uint a_HIDProductID = 0;

            a_VenderID = dmDevice.VenderID;
            bool isGetODIHIDProduct;
            if ((dmDevice.Mode == (uint)DeviceMode.HID) || (dmDevice.Mode == (uint)DeviceMode.HIDTX))
            {
                isGetODIHIDProduct = GetODIHIDProductID(dmDevice, out a_HIDProductID);
                if (isGetODIHIDProduct == false)
                {
                    Trace.WriteLine("Failed Get ODI Information.");
                    // Without the sub product ID there is no match, so the caller treats the
                    // device as new.
                    return false;
                }
            }
            else
            {
                a_HIDProductID = dmDevice.ProductID;
            }
            string com = "NEW VenderID:" + a_VenderID.ToString() + "HIDProductID:" + a_HIDProductID.ToString();
            Trace.WriteLine(com);            

            for (int i = 0; i < this.connectDeviceList.Count; i++)
            {
                uint modeValue = 0;
                this.connectDeviceList[i].GetMode(out modeValue);
                if ((modeValue & (uint)DeviceMode.ModeChange) > 0)
                {
                    Trace.WriteLine("Find ModeChanging Device.");
                    uint tmpVenderID = this.connectDeviceList[i].GetVenderID();
                    uint tmpHIDProductID = this.connectDeviceList[i].GetODIHIDProductID();
                    Trace.WriteLine("VenderID:" + tmpVenderID.ToString() + "HIDProductID:" + tmpHIDProductID.ToString());                  
                    
                    if ((a_VenderID == tmpVenderID) && (a_HIDProductID == tmpHIDProductID))
                    {
                        Trace.WriteLine("Success Matching Device.");
                        devClass = this.connectDeviceList[i];
                         isFindDevice = true;
                        break;
                    }
                }
            }
            return isFindDevice;
        }

        /// <summary>
        /// Walks a chain of COM interfaces: the DVR configuration from the device, its device-info
        /// object, then the recorder core info, whose ProductIDSub is returned. Any null pointer,
        /// null object or exception along the way yields false with hidProductID 0.
        /// </summary>
        private bool GetODIHIDProductID(IOLDMDevice dmDevice, out uint hidProductID)
        {
            hidProductID = 0;
            if (dmDevice.DeviceType != (uint)DeviceType.DVR)
            {
                return false;
            }

            try
            {
                IntPtr ptr;
                IOLDMDVRConfiguration config = null;
                dmDevice.QueryFunctionInterface(ref DeviceManagerID.IID_IOLDMDVRConfiguration,out ptr);
                if (ptr == IntPtr.Zero)
                {
                    return false;
                }
                // GetObjectForIUnknown wraps the raw interface pointer in a runtime callable
                // wrapper so it can be cast.
                config = (IOLDMDVRConfiguration)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(ptr);
                if (config == null)
                {
                    return false;
                }

                IOLDMOlympusDeviceInfo odiInfo = null;
                config.QueryOlympusDeviceInfo(out odiInfo);
                if (odiInfo == null)
                {
                    return false;
                }

                IOLDMRecorderCoreInfo coreInfo = null;
                odiInfo.QueryODIInterface(ref DeviceManagerID.IID_IOLDMRecorderCoreInfo,out ptr);
                if (ptr == IntPtr.Zero)
                {
                    return false;
                }
                coreInfo = (IOLDMRecorderCoreInfo)System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(ptr);
                if (coreInfo == null)
                {
                    return false;
                }
                hidProductID = coreInfo.ProductIDSub;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Private, so GetInstance is the only way to obtain a controller.
        /// </summary>
        private DeviceController()
        {
            this.deviceManager = new COLDeviceManagerClass();
            this.connectDeviceList = new List<Device>();
            if ((this.enumDev == null) && (this.deviceManager != null))
            {
                // The loop below stops after DeviceCount items or at the first null returned by
                // Next.
                this.deviceManager.EnumDevices(ref enumDev);
            }
            if (this.enumDev != null)
            {
                COLDMDevice tmpDevice = null;
                for (int i = 0; i < this.enumDev.DeviceCount; i++)
                {
                    tmpDevice = null;
                    this.enumDev.Next(out tmpDevice);
                    if (tmpDevice == null)
                    {
                        break;
                    }
                    Device addDevice = new Device(tmpDevice);
                    this.connectDeviceList.Add(addDevice);
                }
            }

            // The sink is wired to the Process methods before Advise, so every callback already
            // has a handler.
            if (this.deviceNotify == null)
            {
                // Creating the sink here creates its hidden control on this thread, which is why
                // callbacks run on the thread that first called GetInstance.
                this.deviceNotify = new DeviceNotifyInfo();
                this.deviceNotify.AddConnectDevice += new DeviceNotifyInfo.DelegateAddConnectDevice(ProcessAddconnectDevice);
                this.deviceNotify.DisConnectDevice += new DeviceNotifyInfo.DelegateDisConnectDevice(ProcessDisConnectDevice);
                this.deviceNotify.ChangeDeviceSetting += new DeviceNotifyInfo.DelegateChangeDeviceSetting(ProcessChangeDeviceSetting);

            }
            if ((this.deviceManager != null) && (this.deviceNotify != null))
            {
                try
                {
                    // An Advise failure is swallowed, leaving the controller with only its initial
                    // enumeration.
                    this.deviceManager.Advise(this.deviceNotify, ref this.cookieAdvise);
                }
                catch (Exception)
                {
                }
            }
        }
        #region IDisposable メンバ

        /// <summary>
        /// Disposes devices first, walking backwards so RemoveAt never shifts entries still to be
        /// visited, then releases the COM objects; a null list skips the loop.
        /// </summary>
        public void Dispose()
        {
            // デバイス一覧の解放
            for (int i = (this.connectDeviceList == null) ? -1 : this.connectDeviceList.Count - 1; i >= 0; i--)
            {
                Device foundDevice = this.connectDeviceList[i];
                this.connectDeviceList.RemoveAt(i);
                foundDevice.Dispose();
            }
            // 不正終了防止処理
            ReleaseProcess();
        }

        #endregion
    }
}
