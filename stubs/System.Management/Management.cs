// Stands in for the framework's System.Management (WMI), whose queries throw
// NotImplementedException under Mono. It has only what ActController2's JxcSerialPorts uses to
// list serial ports: class Win32_PnPEntity answers one device named "Serial Port (COM<n>)" for
// each entry COM<n> (file, link or device) in the current working folder, where the program
// opens the port by that name (e.g. the link that socat makes for stubs/ControllerSimulator).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly string name;

        internal ManagementObject(string name)
        {
            this.name = name;
        }

        public object GetPropertyValue(string propertyName)
        {
            return propertyName == "Name" ? name : null;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string className;

        public ManagementClass(string path)
            : base(path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var devices = new List<ManagementObject>();
            if (className == "Win32_PnPEntity")
            {
                foreach (var entry in Directory.GetFileSystemEntries(Directory.GetCurrentDirectory(), "COM*"))
                {
                    var portName = Path.GetFileName(entry);
                    if (Regex.IsMatch(portName, "^COM[1-9][0-9]*$"))
                    {
                        devices.Add(new ManagementObject($"Serial Port ({portName})"));
                    }
                }
            }
            return new ManagementObjectCollection(devices);
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
