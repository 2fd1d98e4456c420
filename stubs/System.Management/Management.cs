// Stand-in for WMI's System.Management, which does not work under Mono. It holds only the
// members the program calls and answers two classes from this machine's files:
// Win32_Process (ParentProcessId from /proc/<pid>/stat) and
// Win32_ComputerSystemProduct (UUID from /etc/machine-id).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public object this[string propertyName]
        {
            get { return _properties[propertyName]; }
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

    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            Match from = Regex.Match(_query, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase);
            string className = from.Success ? from.Groups[1].Value : "";
            if (className.Equals("Win32_Process", StringComparison.OrdinalIgnoreCase))
            {
                Match where = Regex.Match(_query, @"\bProcessId\s*=\s*'?(\d+)", RegexOptions.IgnoreCase);
                string stat = where.Success ? "/proc/" + where.Groups[1].Value + "/stat" : null;
                if (stat != null && File.Exists(stat))
                {
                    // The command name in brackets may hold spaces: the fields after it are
                    // state, then the parent's id.
                    string text = File.ReadAllText(stat);
                    string[] fields = text.Substring(text.LastIndexOf(')') + 2).Split(' ');
                    found.Add(Create("ProcessId", Convert.ToUInt32(where.Groups[1].Value), "ParentProcessId", Convert.ToUInt32(fields[1])));
                }
            }
            else if (className.Equals("Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase))
            {
                string id = File.ReadAllText("/etc/machine-id").Trim();
                found.Add(Create("UUID", new Guid(id).ToString("D").ToUpperInvariant()));
            }
            return new ManagementObjectCollection(found);
        }

        private static ManagementObject Create(params object[] namesAndValues)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                properties[(string)namesAndValues[i]] = namesAndValues[i + 1];
            }
            return new ManagementObject(properties);
        }
    }
}
