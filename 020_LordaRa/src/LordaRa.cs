using System;
using System.Text;

namespace LordaRa
{
    public class LordaRa
    {
        /// <summary>
        /// 当前组织机构的图档保存位置
        /// </summary>
        public static string GetOutlineFilePath
        {
            get
            {
                return GetConfig("OutlineFilePath");
            }
        }

        /// <summary>
        /// 当前操作员的工作组图档保存位置
        /// </summary>
        public static string GetWorkGroupFilePath
        {
            get
            {
                return GetConfig("WorkGroupFilePath");
            }
        }

        /// <summary>
        /// 根据组织标志获取文档保存地址
        /// </summary>
        public static string GetMsgGroupFilePath
        {
            get
            {
                return GetConfig("MsgGroupFilePath");
            }
        }

        /// <summary>
        /// 获取系统设置参数
        /// </summary>
        /// <param name="itemName">项目名称</param>
        /// <returns></returns>
        public static string GetConfig(string itemName)
        {
            string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DocumentConfig", "DocumentConfig.xml");

            string re_value = null;
            lock (configobj)
            {
                if (!System.IO.File.Exists(path))
                {
                    return null;
                }
                System.Data.DataTable dt = new System.Data.DataTable();
                try
                {
                    dt.ReadXml(path);
                    System.Data.DataRow[] rows = dt.Select("ItemName ='" + (itemName ?? "").Replace("'", "''") + "'");
                    if (rows.Length != 0)
                    {
                        re_value = rows[0]["ItemValue"].ToString();
                    }
                }
                catch
                { }
                dt.Dispose();
            }
            return re_value;
        }

        /// <summary>
        /// 保存系统设置参数
        /// </summary>
        /// <param name="ItemName">项目名称</param>
        /// <param name="ItemValue">项目参数</param>
        public static void SaveConfig(string ItemName, string ItemValue)
        {
            try
            {
                lock (configobj)
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DocumentConfig"));
                    string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DocumentConfig", "DocumentConfig.xml");
                    System.Data.DataTable dt = new System.Data.DataTable("SystemConfig");
                    if (System.IO.File.Exists(path))
                    {
                        dt.ReadXml(path);
                    }
                    if (!dt.Columns.Contains("ItemName"))
                    {
                        dt.Columns.Add("ItemName");
                    }
                    if (!dt.Columns.Contains("ItemValue"))
                    {
                        dt.Columns.Add("ItemValue");
                    }

                    System.Data.DataRow[] rows = dt.Select("ItemName ='" + (ItemName ?? "").Replace("'", "''") + "'");
                    if (rows.Length != 0)
                    {
                        rows[0]["ItemValue"] = ItemValue;
                    }
                    else
                    {
                        System.Data.DataRow row = dt.NewRow();
                        row["ItemName"] = ItemName;
                        row["ItemValue"] = ItemValue;
                        dt.Rows.Add(row);
                    }
                    dt.AcceptChanges();
                    CysabexStudioClass.CysabexTools.WriteXmlReplace(dt, path);
                    dt.Dispose();
                }
            }
            catch (Exception ex)
            {
                Write_LogFile("保存系统设置参数失败:" + ex.Message);
            }
        }

        private static Object configobj = new object();
        
         /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="txt">日志信息</param>
        public static void Write_LogFile(string txt)
		{
            string folder = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SystemLog", "Document" + System.DateTime.Now.ToString("yyyy年MM月dd日") + ".log");
			try
			{
                lock (logobj)
				{
					if (!System.IO.Directory.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SystemLog")))
					{
                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SystemLog"));
						
					}
					System.Text.StringBuilder stb = new System.Text.StringBuilder("");
					stb.Append("系统日志:" + System.DateTime.Now.ToString("yyyy年MM月dd日HH时mm分ss秒") + "   ");
					stb.Append(txt);
                    System.IO.StreamWriter sw = null;
                    try
                    {
                        sw = new System.IO.StreamWriter(folder,true,Encoding.UTF8);
                        sw.WriteLine(stb.ToString());
                    }
                    catch
                    { }
                    if (sw != null)
                    {
                        sw.Dispose();
                    }
				}
			}
			catch
			{
            }
		}
		private static Object logobj = new object();

        public LordaRa() { }
    }
}
