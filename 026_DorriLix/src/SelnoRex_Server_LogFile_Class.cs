/*
 * Appends one timestamped line to a per-day UTF-8 log file under a SystemLog folder in the
 * application base directory, creating the folder first if it is missing. A static lock serializes
 * writers inside the process, and every error is swallowed so that logging never throws back to
 * the caller.
 */
using System;
using System.Text;
using System.IO;

namespace DorriLix
{
    public class SelnoRex_Server_LogFile_Class               //日志类
    {
        /// <summary>
        /// Shared by every call in the AppDomain, so two threads never open the same day's file at
        /// once.
        /// </summary>
        static object logobj = new object();

        public static void Write_LogFile(string txt)
        {
            // 主日志文件
            string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog", System.DateTime.Now.ToString("yyyy年MM月dd日") + ".log");
            try
            {
                lock (logobj)
                {
                    if ((!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog"))))
                        Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog"));     //如果目录不存在则创建
                    //写日志
                    StringBuilder sb = new StringBuilder("");
                    sb.Append("系统日志:" + System.DateTime.Now.ToString("yyyy年MM月dd日HH时mm分ss秒") + "   ");
                    sb.Append(txt);
                    StreamWriter sw = null;
                    try
                    {
                        sw = new StreamWriter(LogFile, true, System.Text.Encoding.UTF8);
                        sw.WriteLine(sb.ToString());
                    }
                    catch
                    {
                    }
                    // Disposal flushes and closes the file, and it still runs when WriteLine
                    // failed, because that catch is empty.
                    if (sw != null) sw.Dispose();
                }
            }
            catch
            {
            }
        }
    }
}
