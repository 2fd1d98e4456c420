using System.Management;

namespace CarlBidAssist
{
    //本机的机器码：WMI中Win32_ComputerSystemProduct的UUID
    public class FS_GetMcieoe
    {
        public string getMcieoe()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct");
            foreach (ManagementObject mo in searcher.Get())
            {
                return mo["UUID"].ToString();
            }
            return string.Empty;
        }
    }
}
