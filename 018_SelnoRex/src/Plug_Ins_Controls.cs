using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelreRio;
using PriteTix;
using SelnoRex;

namespace Plug_Ins
{
    /// <summary>
    /// 客户端插件页：载入程序目录 Plug_Ins 下的插件程序集，并把用户状态、插件消息与文件发送结果转给插件
    /// </summary>
    public class Plug_Ins_Controls : UserControl
    {
        /// <summary>
        /// 已载入的插件对象
        /// </summary>
        public static List<object> _Plug_Ins_List = new List<object>();
        /// <summary>
        /// 联系人右键菜单插件
        /// </summary>
        public static List<SelnoRex_Tools_UserDropMenu_Interface> _Plug_UserDorpMenu_List = new List<SelnoRex_Tools_UserDropMenu_Interface>();

        private static bool _IsLoaded;
        private FlowLayoutPanel _Panel = new FlowLayoutPanel();

        public Plug_Ins_Controls()
        {
            _Panel.Dock = DockStyle.Fill;
            _Panel.AutoScroll = true;
            Controls.Add(_Panel);
        }

        /// <summary>
        /// 按插件 ID 取工具插件
        /// </summary>
        public static SelnoRex_Tools_Interface _Get_Plug_Ins(string id)
        {
            LoadPlugIns();
            lock (_Plug_Ins_List)
            {
                foreach (object o in _Plug_Ins_List)
                {
                    SelnoRex_Tools_Interface t = o as SelnoRex_Tools_Interface;
                    if (t != null && t._ID == id)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        private static void LoadPlugIns()
        {
            lock (_Plug_Ins_List)
            {
                if (_IsLoaded)
                {
                    return;
                }
                _IsLoaded = true;
                string dir = Path.Combine(Application.StartupPath, "Plug_Ins");
                if (!Directory.Exists(dir))
                {
                    return;
                }
                foreach (string file in Directory.GetFiles(dir, "*.dll", SearchOption.AllDirectories))
                {
                    try
                    {
                        foreach (Type t in Assembly.LoadFrom(file).GetTypes())
                        {
                            if (!t.IsClass || t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null)
                            {
                                continue;
                            }
                            if (!typeof(SelnoRex_Tools_Interface).IsAssignableFrom(t) && !typeof(SelnoRex_Tools_Msg_Interface).IsAssignableFrom(t)
                                && !typeof(SelnoRex_Tools_UserDropMenu_Interface).IsAssignableFrom(t) && !typeof(SelnoRex_Tools_SendFile_Interface).IsAssignableFrom(t))
                            {
                                continue;
                            }
                            object o = Activator.CreateInstance(t);
                            _Plug_Ins_List.Add(o);
                            if (o is SelnoRex_Tools_UserDropMenu_Interface)
                            {
                                _Plug_UserDorpMenu_List.Add((SelnoRex_Tools_UserDropMenu_Interface)o);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ClientStaticDataClass.LogWrite("载入插件 " + file + " 异常:" + ex.ToString());
                    }
                }
            }
        }

        private static List<T> GetPlugIns<T>() where T : class
        {
            LoadPlugIns();
            List<T> list = new List<T>();
            lock (_Plug_Ins_List)
            {
                foreach (object o in _Plug_Ins_List)
                {
                    if (o is T)
                    {
                        list.Add((T)o);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 登录数据载入完成：把登录信息交给工具插件，并在插件页列出它们
        /// </summary>
        public void _Set_Plugin_Finish()
        {
            foreach (SelnoRex_Tools_Interface t in GetPlugIns<SelnoRex_Tools_Interface>())
            {
                try
                {
                    t._UserNo = ClientStaticDataClass.UserNo;
                    t._UserPassWord = ClientStaticDataClass.UserPass;
                    t._ServerIp = ClientStaticDataClass.ServerIp;
                    t._IsLogined = true;
                    SelnoRex_Tools_Interface tool = t;
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        Button b = new Button();
                        b.Text = tool._Product;
                        b.Image = tool._Icon;
                        b.AutoSize = true;
                        b.Click += delegate { tool._Show(); };
                        _Panel.Controls.Add(b);
                    }));
                }
                catch (Exception ex)
                {
                    ClientStaticDataClass.LogWrite("插件登录信息异常:" + ex.ToString());
                }
            }
        }

        public void _Set_Plus_User_OnLine(string userNo, string online, string ip)
        {
            foreach (SelnoRex_Tools_Msg_Interface m in GetPlugIns<SelnoRex_Tools_Msg_Interface>())
            {
                try
                {
                    m._UserOnline(userNo, online, ip);
                }
                catch
                {
                }
            }
        }

        public void _Set_Plus_User_OutLine(string userNo)
        {
            foreach (SelnoRex_Tools_Msg_Interface m in GetPlugIns<SelnoRex_Tools_Msg_Interface>())
            {
                try
                {
                    m._UserOutLine(userNo);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 本人与服务器的连接状态
        /// </summary>
        public void _Set_Plus_User_OutLine(bool serverOnline)
        {
            foreach (SelnoRex_Tools_Msg_Interface m in GetPlugIns<SelnoRex_Tools_Msg_Interface>())
            {
                try
                {
                    m._IsOnline = serverOnline;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 收到插件消息（PISD，Id 为插件 ID）
        /// </summary>
        public void RecvPlugMsg(SelnoRex_Msg_Sturct sns)
        {
            foreach (SelnoRex_Tools_Msg_Interface m in GetPlugIns<SelnoRex_Tools_Msg_Interface>())
            {
                try
                {
                    if (m._ID == sns.Id)
                    {
                        m._ReceiveData(sns.Detail);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 服务器保存的离线插件消息
        /// </summary>
        public void LoadServerPlugMsg()
        {
            DataTable dt = ClientServerDataClass.ClientPluginMsgGet(ClientStaticDataClass.UserNo);
            if (dt == null)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.Id = dr["PlugId"].ToString();
                sns.Detail = dr["PlugMsgDetail"] as byte[];
                RecvPlugMsg(sns);
            }
        }

        /// <summary>
        /// 文件发送结束，通知文件插件
        /// </summary>
        public void OnSendFileFinish(string filepath, bool isFinish, string sendTo)
        {
            foreach (SelnoRex_Tools_SendFile_Interface f in GetPlugIns<SelnoRex_Tools_SendFile_Interface>())
            {
                try
                {
                    f._SendFileFinish(filepath, isFinish);
                }
                catch
                {
                }
            }
        }

        public void SetLanguage()
        {
        }

        public void LoadButtonImage(string path)
        {
        }
    }
}
