/*
 * Stores name/value settings as rows of a DataTable (ItemName, ItemValue) in
 * ControlConfig/ControlConfig.xml under the application base directory, and appends timestamped
 * lines to a per-day log under SystemLog. GetConfig loads the file afresh on each call and returns
 * null when the file, the matching row or readable XML is missing. SaveConfig loads the existing
 * table or starts an empty one, then updates the first matching row or adds a row, and writes the
 * whole table back. When a save fails, it reports the failure through Write_LogFile.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace PelneVan
{
    public class SelnoRex_Controls_Service_Static_Class
    {
        /// <summary>
        /// Serializes SaveConfig's read-modify-write so two saves in this process cannot overwrite
        /// each other's change; GetConfig does not take this lock.
        /// </summary>
        private static object configobj = new object();
        /// <summary>
        /// A separate lock for log appends. SaveConfig logs from its catch, which runs after
        /// configobj has been released.
        /// </summary>
        private static object logobj = new object();

        /// <summary>
        /// 获取控件的配置信息.
        /// </summary>
        /// <param name="itemName">配置项的名称.</param>
        /// <returns>返回配置项的值.</returns>
        public static string GetConfig(string itemName)
        {
            //参数控制文件的地址
            string file_absolutePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControlConfig", "ControlConfig.xml");
            string return_value = null;

            // A missing file gives the same null result as a missing item.
            if (!File.Exists(file_absolutePath))
            {
                return null;
            }

            DataTable temptTable = new DataTable();
            // XML that cannot be read, or a table without an ItemName column, throws here; the
            // empty catch turns that into a null return.
            try
            {
                temptTable.ReadXml(file_absolutePath);
                // The name is quoted for the filter expression. For example, it's becomes ItemName
                // ='it''s'.
                DataRow[] selectRows = temptTable.Select("ItemName ='" + EscapeFilterValue(itemName) + "'");

                if (selectRows.Length > 0)
                {
                    // When several rows share a name, only the first in table order is used.
                    return_value = selectRows[0]["ItemValue"].ToString();
                }
            }
            catch
            {
            }
            // Runs on both paths, because the catch above swallows every exception.
            temptTable.Dispose();
            return return_value;
        }

        /// <summary>
        /// 保存控件的配置信息。
        /// </summary>
        /// <param name="ItemName">配置项的名称.</param>
        /// <param name="ItemValue">配置项的值.</param>
        public static void SaveConfig(string ItemName, string ItemValue)
        {
            try
            {
                lock (configobj)
                {
                    //参数控制文件的地址
                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControlConfig"));
                    string file_personAbsolutePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControlConfig", "ControlConfig.xml");

                    // The table name matters only when no file exists yet; ReadXml replaces it
                    // from the file otherwise.
                    DataTable applicationChildeTable = new DataTable("SystemConfig");
                    if (File.Exists(file_personAbsolutePath))
                    {
                        //载入配置文件
                        applicationChildeTable.ReadXml(file_personAbsolutePath);
                    }
                    // Adds the columns when the file is absent or lacks them, so the Select and
                    // row assignments below do not throw.
                    if (!applicationChildeTable.Columns.Contains("ItemName"))
                    {
                        applicationChildeTable.Columns.Add("ItemName");
                    }
                    if (!applicationChildeTable.Columns.Contains("ItemValue"))
                    {
                        applicationChildeTable.Columns.Add("ItemValue");
                    }

                    DataRow[] selectRows = applicationChildeTable.Select("ItemName ='" + EscapeFilterValue(ItemName) + "'");
                    // Updates only the first matching row and leaves any duplicates unchanged.
                    if (selectRows.Length > 0)
                    {
                        //修改
                        selectRows[0]["ItemValue"] = ItemValue;
                    }
                    else
                    {
                        //增加一行指定部门的配置
                        DataRow applicationChildeRow = applicationChildeTable.NewRow();
                        applicationChildeRow["ItemName"] = ItemName;
                        applicationChildeRow["ItemValue"] = ItemValue;
                        applicationChildeTable.Rows.Add(applicationChildeRow);
                    }
                    applicationChildeTable.AcceptChanges();

                    //保存参数文件
                    // The schema is written with the data so ReadXml can rebuild the table name
                    // and columns on the next read.
                    CysabexStudioClass.CysabexTools.WriteXmlReplace(applicationChildeTable, file_personAbsolutePath);
                    applicationChildeTable.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so callers cannot tell a failed save
                // from a successful one.
                Write_LogFile("保存控件设置参数失败:" + ex.Message);
            }
        }

        /// <summary>
        /// 将处理数据的日志记录到日志中去.
        /// </summary>
        /// <param name="txt">处理数据的简介.</param>
        public static void Write_LogFile(string txt)
        {
            //生成每日存储日志的目录，进行日志存储。
            string filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog", "Control" + DateTime.Now.ToString("yyyy年MM月dd日") + ".log");
            // The file name above changes with the current date, so each day's calls append to a
            // new file.
            try
            {
                lock (logobj)
                {
                    if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog")))
                    {
                        Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog"));
                    }

                    StringBuilder value = new StringBuilder("");
                    value.Append("系统日志:" + DateTime.Now.ToString("yyyy年MM月dd日HH时mm分ss秒") + "   ");
                    value.Append(txt);

                    //将处理数据过程中的出错情况写入日志
                    StreamWriter sr = null;
                    try
                    {
                        // Opens in append mode with UTF-8, adding one line per call.
                        sr = new StreamWriter(filename, true, Encoding.UTF8);
                        sr.WriteLine(value.ToString());
                    }
                    catch
                    {
                    }
                    // Disposing outside the inner try releases the file even when WriteLine fails.
                    if (sr != null)
                    {
                        sr.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Doubles single quotes so a value cannot end the quoted string in a DataTable.Select
        /// filter. A null value matches ItemName ='' instead of throwing.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
