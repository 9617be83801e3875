/*
 * Keeps name/value settings in SubConfig/SubConfig.xml under the application base directory and
 * appends timestamped lines to a per-day log file in SystemLog. GetConfig loads the whole XML into
 * a DataTable and filters by ItemName. SaveConfig first compares against GetConfig, then reloads
 * the file, updates or adds the row, and hands the table to CysabexTools.WriteXmlReplace. Config
 * access and log writes are serialized by two separate static locks. Exceptions are swallowed
 * throughout, so failures show up only as null results or missing writes.
 */
using System;
using System.Text;
using System.IO;

using System.Data;

using System.Windows.Forms;


using CysabexStudioClass;


namespace IxvaVio
{
    public class IxvaVio
    {
        /// <summary>
        /// 配置文件读写锁
        /// </summary>
        static object configobj = new object();
        /// <summary>
        /// 日志文件写入锁
        /// </summary>
        static object logobj = new object();

        /// <summary>
        /// 转义筛选表达式中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        static string EscapeFilterValue(string value)
        {
            // Single quotes are doubled so the value stays one string literal in a
            // DataTable.Select filter, e.g. a'b becomes a''b; null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 从本地配置文件中获取配置信息
        /// </summary>
        /// <param name="itemName">配置项目名称</param>
        /// <returns>配置值</returns>
        public static string GetConfig(string itemName)
        {
            // Stays null when the file is missing, no row matches, or reading or filtering throws.
            string ItemValue = null;
            lock (configobj)
            {
                // Built from the base directory, so the result does not depend on the current
                // working directory.
                string localpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "SubConfig.xml");
                if (!File.Exists(localpath))
                {
                    // Returning here still releases the lock, because lock exits its block on any
                    // path.
                    return null;
                }
                DataTable Localdt = new DataTable();
                try
                {
                    Localdt.ReadXml(localpath);
                    DataRow[] drs = Localdt.Select("ItemName ='" + EscapeFilterValue(itemName) + "'");
                    if (drs.Length > 0)
                    {
                        // With duplicate names, the first match wins; a DBNull value becomes an
                        // empty string.
                        ItemValue = drs[0]["ItemValue"].ToString();
                    }
                }
                catch { }
                // Reached after the empty catch as well, so the table is disposed whether or not
                // reading failed.
                Localdt.Dispose();
            }
            return ItemValue;
        }

        /// <summary>
        /// 将指定配置写入到本地配置文件中
        /// </summary>
        /// <param name="ItemName">配置名称</param>
        /// <param name="ItemValue">写入值</param>
        public static void SaveConfig(string ItemName, string ItemValue)
        {
            try
            {
                // Ordinal string equality: saving null for an item that does not exist matches
                // GetConfig's null, so nothing is written.
                if (GetConfig(ItemName) == ItemValue)
                {
                    return;
                }

                lock (configobj)
                {
                    // Does nothing when the folder already exists, so the write below has a
                    // target.
                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig"));
                    string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "SubConfig.xml");

                    DataTable dt = new DataTable("SystemConfig");
                    if (File.Exists(filepath))
                    {
                        dt.ReadXml(filepath);
                    }

                    // Adding missing columns lets a new or columnless file still take rows.
                    if (!dt.Columns.Contains("ItemName"))
                    {
                        dt.Columns.Add("ItemName");
                    }


                    if (!dt.Columns.Contains("ItemValue"))
                    {
                        dt.Columns.Add("ItemValue");
                    }

                    // Uses the same escaping as GetConfig, so both find the same row.
                    DataRow[] drs = dt.Select("ItemName ='" + EscapeFilterValue(ItemName) + "'");
                    if (drs.Length > 0)
                    {
                        drs[0]["ItemValue"] = ItemValue;
                    }
                    else
                    {
                        DataRow newdr = dt.NewRow();
                        newdr["ItemName"] = ItemName;
                        newdr["ItemValue"] = ItemValue;
                        dt.Rows.Add(newdr);
                    }
                    dt.AcceptChanges();
                    CysabexStudioClass.CysabexTools.WriteXmlReplace(dt, filepath);
                    dt.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取本服务器名称
        /// </summary>
        /// <returns>服务器名称</returns>
        public static string GetServerName()
        {
            // Null when the item is absent or unreadable.
            return GetConfig("ServerName");
        }


        /// <summary>
        /// 获取本服务器命令码
        /// </summary>
        /// <returns>命令码</returns>
        public static string GetServerKeys()
        {
            string Server_keys = null;

            try
            {
                Server_keys = GetConfig("ServerKeys");

                // If this call throws, the catch leaves Server_keys holding the raw configured
                // value from the line above.
                Server_keys = CysabexJM.JMin(Server_keys, "YOUR_SERVER_KEYS_SECRET");
            }
            catch
            {
            }
            return Server_keys; 
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="txt">日志内容</param>
        public static void Write_LogFile(string txt)
        {
            // The path is recomputed on each call, so each calendar day gets its own file, named
            // with the 年月日 date format.
            string logpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog", "SubServer" + DateTime.Now.ToString("yyyy年MM月dd日") + ".log");

            try
            {
                //记录到日志文件

                lock (logobj)
                {
                    // Checked inside the lock, so concurrent callers do not race on creating the
                    // folder.
                    if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog")))
                    {
                        Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog"));
                    }

                    StringBuilder msb = new StringBuilder("");
                    msb.Append("系统日志:" + DateTime.Now.ToString("yyyy年MM月dd日HH时mm分ss秒") + "   ");
                    msb.Append(txt);

                    StreamWriter logsw = null;
                    try
                    {
                        // Append mode, UTF-8, so earlier entries of the day are kept.
                        logsw = new StreamWriter(logpath, true, Encoding.UTF8);
                        logsw.WriteLine(msb.ToString());
                    }
                    catch
                    {
                    }
                    // Disposal runs even when WriteLine threw; if opening failed, logsw is still
                    // null and is skipped.
                    if (logsw != null)
                    {
                        logsw.Dispose();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
