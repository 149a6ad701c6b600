// 替身（stand-in）：System.Management 的 WMI 查询。mono 自带的实现抛 NotImplementedException，
// 这里只做 PackLib 用到的 Win32_DiskDrive 的 Model：每块硬盘一个对象，型号取自 Linux 的 /sys/block/*/device/model。
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string _path;

        public ManagementClass(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Only Win32_DiskDrive gives objects, each with just Model, read from /sys/block, and any
        /// other class yields an empty collection, whereas WMI throws for an unknown class and
        /// returns every property.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            var list = new List<ManagementObject>();
            if (_path == "Win32_DiskDrive" && Directory.Exists("/sys/block"))
            {
                foreach (var block in Directory.GetDirectories("/sys/block"))
                {
                    var modelFile = Path.Combine(block, "device/model");
                    if (File.Exists(modelFile))
                    {
                        list.Add(new ManagementObject("Model", File.ReadAllText(modelFile).Trim()));
                    }
                }
            }
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal ManagementObject(string name, object value)
        {
            Properties = new PropertyDataCollection();
            Properties.Add(new PropertyData(name, value));
        }

        public PropertyDataCollection Properties { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> _items = new Dictionary<string, PropertyData>();

        internal void Add(PropertyData data)
        {
            _items[data.Name] = data;
        }

        public PropertyData this[string propertyName]
        {
            get { return _items[propertyName]; }
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
