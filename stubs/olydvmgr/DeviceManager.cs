// Stand-in for the device manager coclasses of the dictation recorder SDK (olydvmgr): it offers
// one virtual storage recorder (see VirtualRecorder.cs) and never raises connect or disconnect
// notifications, since nothing is plugged in or out.
using System;

namespace olydvmgr
{
    public class COLDeviceManagerClass : IOLDeviceManager
    {
        private static COLDMDevice virtualDevice = new COLDMDevice(1, new VirtualRecorder());
        private uint lastCookie = 0;

        public void EnumDevices(ref COLDMEnumDevice enumDevice)
        {
            enumDevice = new COLDMEnumDevice(new COLDMDevice[] { virtualDevice });
        }

        public void GetDevice(uint deviceHandle, ref COLDMDevice device)
        {
            if (deviceHandle != virtualDevice.DeviceHandle)
            {
                throw FdError.Error(FdError.NO_DEVICE, "No device with this handle.");
            }
            device = virtualDevice;
        }

        public void Advise(IOLDMDeviceNotification notification, ref uint cookie)
        {
            cookie = ++lastCookie;
        }

        public void Unadvise(uint cookie)
        {
        }
    }

    public class COLDMEnumDevice
    {
        private COLDMDevice[] devices;
        private int position = 0;

        public COLDMEnumDevice(COLDMDevice[] devices)
        {
            this.devices = devices;
        }

        public int DeviceCount
        {
            get { return devices.Length; }
        }

        public void Next(out COLDMDevice device)
        {
            device = position < devices.Length ? devices[position++] : null;
        }
    }

    /// <summary>A connected device: a storage-mode recorder whose functions are those of the VirtualRecorder.</summary>
    public class COLDMDevice : IOLDMDevice
    {
        private uint handle;
        private VirtualRecorder recorder;
        private uint mode = 0x01;

        public COLDMDevice(uint handle, VirtualRecorder recorder)
        {
            this.handle = handle;
            this.recorder = recorder;
        }

        public uint DeviceHandle { get { return handle; } }
        public string Product { get { return "Virtual Storage Recorder"; } }
        public string Manufacture { get { return "olydvmgr stand-in"; } }
        public string SerialNumber { get { return recorder.SerialID; } }
        public uint VenderID { get { return 0; } }
        public uint ProductID { get { return 0; } }
        public uint Version { get { return 1; } }
        public uint Status { get { return 0; } }
        // Storage only (the 0x01 mode bit).
        public uint SupportMode { get { return 0x01; } }
        // An ODI recorder (DeviceTypeKind.OlympusODI).
        public uint DeviceType { get { return 4; } }
        public uint Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public void QueryFunctionInterface(ref Guid iid, out IntPtr ptr)
        {
            ptr = VirtualRecorder.Query(recorder, iid, typeof(IOLDMStorageOperation7), typeof(IOLDMDVRConfiguration));
        }
    }
}
