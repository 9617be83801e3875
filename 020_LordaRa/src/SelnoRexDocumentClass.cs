using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace LordaRa
{
    //文档服务远程对象(Remoting tcp 9666,URI SelnoRexDocumentClass),文档保存在DocumentConfig.xml的DocumentPath下,与文件服务(9665)同一目录结构
    public class SelnoRexDocumentClass : MarshalByRefObject, SelnoRex_Document_Interface
    {
        public string Company { get { return "quarotec(CysabexStudio)"; } }

        public bool IsWebDownload { get { return false; } }

        //群文档(类型3)删除、移动须群管理员的SubKey
        private static bool SubKeyOk(int DocumentType, string SubKey)
        {
            return DocumentType != 3 || SubKey == "ZenroTor2011SelnoRex";
        }

        private static readonly char sep = Path.DirectorySeparatorChar;

        private static string GetRoot()
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LordaRa.GetConfig("DocumentPath"))).TrimEnd(sep);
        }

        //文档类型对应目录:0 OutlineFiles\用户,1 UserDocuments\用户,2 WorkGroupDocuments,3 MsgGroupDocuments,4 ShareDocuments
        private static string GetPath(string userNo, string path, int DocumentType)
        {
            string[] types = { "OutlineFiles", "UserDocuments", "WorkGroupDocuments", "MsgGroupDocuments", "ShareDocuments" };
            string dir = Join(GetRoot(), types[DocumentType]);
            if (DocumentType < 2) dir = Join(dir, userNo);
            return Join(dir, path);
        }

        //folder下的name(客户端以\\分隔),超出folder返回null
        private static string Join(string folder, string name)
        {
            if (folder == null) return null;
            string full = Path.GetFullPath(folder + sep + (name ?? "").Replace('\\', sep).Replace('/', sep)).TrimEnd(sep);
            if (full != folder && !full.StartsWith(folder + sep)) return null;
            return full;
        }

        private static string ToClientPath(string folder, string full)
        {
            return full.Substring(folder.Length + 1).Replace(sep, '\\');
        }

        public long GetFileCountLength(string userNo, string path, int DocumentType, string[] files, string folder)
        {
            try
            {
                string dir = GetPath(userNo, path, DocumentType);
                long count = 0;
                if (files != null)
                {
                    foreach (string f in files)
                        count += new FileInfo(Join(dir, f)).Length;
                }
                else
                {
                    foreach (string f in Directory.GetFiles(Join(dir, folder), "*.*", SearchOption.AllDirectories))
                        count += new FileInfo(f).Length;
                }
                return count;
            }
            catch (Exception er) { LordaRa.Write_LogFile("计算文档大小失败:" + er.ToString()); }
            return -1;
        }

        public string[] GetAllFolders(string userNo, string path, int DocumentType, string folder)
        {
            try
            {
                string dir = GetPath(userNo, path, DocumentType);
                string top = Join(dir, folder);
                List<string> list = new List<string>();
                if (top != dir) list.Add(ToClientPath(dir, top));
                foreach (string d in Directory.GetDirectories(top, "*", SearchOption.AllDirectories))
                    list.Add(ToClientPath(dir, d));
                return list.ToArray();
            }
            catch (Exception er) { LordaRa.Write_LogFile("获取下载目录失败:" + er.ToString()); }
            return null;
        }

        public string[] GetFolders(string userNo, string path, int DocumentType)
        {
            try
            {
                string dir = GetPath(userNo, path, DocumentType);
                if (!Directory.Exists(dir)) return new string[0];
                string[] ds = Directory.GetDirectories(dir, "*", SearchOption.AllDirectories);
                for (int i = 0; i < ds.Length; i++) ds[i] = ToClientPath(dir, ds[i]);
                Array.Sort(ds);
                return ds;
            }
            catch (Exception er) { LordaRa.Write_LogFile("获取文档目录失败:" + er.ToString()); }
            return null;
        }

        public DataTable GetFiles(string userNo, string path, int DocumentType)
        {
            try
            {
                string dir = GetPath(userNo, path, DocumentType);
                DataTable dt = new DataTable("Files");
                dt.Columns.Add("FileName");
                dt.Columns.Add("FileSize");
                dt.Columns.Add("CreateTime");
                dt.Columns.Add("Creater");
                if (!Directory.Exists(dir)) return dt;
                DataTable info = ReadFileInfo();
                foreach (string f in Directory.GetFiles(dir))
                {
                    FileInfo fi = new FileInfo(f);
                    DataRow[] rows = info.Select("FilePath='" + GetKey(f).Replace("'", "''") + "'");
                    dt.Rows.Add(fi.Name, fi.Length.ToString(), fi.CreationTime.ToString("yyyy-MM-dd HH:mm:ss"), rows.Length > 0 ? rows[0]["Creater"].ToString() : "");
                }
                return dt;
            }
            catch (Exception er) { LordaRa.Write_LogFile("获取文档列表失败:" + er.ToString()); }
            return null;
        }

        public bool DeleteFiles(string[] fileNames, string path, string userNo, int DocumentType, string SubKey)
        {
            try
            {
                if (!SubKeyOk(DocumentType, SubKey)) return false;
                string dir = GetPath(userNo, path, DocumentType);
                foreach (string f in fileNames)
                {
                    string full = Join(dir, f);
                    File.Delete(full);
                    ChangeFileInfo(full, null, null);
                }
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("删除文档失败:" + er.ToString()); }
            return false;
        }

        public bool DeleteFolders(string path, string userNo, int DocumentType, string SubKey)
        {
            try
            {
                if (!SubKeyOk(DocumentType, SubKey)) return false;
                string dir = GetPath(userNo, path, DocumentType);
                if (dir == GetPath(userNo, "", DocumentType)) return false;
                Directory.Delete(dir, true);
                ChangeFileInfo(dir, null, null);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("删除文件夹失败:" + er.ToString()); }
            return false;
        }

        public bool SetFileInfo(string fileName, string path, string userNo, int DocumentType)
        {
            try
            {
                string full = Join(GetPath(userNo, path, DocumentType), fileName);
                if (!File.Exists(full)) return false;
                ChangeFileInfo(null, full, userNo);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("设置文档信息失败:" + er.ToString()); }
            return false;
        }

        public bool MoveFiles(string[] files, string oldpath, string topath, string userNo, int DocumentType, string SubKey)
        {
            try
            {
                if (!SubKeyOk(DocumentType, SubKey)) return false;
                string from = GetPath(userNo, oldpath, DocumentType);
                string to = GetPath(userNo, topath, DocumentType);
                foreach (string f in files)
                    MoveItem(Join(from, f), Join(to, Path.GetFileName(f.Replace('\\', sep))), false);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("移动文档失败:" + er.ToString()); }
            return false;
        }

        public bool MoveFolder(string folder, string oldpath, string topath, string userNo, int DocumentType, string SubKey)
        {
            try
            {
                if (!SubKeyOk(DocumentType, SubKey)) return false;
                MoveItem(Join(GetPath(userNo, oldpath, DocumentType), folder), Join(GetPath(userNo, topath, DocumentType), Path.GetFileName(folder.Replace('\\', sep))), true);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("移动文件夹失败:" + er.ToString()); }
            return false;
        }

        public bool CreateFolder(string folder, string path, string userNo, int DocumentType)
        {
            try
            {
                string full = Join(GetPath(userNo, path, DocumentType), folder);
                if (Directory.Exists(full)) return false;
                Directory.CreateDirectory(full);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("创建文件夹失败:" + er.ToString()); }
            return false;
        }

        public bool ModifyFolder(string folder, string toname, string path, string userNo, int DocumentType)
        {
            try
            {
                string dir = GetPath(userNo, path, DocumentType);
                MoveItem(Join(dir, folder), Join(dir, Path.GetFileName(toname)), true);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("重命名文件夹失败:" + er.ToString()); }
            return false;
        }

        public bool ModifyFileName(string fileName, string tofileName, string path, string userNo, int DocumentType)
        {
            try
            {
                string dir = GetPath(userNo, path, DocumentType);
                MoveItem(Join(dir, fileName), Join(dir, Path.GetFileName(tofileName)), false);
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("重命名文档失败:" + er.ToString()); }
            return false;
        }

        private static void MoveItem(string from, string to, bool isFolder)
        {
            if (isFolder) Directory.Move(from, to);
            else File.Move(from, to);
            ChangeFileInfo(from, to, null);
        }

        #region 文档创建人(DocumentConfig\FileInfo.xml)
        private static object fileinfoobj = new object();

        private static string FileInfoPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DocumentConfig", "FileInfo.xml"); }
        }

        private static string GetKey(string full)
        {
            return full.Substring(GetRoot().Length);
        }

        private static DataTable ReadFileInfo()
        {
            DataTable dt = new DataTable("FileInfo");
            lock (fileinfoobj)
            {
                if (File.Exists(FileInfoPath)) dt.ReadXml(FileInfoPath);
            }
            if (!dt.Columns.Contains("FilePath")) dt.Columns.Add("FilePath");
            if (!dt.Columns.Contains("Creater")) dt.Columns.Add("Creater");
            return dt;
        }

        //creater不为null:记录to的创建人;否则from及其下各项改为to,to为null则删除
        private static void ChangeFileInfo(string from, string to, string creater)
        {
            lock (fileinfoobj)
            {
                DataTable dt = ReadFileInfo();
                if (creater != null)
                {
                    foreach (DataRow r in dt.Select("FilePath='" + GetKey(to).Replace("'", "''") + "'")) r.Delete();
                    dt.Rows.Add(GetKey(to), creater);
                }
                else
                {
                    string key = GetKey(from);
                    foreach (DataRow r in dt.Select())
                    {
                        string p = r["FilePath"].ToString();
                        if (p != key && !p.StartsWith(key + sep)) continue;
                        if (to == null) r.Delete();
                        else r["FilePath"] = GetKey(to) + p.Substring(key.Length);
                    }
                }
                dt.AcceptChanges();
                Directory.CreateDirectory(Path.GetDirectoryName(FileInfoPath));
                dt.WriteXml(FileInfoPath, XmlWriteMode.WriteSchema);
            }
        }
        #endregion
    }
}
