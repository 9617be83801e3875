using System;
using System.Net.NetworkInformation;

namespace CysabexStudioClass.Machine
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public static class MachineTools
    {
        /// <summary>
        /// 本机网卡的 MAC 地址，如 "00:1A:2B:3C:4D:5E"；优先取已连接的网卡，没有网卡时返回 ""
        /// </summary>
        public static string GetMoAddress()
        {
            string found = "";
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                if (mac.Length != 6)
                {
                    continue;
                }
                string text = BitConverter.ToString(mac).Replace('-', ':');
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    return text;
                }
                if (found == "")
                {
                    found = text;
                }
            }
            return found;
        }
    }
}
