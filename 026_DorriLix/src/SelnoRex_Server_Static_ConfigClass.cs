/*
 * Reads and writes name/value settings kept in Config.xml in the application base directory,
 * loaded into a DataTable with ItemName and ItemValue columns. Both methods take the same static
 * lock, so within one process a read never overlaps a save. Failures are swallowed: GetConfig then
 * returns null, and SaveConfig leaves the file as it was.
 */
using System;
using System.Data;
using System.IO;


namespace DorriLix
{
    public class SelnoRex_Server_Static_ConfigClass
    {
        static object configobj = new object();
        public static string GetConfig(string ItemName)
        {
          
            string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml");

            string rtn = null;
            lock (configobj)
            {
            // Returning inside the lock still releases it, and a missing file reads as null, just
            // like an unknown item.
            if (!(File.Exists(FileName)))
            {
                return null;
            }

            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                dt.ReadXml(FileName);
                // Single quotes are doubled so the name stays a literal in the filter, so O'Brien
                // becomes 'O''Brien'. A null name is matched as an empty string.
                DataRow[] drs = dt.Select("ItemName ='" + (ItemName ?? "").Replace("'", "''") + "'");
                if (drs.Length > 0)
                {
                    // When duplicate names exist, only the first matching row's value is returned.
                    rtn = drs[0]["ItemValue"].ToString();
                }
            }
            catch
            {
            
            }
            // Runs after a swallowed read error too, so the table is always disposed.
            dt.Dispose();
            }
            return rtn;
        }

        public static void SaveConfig(string ItemName, string ItemValue)
        {
            try
            {
                lock (configobj)
                {
                    string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml");
                    System.Data.DataTable systemconfig = new System.Data.DataTable("SystemConfig");
                    // On the first save no file exists, and the table starts empty here.
                    if (File.Exists(FileName))
                    {
                        systemconfig.ReadXml(FileName);
                    }
                    // The columns are added when the file was absent or lacked them, so the Select
                    // and row writes below never hit a missing column.
                    if (!(systemconfig.Columns.Contains("ItemName")))
                    {
                        systemconfig.Columns.Add("ItemName");
                    }
                    if ((!systemconfig.Columns.Contains("ItemValue")))
                    {
                        systemconfig.Columns.Add("ItemValue");
                    }

                    System.Data.DataRow[] drs = systemconfig.Select("ItemName ='" + (ItemName ?? "").Replace("'", "''") + "'");
                    if (drs.Length > 0)
                    {
                        // An existing item is updated in place, so saving the same name twice
                        // keeps one row.
                        drs[0]["ItemValue"] = ItemValue;
                    }
                    else
                    {
                        System.Data.DataRow dr = systemconfig.NewRow();
                        dr["ItemName"] = ItemName;
                        dr["ItemValue"] = ItemValue;
                        systemconfig.Rows.Add(dr);
                    }
                    systemconfig.AcceptChanges();
                    // The new content is written to a temporary file first and then swapped in, so
                    // a failed write leaves the old file in place.
                    // The schema is written so a later ReadXml can rebuild the columns before any
                    // rows load.
                    CysabexStudioClass.CysabexTools.WriteXmlReplace(systemconfig, FileName);
                    systemconfig.Dispose();
                }
            }
            catch 
            {
            }
        }
    }
}
