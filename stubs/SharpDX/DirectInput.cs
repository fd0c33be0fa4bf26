// Stand-in for SharpDX.DirectInput (Windows DirectInput, here the foot pedal). There is no
// DirectInput on this machine, so enumeration finds no device, unless a file footpedal.events lies
// beside the program: then one "Virtual Foot Pedal" is found, and the lines appended to that file
// ("Buttons1 128" for the middle pedal down, "Buttons1 0" for up) are its button changes.
using System;
using System.Collections.Generic;
using System.IO;

namespace SharpDX.DirectInput
{
    public enum DeviceType
    {
        Device = 17
    }

    public enum DeviceEnumerationFlags
    {
        AllDevices = 0
    }

    public enum JoystickOffset
    {
        Buttons0 = 48,
        Buttons1 = 49,
        Buttons2 = 50
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; set; }
        public string ProductName { get; set; }
    }

    public struct JoystickUpdate
    {
        public JoystickOffset Offset { get; set; }
        public int Value { get; set; }
    }

    public class DirectInput : IDisposable
    {
        internal static readonly string EventsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "footpedal.events");
        internal static readonly Guid PedalGuid = new Guid("0f0070ed-a1e0-4d00-8000-000000000001");

        public IList<DeviceInstance> GetDevices(DeviceType deviceType, DeviceEnumerationFlags flags)
        {
            List<DeviceInstance> devices = new List<DeviceInstance>();
            if (File.Exists(EventsFile))
            {
                devices.Add(new DeviceInstance { InstanceGuid = PedalGuid, ProductName = "Virtual Foot Pedal" });
            }
            return devices;
        }

        public void Dispose()
        {
        }
    }

    public class JoystickProperties
    {
        public int BufferSize { get; set; }
    }

    public class Joystick : IDisposable
    {
        private JoystickProperties properties = new JoystickProperties();

        private long read;

        public Joystick(DirectInput directInput, Guid deviceGuid)
        {
        }

        public JoystickProperties Properties { get { return properties; } }

        public void Acquire()
        {
        }

        /// <summary>
        /// The changes written to the events file since the last call.
        /// </summary>
        public JoystickUpdate[] GetBufferedData()
        {
            List<JoystickUpdate> updates = new List<JoystickUpdate>();
            using (FileStream fs = new FileStream(DirectInput.EventsFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Position = Math.Min(read, fs.Length);
                StreamReader reader = new StreamReader(fs);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] parts = line.Split(' ');
                    if (parts.Length == 2)
                    {
                        updates.Add(new JoystickUpdate { Offset = (JoystickOffset)Enum.Parse(typeof(JoystickOffset), parts[0]), Value = int.Parse(parts[1]) });
                    }
                }
                read = fs.Length;
            }
            return updates.ToArray();
        }

        public void Dispose()
        {
        }
    }
}
