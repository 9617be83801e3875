using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Stubs;

namespace CysabexStudioClass
{
    /// <summary>
    /// 常用工具：驱动器、拼音首字母、字符检查、防火墙、系统服务
    /// </summary>
    public static class CysabexTools
    {
        /// <summary>
        /// 服务启动/停止时等待状态变化的最长时间
        /// </summary>
        private static readonly TimeSpan ServiceWaitTime = TimeSpan.FromSeconds(30);

        // GB2312 一级汉字按拼音排序：每个首字母的起始区位码
        private static readonly int[] ChineseCodeAreas = new int[] {
            45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896,
            50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        private const string ChineseCodeLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 表连同架构写入 XML 文件：先写入临时文件再替换原文件，写入失败时原文件保留
        /// </summary>
        public static void WriteXmlReplace(DataTable dt, string path)
        {
            dt.WriteXml(path + ".tmp", XmlWriteMode.WriteSchema);
            if (File.Exists(path))
            {
                File.Replace(path + ".tmp", path, null);
            }
            else
            {
                File.Move(path + ".tmp", path);
            }
        }

        /// <summary>
        /// 本机可用的固定盘和移动盘的根目录
        /// </summary>
        public static Queue<string> DriveList()
        {
            Queue<string> drives = new Queue<string>();
            foreach (DriveInfo di in DriveInfo.GetDrives())
            {
                try
                {
                    if ((di.DriveType == DriveType.Fixed || di.DriveType == DriveType.Removable) && di.IsReady)
                    {
                        drives.Enqueue(di.RootDirectory.FullName);
                    }
                }
                catch
                {
                }
            }
            return drives;
        }

        /// <summary>
        /// 汉字转拼音首字母（大写），其它字符原样保留
        /// </summary>
        public static string GetChineseCode(string text)
        {
            if (text == null)
            {
                return "";
            }
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c < 0x80)
                {
                    sb.Append(c);
                    continue;
                }
                byte[] bytes = gb2312.GetBytes(c.ToString());
                char letter = c;
                if (bytes.Length == 2)
                {
                    int code = bytes[0] * 256 + bytes[1];
                    for (int i = 0; i < ChineseCodeLetters.Length; i++)
                    {
                        if (code >= ChineseCodeAreas[i] && code < ChineseCodeAreas[i + 1])
                        {
                            letter = ChineseCodeLetters[i];
                            break;
                        }
                    }
                }
                sb.Append(letter);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 是否只由汉字、字母、数字和 otherChars 中的字符组成
        /// </summary>
        public static bool IsChineseOrLetterOrNumeric(string text, string[] otherChars)
        {
            foreach (char c in text)
            {
                bool ok = (c >= '\u4e00' && c <= '\u9fa5') || char.IsLetterOrDigit(c);
                if (!ok && otherChars != null)
                {
                    ok = Array.IndexOf(otherChars, c.ToString()) >= 0;
                }
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 把程序加入防火墙例外
        /// </summary>
        /// <param name="exePath">程序路径</param>
        /// <param name="name">例外名称</param>
        public static void FireWallSetException(string exePath, string name)
        {
            WindowsFirewall.AddApplicationException(exePath, name);
        }

        /// <summary>
        /// 启动系统服务，服务已在运行或启动成功返回 true，找不到或启动失败返回 false
        /// </summary>
        public static bool SystemServiceStart(string serviceName)
        {
            try
            {
                if (ServiceManager.IsRunning(serviceName))
                {
                    return true;
                }
                ServiceManager.Start(serviceName);
                return ServiceManager.WaitForStatus(serviceName, true, ServiceWaitTime);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 停止系统服务
        /// </summary>
        public static void SystemServiceStop(string serviceName)
        {
            try
            {
                if (ServiceManager.IsRunning(serviceName))
                {
                    ServiceManager.Stop(serviceName);
                    ServiceManager.WaitForStatus(serviceName, false, ServiceWaitTime);
                }
            }
            catch
            {
            }
        }
    }
}
