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
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plug_Ins");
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
            MainHome mt = (MainHome)FindForm();
            foreach (SelnoRex_Tools_Interface t in GetPlugIns<SelnoRex_Tools_Interface>())
            {
                try
                {
                    t._UserNo = ClientStaticDataClass.UserNo;
                    t._UserId = ClientStaticDataClass.UserNo;
                    t._UserName = ClientStaticDataClass.UserNode._UserTName;
                    t._UserPassWord = ClientStaticDataClass.UserPass;
                    t._ServerIp = ClientStaticDataClass.ServerIp;
                    SetEvents(t, mt);
                    t._IsLogined = true;
                    SelnoRex_Tools_Interface tool = t;
                    mt.BeginInvoke(new MethodInvoker(delegate
                    {
                        AddLeftButton(tool, mt);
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

        /// <summary>
        /// 主窗体左边的插件按钮：页面插件嵌入主面板，其余有图标的工具插件点击打开（联系人菜单插件在菜单中）
        /// </summary>
        private static void AddLeftButton(SelnoRex_Tools_Interface tool, MainHome mt)
        {
            SelnoRex_Page_Interface page = tool as SelnoRex_Page_Interface;
            if (page != null)
            {
                CysabexMultePanls p = new CysabexMultePanls(tool, page);
                p.MT = mt;
                p.Visible = false;
                mt.LeftButtonItemAdd(p.CysabexBtns, p, tool._Product);
            }
            else if (tool._Icon != null && !(tool is SelnoRex_Tools_UserDropMenu_Interface))
            {
                BririTo.CysabexImageFlatPanel b = new BririTo.CysabexImageFlatPanel();
                b.Name = tool._ID;
                b.Width = 28;
                b.Height = 28;
                b.Margin = new Padding(0, 0, 0, 3);
                b.BackgroundImageLayout = ImageLayout.Center;
                b.BackgroundImage = CysabexStudioClass.Drawing.ImageConvert.ReSetImageSize(tool._Icon, 20, 20);
                mt.LeftButtonItem_Onclick_Add(b, tool._Product);
            }
        }

        /// <summary>
        /// 插件的请求交给主程序：数据经服务器发送(PISD，消息为UMSG)、取工作组与成员、打开聊天窗口、发送文件
        /// </summary>
        private static void SetEvents(SelnoRex_Tools_Interface t, MainHome mt)
        {
            SelnoRex_Tools_Extend_Interface x = t as SelnoRex_Tools_Extend_Interface;
            if (x != null)
            {
                x._SetInvokeObj(mt);
            }
            SelnoRex_Tools_Msg_Interface m = t as SelnoRex_Tools_Msg_Interface;
            if (m != null)
            {
                m._IsOnline = ClientStaticDataClass.ServerOnline;
                m.OnSendDate += delegate(object sender, CysabexSendEventArgs e)
                {
                    SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                    sns.DataHead = "PISD";
                    sns.Id = m._ID;
                    sns.ToUserNo = e.ToUserID;
                    sns.OtherData = (int)e.SendToType;
                    sns.Detail = e.SendBytes;
                    if (e.IsMsg)
                    {
                        SelnoRex_UserMsg_Sturct um = new SelnoRex_UserMsg_Sturct();
                        um.ID = sns.Id = Guid.NewGuid().ToString("N");
                        um.UserNo = ClientStaticDataClass.UserNo;
                        um.ToUserNo = e.ToUserID;
                        um.Detail = System.Text.Encoding.UTF8.GetString(e.SendBytes);
                        um.MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        sns.DataHead = "UMSG";
                        sns.OtherData = null;
                        sns.Detail = SelnoRex_Standard_Class.ObjectToBytes(um);
                    }
                    mt.SendDataToServer(sns);
                };
                m.OnGetWorkGroup += delegate { m._UpdateWorkGroup(ClientServerDataClass.ClientGetWorkGroupList()); };
                m.OnGetUserList += delegate(object sender, CysabexGetWorkGroupUsersEventArgs e) { m._UpdateUserList(ClientServerDataClass.ClientGetWorkGroupUserList(e.WorkGroupId)); };
                m.OnOpenUserMsgForm += delegate(object sender, string userid) { mt.OpenUserMsgForm(userid); };
            }
            SelnoRex_Tools_SendFile_Interface f = t as SelnoRex_Tools_SendFile_Interface;
            if (f != null)
            {
                f.OnSendFile += delegate(object sender, CysabexSendFileEventArgs e) { mt.SendFileToUser(mt.FindTreeNode(e.ToUserID, 1) ?? mt.OpenUserMsgForm(e.ToUserID), new string[] { e.FilePath }); };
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
