/*
 * Loads server plug-ins from the Server_Plug_in folder under the application base directory. Old
 * .plugin marker files are deleted first. Then public concrete classes in each top-level DLL are
 * instantiated with a parameterless constructor, and those implementing SelnoRex_Server_Inteface
 * are registered. Each registered plug-in gets a new .plugin file recording its product, managing
 * application and company. The shared list is guarded by locking on the list itself. User online
 * and offline notices are passed to each plug-in in turn, and one plug-in's exception does not
 * stop the others.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using PriteTix;


namespace SeldeTra
{
    public class ServerPluginClass
    {
        /// <summary>
        /// This is set to true at the end of Load_Server_Plug whether loading succeeded, failed or
        /// found nothing.
        /// </summary>
        public static bool IsHavePlugin = false;
        /// <summary>
        /// This is the registry of loaded plug-ins. The add, lookup and notify methods all lock on
        /// this list object.
        /// </summary>
        public static List<SelnoRex_Server_Inteface> _Server_Inteface_List = new List<SelnoRex_Server_Inteface>();

        #region 加载插件

        /// <summary>
        /// 装入Server端插件
        /// </summary>
        #region 装载'Server_Plug_in'文件夹中的服务端插件
        public static void Load_Server_Plug()
        {
            try
            {
                string serverdllpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server_Plug_in");

                // Markers are deleted first, so after loading only plug-ins registered in this run
                // have a .plugin file. A marker that cannot be deleted is left in place silently.
                string[] FilesNamesd = Directory.GetFiles(serverdllpath, "*.plugin", SearchOption.TopDirectoryOnly);


                for (int i = 0; i < FilesNamesd.Length; i++)
                {
                    try
                    {
                        File.Delete(FilesNamesd[i]);
                    }
                    catch { }
                }

                // Only DLLs directly in the folder are scanned; subfolders are not. A missing
                // folder throws from GetFiles, which is logged as error 1.
                string[] FilesNames = Directory.GetFiles(serverdllpath, "*.dll", SearchOption.TopDirectoryOnly);
                foreach (string filename in FilesNames)
                {
                    ReFileInfo(filename);
                }
            }
            catch(Exception ex) {
                IxvaVio.IxvaVio.Write_LogFile("加载插件错误1:" + ex.ToString());
            }
            IsHavePlugin = true;
        }
        #endregion

        //加载插件
        private static void ReFileInfo(string filepath)
        {
            try
            {
                // If a file cannot be loaded as an assembly, or its types cannot be listed, the
                // whole file is skipped and logged as error 3.
                Assembly ass1 = Assembly.LoadFrom(filepath);
                foreach (System.Type type in ass1.GetTypes())
                {
                    try
                    {
                        if (type.IsPublic && (!type.IsAbstract) && type.IsClass)
                        {

                            object o1 = null;
                            try
                            {
                                // A type with no public parameterless constructor, or whose
                                // constructor throws, is skipped silently.
                                o1 = Activator.CreateInstance(type);
                            }
                            catch
                            {
                                continue;
                            }

                            // Instances that do not implement the plug-in interface are discarded,
                            // and scanning moves on to the next type.
                            if (o1 is SelnoRex_Server_Inteface == false)
                            {
                                continue;
                            }
                            else
                            {
                                #region 插件加载信息
                                SelnoRex_Server_Inteface cs = o1 as SelnoRex_Server_Inteface;

                                if (cs == null)
                                {
                                    continue;
                                }
                                //唯一标识，不可以重复
                                if (_Server_Inteface_Get(cs._ID) != null)
                                {
                                    // An ID that is already registered keeps the plug-in loaded
                                    // earlier. Because this is a return rather than a continue,
                                    // any later types in the same DLL are not examined.
                                    return;
                                }
                                // A plug-in is added to the list before its marker file is
                                // written, so a failed write does not unregister it.
                                _Server_Inteface_Add(cs);

                                Plug_Record(cs);
                                #endregion
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        IxvaVio.IxvaVio.Write_LogFile("加载插件错误2:" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("加载插件错误3:" + ex.ToString());
            }
        }

        #region 登记使用的插件
        private static void Plug_Record(PriteTix.SelnoRex_Server_Inteface sti)
        {
            try
            {
                // The marker is named after the plug-in ID plus ".plugin" and overwritten in
                // UTF-8. It holds three lines: product (a fixed placeholder when _Product is
                // null), _ManageApplicationName, and _Company.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server_Plug_in", sti._ID + ".plugin");

                string Product = sti._Product;
                if (Product == null)
                {
                    Product = "未知插件";
                }
                try
                {

                    StreamWriter sr = new StreamWriter(path, false, System.Text.Encoding.UTF8);
                    sr.WriteLine(Product);
                    sr.WriteLine(sti._ManageApplicationName);
                    sr.WriteLine(sti._Company);
                    sr.Close();
                    sr.Dispose();
                }
                catch { }
            }
            catch { }
        }
        #endregion
        #endregion

        #region 插件列表
        public static void _Server_Inteface_Add(SelnoRex_Server_Inteface ssi)
        {
            lock (_Server_Inteface_List)
            {
                _Server_Inteface_List.Add(ssi);
            }
        }
        /// <summary>
        /// This is a linear scan with an exact, case-sensitive match on _ID. It returns null when
        /// no plug-in matches.
        /// </summary>
        public static SelnoRex_Server_Inteface _Server_Inteface_Get(string id)
        {
            lock (_Server_Inteface_List)
            {
                foreach (SelnoRex_Server_Inteface ssi in _Server_Inteface_List)
                {
                    if (ssi._ID == id)
                    {
                        return ssi;
                    }
                }
            }
            return null;
        }

        public static void _Server_Inteface_Save_Msg(ref byte[] NetTxt, string usid, string plugid)
        {
            // A null buffer is ignored. Otherwise the data is saved under a full 32-character Guid
            // "N" id, together with the plug-in id and user id. Database errors are swallowed, and
            // the ref parameter is never reassigned.
            if (NetTxt == null)
            {
                return;
            }
            try
            {
                 //服务端保存数据
                IxvaVio.SeldeTra_DataBase_Class.ServerSaveUserPluginMsgToDatabase(Guid.NewGuid().ToString("N"), plugid,NetTxt, usid);
            }
            catch { }
        }

        public static void _Server_Inteface_UserOnline(string userid, string user_online_type, string userip)
        {
            // The list lock is held while each plug-in's callback runs, so a slow callback holds
            // up every other user of the list. An exception from one plug-in is ignored, and the
            // rest are still called.
            lock (_Server_Inteface_List)
            {
                foreach (SelnoRex_Server_Inteface ssi in _Server_Inteface_List)
                {
                    try
                    {
                        ssi._UserOnline(userid, user_online_type, userip);
                    }
                    catch { }
                }
            }
        }
        public static void _Server_Inteface_UserOffline(string userid)
        {
            lock (_Server_Inteface_List)
            {
                foreach (SelnoRex_Server_Inteface ssi in _Server_Inteface_List)
                {
                    try
                    {
                        // This is the same pattern as the online notice: the offline notice goes
                        // to each plug-in under the list lock, with each plug-in's exceptions
                        // ignored.
                        ssi._UserOutLine(userid);
                    }
                    catch { }
                }
            }
        }
        #endregion

    }
}
