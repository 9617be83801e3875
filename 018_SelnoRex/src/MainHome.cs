//程序集：MainHome类
//程序集目的：提供主程序窗口和对话窗口基本功能的方法。

using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CysabexStudioClass;
using ObvoNo;
using BelreRio;
using LordaRa;
using PriteTix;
using Plug_Ins;
using ValriLin;



namespace SelnoRex
{
    /// <summary>
    /// 启动窗口
    /// </summary>
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        /// <summary>
        /// 查看本地数据目录
        /// </summary>
        void 查看本地数据目录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The per-user data folder path is handed to Process.Start, so the shell opens the
            // folder itself. If the folder is missing or the launch fails, the exception is
            // swallowed and the click does nothing.
            try
            {
                Process.Start(ClientStaticDataClass.GetUserFolder);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 网络硬盘菜单选项
        /// </summary>
        void 网络硬盘ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates to OpenUserDocument, so this menu entry behaves exactly like every other
            // caller of that method.
            OpenUserDocument();
        }

        /// <summary>
        /// 共享网盘菜单选项
        /// </summary>
        void 共享网盘ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses the share-folder button's click handler. It builds a synthetic MouseEventArgs
            // for a left button, one click, at position (0,0) with zero wheel delta. The handler
            // therefore takes the same path as a real left click on that button.
            btn_UserShareDir_MouseClick(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// 计算器菜单选项
        /// </summary>
        void 计算器ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // calc.exe is resolved through the system search path. If it cannot be started, the
            // exception is dropped and no message is shown.
            try
            {
                Process.Start("calc.exe");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 日程安排菜单选项
        /// </summary>
        void 日程安排ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //在Plug_Ins文件夹中寻找当前GUID插件“日程安排”
            try
            {
                // The plugin is looked up by a fixed identifier string. A null result means
                // nothing matched, and nothing is shown. Any exception from the lookup or from
                // _Show is swallowed, so this click cannot fail visibly.
                SelnoRex_Tools_Interface mmst = Plug_Ins_Controls._Get_Plug_Ins("39c9d566-c4b6-419d-b3fc-680b44fcb888");
                if (mmst != null)
                {
                    mmst._Show();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 软件注册菜单选项
        /// </summary>
        void 软件注册ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Chinese text is the default. For any other selected language, string 162 of the
            // language table replaces it. Every message box in this class builds its text this
            // way.
            string msg = "布谷鸟为免费软件，无须进行注册。";
            //当前语言不为中文时，语言设置
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                msg = CysabexSetLanguage.GetShowString(162);
            }
            Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 访问帮助页
        /// </summary>
        void 帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openhelpfile();
        }

        /// <summary>
        /// 检测帮助文件状态并打开
        /// </summary>
        private void openhelpfile()
        {
            //判断帮助文件是否存在并加载
            if (File.Exists(Application.StartupPath + "\\SelnoRex-Help.pdf"))
            {
                // The PDF is opened by path through the shell, so the system's default handler for
                // PDF files displays it. This call has no try block, so a launch failure is not
                // caught inside openhelpfile.
                Process.Start(Application.StartupPath + "\\SelnoRex-Help.pdf");
            }
            else
            {
                // When the help file is absent, a localized notice is shown instead and nothing is
                // launched.
                string msg = "暂无帮助主题!";
                //当前语言不为中文时，语言设置
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    msg = CysabexSetLanguage.GetShowString(163);
                }
                Dialog.ShowMsgBox(msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 软件升级窗口菜单选项
        /// </summary>
        void 软件升级ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The update check talks to the server, so it is queued on the thread pool. This keeps
            // the menu click from blocking the UI thread.
            ThreadPool.QueueUserWorkItem(this.软件升级ToolStripMenuItem_Click_Fun);
        }

        /// <summary>
        /// Thread-pool callback for the update menu. It passes null as the login form, so
        /// UpdateSoftware routes its prompts through this window's Invoke. The return value is
        /// ignored: this window stays open even when the updater is launched, unlike the login
        /// path, which closes it.
        /// </summary>
        void 软件升级ToolStripMenuItem_Click_Fun(object sender)
        {
            UpdateSoftware(ClientStaticDataClass.ServerIp, null);
        }

        /// <summary>
        /// 关于菜单选项
        /// </summary>
        void 版本信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The About form gets a back-reference to this window through MT and is shown modally.
            // It is disposed once ShowDialog returns, because WinForms does not dispose modal
            // forms on close.
            AboutForm ab = new AboutForm();
            ab.MT = this;
            ab.ShowDialog();
            ab.Dispose();
        }

        /// <summary>
        /// 访问官方网址
        /// </summary>
        void 官方网站ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The site address is kept in panel_Register.Tag and passed as the argument to the
                // default browser executable. A null Tag or an unusable browser path raises an
                // exception that is swallowed.
                Process.Start(ClientStaticDataClass.DefaultWebBrowserFilePath(), panel_Register.Tag.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// 主菜单弹出菜单
        /// </summary>
        void btn_MainMenu_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click opens the menu. The vertical offset is the button height minus the
            // menu height, measured from the button's top, so the menu's bottom edge lines up with
            // the button's bottom edge. For example, a 30-pixel button and a 200-pixel menu give y
            // = 30 - 200 = -170, so the menu spans -170 to 30.
            if (e.Button != MouseButtons.Left)
                return;
            //显示主菜单
            ShortMainMenuStrip.Show(btn_MainMenu, 0, btn_MainMenu.Height - ShortMainMenuStrip.Height);
        }

        /// <summary>
        /// 窗体载入运行一秒后仍不显示，进行处理.
        /// </summary>
        private void initialize_form()
        {
            // Waits half a second, then shows a helper form that stays out of view. Its opacity is
            // 0.01, it sits at -100000 on both axes, and it has no taskbar entry or icon. No
            // reference to the form is kept here, and any failure is swallowed.
            try
            {
                Thread.Sleep(500);
                //启动一个不显示的窗口
                MsgForm mf = new MsgForm();
                mf.ShowInTaskbar = false;
                mf.ShowIcon = false;
                mf.StartPosition = FormStartPosition.Manual;
                mf.Opacity = 0.01;
                mf.Left = -100000;
                mf.Top = -100000;
                mf.Show();
            }
            catch
            {
            }
        }

        /// <summary>
        /// msgbox信息列表
        /// </summary>
        public DialogResult MyShowMsgBox_Fun(string infos, MessageBoxButtons btn, MessageBoxIcon icon)
        {
            // This wrapper lets the message box be bound to the MyShowMsgBox delegate and run on
            // this window's thread through Invoke. UserLogin_Fun and UpdateSoftware call it that
            // way from worker threads. The DialogResult comes back as Invoke's return value.
            return Dialog.ShowMsgBox(infos, btn, icon);
        }

        //清空联系人列表节点及其子节点
        private void MyTreeNodeClear_Fun(CysabexUserTreeNode gtn)
        {
            // Clearing removes the group node's whole subtree. Like the other tree helpers below,
            // any exception is swallowed, so a failed call simply leaves the tree as it was.
            try
            {
                gtn.Nodes.Clear();
            }
            catch
            {
            }
        }

        //删除联系人列表节点
        private void MyTreeNodeRemove_Fun(CysabexUserTreeNode gtn, CysabexUserTreeNode renode)
        {
            try
            {
                // Removes one child from the group node. Failure is silent, as in the other
                // helpers.
                gtn.Nodes.Remove(renode);
            }
            catch
            {
            }
        }

        //TreeView增加联系人节点方法
        private void MyTreeViewAddTreeNode_Fun(TreeView tv, CysabexUserTreeNode stn)
        {
            try
            {
                // Adds the contact node as a root of the TreeView rather than under a group.
                tv.Nodes.Add(stn);
            }
            catch
            {
            }
        }

        //TreeView增加或多联系人节点方法
        private void MyTreeViewAddTreeNodes_Fun(TreeView tv, CysabexUserTreeNode[] stn)
        {
            try
            {
                // AddRange adds all nodes in one call. A null array makes it throw, and that
                // exception is swallowed here.
                tv.Nodes.AddRange(stn);
            }
            catch
            {
            }
        }

        //联系人列表节点添加方法
        private void MyTreeViewAddTreeNode_Fun(TreeNode tn, CysabexUserTreeNode stn)
        {
            try
            {
                // This overload takes a parent TreeNode instead of a TreeView, so the contact node
                // becomes a child of that group rather than a root.
                tn.Nodes.Add(stn);
            }
            catch
            {
            }
        }

        //联系人节点添加或多子节点方法
        private void MyTreeNodeAddTreeNodes_Fun(TreeNode tn, CysabexUserTreeNode[] stn)
        {
            try
            {
                // Same as the overload above, but adds a whole array of child nodes under one
                // parent in a single call.
                tn.Nodes.AddRange(stn);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 用户更改，调用更新事件
        /// </summary>
        public event OnUserUpdateHandler OnUserUpdate;
        //用户信息改变事件
        void MainHome_OnUserUpdate(CysabexUserTreeNode utn)
        {
        }
        /// <summary>
        /// 语言已更改事件
        /// </summary>
        public event OnSetLanguageHandler OnSetLanguage;
        /// <summary>
        /// The handler body is empty, so attaching it to an event has no effect.
        /// </summary>
        void OnSetLanguage_fun(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 创建新用户
        /// </summary>
        void 创建新用户ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same entry point that other code uses through the public OpenCreateNewUserForm.
            OpenCreateNewUserForm();
        }

        /// <summary>
        /// 打开创建新用户窗口
        /// </summary>
        public void OpenCreateNewUserForm()
        {
            try
            {
                // When RegisterUser.ini exists next to the executable, its entire text is passed
                // to Process.Start as the thing to launch, and the built-in form is skipped. That
                // text could be, for example, a web address or a program path.
                if ( File.Exists(Application.StartupPath + "\\RegisterUser.ini"))
                {
                    Process.Start(File.ReadAllText(Application.StartupPath + "\\RegisterUser.ini"));
                }
                else
                {
                    // Otherwise the built-in registration form opens modally, with MT pointing
                    // back to this window.
                    CreateNewUserForm cn = new CreateNewUserForm();
                    cn.MT = this;
                    cn.ShowDialog();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 主窗口加载事件
        /// </summary>
        void FormLoad_Fun(object obj)
        {
            try
            {
                // Login comes first. If the login dialog is cancelled or fails, this window closes
                // before the power-event hook or any initialization is set up.
                if (!OpenUserLoginForm())
                {
                    Close();
                    return;
                }
                // Subscribed only after a successful login, so the power-mode handler is never
                // attached for a session that did not log in.
                SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
                //不透明度加载
                LoadFormOpacity();
                // BeginInvoke queues CysabexInitialize on the UI thread, and EndInvoke blocks this
                // caller until it has finished. Initialization therefore completes before
                // FormLoad_Fun returns. CysabexInitialize catches and logs its own exceptions, so
                // the catch below mostly sees login and opacity failures.
                IAsyncResult ir = this.BeginInvoke(new MyInvokeVoid(CysabexInitialize));
                EndInvoke(ir);
            }
            catch
            {
                // Any exception reaching here shows a localized warning and then ends the whole
                // application.
                string sstr = "程序启动产生异常!";
                //当前语言不为中文时，语言设置
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    sstr = CysabexSetLanguage.GetShowString(156);
                }
                Dialog.ShowMsgBox(sstr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
        }

        /// <summary>
        /// 打开登录窗口
        /// </summary>
        private bool OpenUserLoginForm()
        {
            try
            {
                _UserLoginFrom = new UserLoginFrom(this);
                // The login form gets this window both through its constructor and through MT.
                // Automatic login is the inverse of _OutInputIsReUserLogin, so a re-login request
                // turns auto-login off.
                _UserLoginFrom.MT = this;
                //是否切换帐号
                _UserLoginFrom._IsAutoLogin = !_OutInputIsReUserLogin;
                // User number, password, online state and server path are forwarded unchanged from
                // the _OutInput fields to the login form.
                _UserLoginFrom._OutInputUserNo = _OutInputUserNo;
                _UserLoginFrom._OutInputPass = _OutInputPass;
                _UserLoginFrom._OutInputOnline = _OutInputOnline;
                //com接口参数传输
                _UserLoginFrom._OutInputServerPath = _OutInputServerPath;
                _UserLoginFrom.TopLevel = true;
                //登录信息处理
                if (_UserLoginFrom.ShowDialog() != DialogResult.OK)
                {
                    // Any result other than OK counts as failure. The form is disposed on both
                    // paths, because a modally shown form is not disposed on close.
                    _UserLoginFrom.Dispose();
                    return false;
                }
                //是否已登录
                IsLogin = true;
                // IsLogin is set only on the OK path, before the form is disposed.
                _UserLoginFrom.Dispose();
                return true;
            }
            catch (Exception exp)
            {
                // The exception message is appended to the localized prefix. The method then falls
                // through to return false, which makes FormLoad_Fun close the window.
                string showinfo = "登录时产生异常:";
                //当前语言不为中文时，语言设置
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    showinfo = CysabexSetLanguage.GetShowString(149);
                }
                Dialog.ShowMsgBox(showinfo + exp.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// 登录响应
        /// </summary>
        public bool UserLogin_Fun(string serverip, string userno, string userpass, string userOnline, bool IsShowMsgBox, out string MsgInfoStr, UserLoginFrom pform, out int errortype)
        {
            // The identity wait loop further down polls this flag, and nothing in this method sets
            // it to true. It is therefore reset at the start of every attempt, so a value left
            // over from an earlier attempt cannot pass that check.
            IsLoginCallback = false;
            // The default message and errortype 0 cover early exits that set nothing else. One
            // such exit is an unparsable userOnline value.
            MsgInfoStr = "未知错误!";
            errortype = 0;
            //当前语言不为中文时，语言设置
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                MsgInfoStr = CysabexSetLanguage.GetShowString(23);
            }

            //获取编码数据
            string macaddress = "";
            try
            {
                // The machine address lookup may throw. In that case the address stays empty and
                // is replaced with the placeholder below.
                macaddress = CysabexStudioClass.Machine.MachineTools.GetMoAddress();
            }
            catch
            {
            }
            
            //计算机名
            string computername = "";
            try
            {
                computername = Dns.GetHostName();
            }
            catch
            {
            }

            //无值处理
            if (macaddress == "" || macaddress == null)
            {
                // Empty or null values become the placeholder text before they are stored for the
                // server.
                macaddress = "未知";
            }
            // Values longer than 30 characters are cut to their first 30. For example, a
            // 42-character value keeps characters 0 to 29. The host name below is handled the same
            // way.
            if (macaddress.Length > 30)
            {
                macaddress = macaddress.Substring(0, 30);
            }
            if (computername == "" || computername == null)
            {
                computername = "未知";
            }
            if (computername.Length > 30)
            {
                computername = computername.Substring(0, 30);
            }
            try
            {
                //输入静态信息
                ClientStaticDataClass.ServerIp = serverip;
                ClientStaticDataClass.UserNo = userno;
                ClientStaticDataClass.UserPass = userpass;
                // int.Parse throws for non-numeric text. That returns false with the default
                // message and errortype 0. Any integer is accepted by the cast to UserOnlineState.
                ClientStaticDataClass.UserOnline = (UserOnlineState)(int.Parse(userOnline));
                ClientStaticDataClass.UserMac = macaddress;
                ClientStaticDataClass.ComputerName = computername;
            }
            catch
            {
                return false;
            }
            try
            {
                //连接服务器
                if (!(ClientServerDataClass.ConnectServer(serverip)))
                {
                    // Code L00001 marks failure of the first data connection. L00003 and L00002
                    // below mark the TCP connect failure and an unrecognized login result. In
                    // non-Chinese languages all three show the same string 443.
                    MsgInfoStr = "无法连接服务器!请检查服务器IP地址是否可用。或\n服务器防火墙是否已解除对服务器端程序的阻止。\nCode:L00001";
                    //当前语言不为中文时，语言设置
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        MsgInfoStr = CysabexSetLanguage.GetShowString(443);
                    }
                    if (IsShowMsgBox)
                    {
                        // The message box is marshalled to this window's thread with Invoke.
                        // Invoke blocks the login thread until the user dismisses the box.
                        this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                    }
                    return false;
                }

                // The update port is fetched only after the data connection succeeds, and before
                // the version check.
                ClientStaticDataClass.UpdatePort = ClientServerDataClass.ClientGetUpdatePort();

                //软件版本检测
                if (UpdateSoftware(serverip, pform))
                {
                    //Mono 不关闭有模式窗口打开时的窗口：先关登录窗口，FormLoad_Fun 随后关闭本窗口
                    if (pform != null)
                    {
                        // Once an updater has been launched, the login attempt ends here with
                        // false. MsgInfoStr keeps its default text and errortype stays 0.
                        pform.Invoke(new MyVoid(pform.Close));
                    }
                    Close();
                    return false;
                }

                //获取服务器用户信息
                ClientStaticDataClass.UserNo = ClientServerDataClass.ClientGetUserNo(ClientStaticDataClass.UserNo);
                // The server maps the entered user number to its stored form. Null means the user
                // is unknown, and login stops here without a message box regardless of
                // IsShowMsgBox.
                if (ClientStaticDataClass.UserNo == null)
                {
                    MsgInfoStr = "获取用户信息失败，或用户不存在！";
                    //当前语言不为中文时，语言设置
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        MsgInfoStr = CysabexSetLanguage.GetShowString(166);
                    }
                    return false;
                }
                // From here on, the server's form of the number is used for the login and
                // online-state calls.
                userno = ClientStaticDataClass.UserNo;

                // The login result code picks the branch. Code 0 continues with database and TCP
                // setup. Codes 1, 2 and 3 are known refusals reported through errortype. Any other
                // value falls to the default branch with errortype left at 0.
                int uPass = ClientServerDataClass.ClientUserLogin(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, userOnline);
                switch (uPass)
                {
                    case 1:
                        MsgInfoStr = "用户名或密码错误。登录失败!";
                        //当前语言不为中文时，语言设置
                        if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                        {
                            MsgInfoStr = CysabexSetLanguage.GetShowString(444);
                        }
                        if (IsShowMsgBox)
                        {
                            this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                        }
                        // errortype mirrors the result code. This lets the caller tell a
                        // credential error (1), an account already online or locked (2) and a
                        // server fault (3) apart from connection problems, which leave it at 0.
                        errortype = 1;
                        return false;
                    case 2:
                        MsgInfoStr = "当前用户已登录或被异常锁定(通常5分钟后解除)，请稍后再试。\n\n是否强制结束本机所有SelnoRex.exe进程？";
                        //当前语言不为中文时，语言设置
                        if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                        {
                            MsgInfoStr = CysabexSetLanguage.GetShowString(417);
                        }
                        if (IsShowMsgBox)
                        {
                            this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                        }
                        errortype = 2;
                        return false;
                    case 3:
                        MsgInfoStr = "服务器故障，无法登录!";
                        //当前语言不为中文时，语言设置
                        if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                        {
                            MsgInfoStr = CysabexSetLanguage.GetShowString(333);
                        }
                        if (IsShowMsgBox)
                        {
                            this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                        }
                        errortype = 3;
                        return false;
                    case 0:
                        //用户登录后进行数据库检测
                        if (!(ClientUserDataBaseClass.UserDataBaseIsNew()))
                        {
                            // When the local user database is not current, the upgrade dialog runs
                            // through pform.Invoke, so it appears on the login form's thread. The
                            // progress bar is hidden while the dialog is open and shown again
                            // after it closes. This step dereferences pform, so a login form must
                            // be passed on this path.
                            UpdateUserDatabase up = new UpdateUserDatabase();
                            //数据库升级
                            pform.Invoke(new MyInvokeVoid(pform.HideProssBar));
                            pform.Invoke(new MyInvokeVoid_DialogResult(up.ShowDialog));
                            pform.Invoke(new MyInvokeVoid(pform.ShowProssBar));
                            up.Dispose();
                        }
                        //创建TCP服务代理
                        if (!(STcpConn.Connect(serverip)))
                        {
                            // A failed TCP connect is reported with code L00003.
                            MsgInfoStr = "无法连接服务器!请检查服务器IP地址是否可用。或服\n务器防火墙是否已解除对服务器端程序的阻止。\nCode:L00003";
                            //当前语言不为中文时，语言设置
                            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                            {
                                MsgInfoStr = CysabexSetLanguage.GetShowString(443);
                            }
                            if (IsShowMsgBox)
                            {
                                this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                            }
                            return false;
                        }
                        //提交登录请求
                        bool cpass = STcpConn.SendUserInfo();
                        // SendUserInfo is tried once, then retried with one-second pauses. Trace:
                        // the first send fails, so icpass becomes 1, wait, then a second send.
                        // That fails, so icpass becomes 2, wait, then a third send. That fails, so
                        // icpass becomes 3, which is greater than 2. The connection is then closed
                        // after three sends and about two seconds of waiting.
                        int icpass = 0;
                        while (cpass == false)
                        {
                            icpass += 1;
                            if (icpass > 2)
                            {
                                STcpConn.Close();
                                MsgInfoStr = "提交身份请求失败!";
                                //当前语言不为中文时，语言设置
                                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                                {
                                    MsgInfoStr = CysabexSetLanguage.GetShowString(312);
                                }
                                if (IsShowMsgBox)
                                {
                                    this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                                }
                                return false;
                            }
                            Thread.Sleep(1000);
                            cpass = STcpConn.SendUserInfo();
                        }
                        //等待服务器验证身份信息结果
                        int divpass = 0;
                        // After an initial second the flag is polled. Each false check increments
                        // divpass and sleeps another second. Failure therefore comes at the 11th
                        // check, about 11 seconds after the identity was sent, and the TCP
                        // connection is closed.
                        Thread.Sleep(1000);
                        while (IsLoginCallback == false)
                        {
                            divpass += 1;
                            if (divpass > 10)
                            {
                                STcpConn.Close();
                                MsgInfoStr = "无法通过身份验证信息，登录失败。";
                                //当前语言不为中文时，语言设置
                                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                                {
                                    MsgInfoStr = CysabexSetLanguage.GetShowString(301);
                                }
                                if (IsShowMsgBox)
                                {
                                    this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                                }
                                return false;
                            }
                            Thread.Sleep(1000);
                        }
                        //设置用户初始在线状态
                        ClientStaticDataClass.ServerOnline = ClientServerDataClass.ClientSetUserOnline(userno, userOnline, STcpConn.TcpClientToServer.ID);
                        // The online state is registered with the server using the TCP
                        // connection's ID. The boolean result is kept in ServerOnline, which is
                        // also this method's return value.
                        if (!(ClientStaticDataClass.ServerOnline))
                        {
                            STcpConn.Close();
                            MsgInfoStr = "提交登录请求时产生异常。";
                            //当前语言不为中文时，语言设置
                            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                            {
                                MsgInfoStr = CysabexSetLanguage.GetShowString(137);
                            }
                            if (IsShowMsgBox)
                            {
                                this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                            }
                            return false;
                        }
                        else
                        {
                            //重置UDP连接
                            this.ResetBugFun();
                        }
                        // Only the success branch leaves the switch normally. Every other path has
                        // already returned false.
                        break;
                    default:
                        {
                            // Code L00002 covers any result code other than 0 to 3.
                            MsgInfoStr = "无法连接服务器!请检查服务器IP地址是否可用。或\n服务器防火墙是否已解除对服务器端程序的阻止。\nCode:L00002";
                            //当前语言不为中文时，语言设置
                            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                            {
                                MsgInfoStr = CysabexSetLanguage.GetShowString(443);
                            }
                            if (IsShowMsgBox)
                            {
                                this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { MsgInfoStr, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                            }
                            return false;
                        }
                }
            }
            catch (Exception exp)
            {
                // When the running thread is being aborted, the method returns false without a
                // dialog. Any other exception shows its message directly through
                // Dialog.ShowMsgBox.
                if (exp is ThreadAbortException)
                {
                    return false;
                }
                Dialog.ShowMsgBox(exp.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // This line is reached only from case 0, after ServerOnline was checked true, so a
            // normal return here is always true.
            return ClientStaticDataClass.ServerOnline;
        }

        /// <summary>
        /// 窗口初始化
        /// </summary>
        void CysabexInitialize()
        {
            try
            {
                // LastConnectedDateTime starts at the moment initialization begins, before any
                // other step runs.
                LastConnectedDateTime = DateTime.Now;
                //首次登录
                UserFirstLoginShow();
                //皮肤初始化
                LoadSkin();
                //初始化panel1中button
                setbtnbackimage(Left_inPanelSelnoRex, true);
                //读取树列节点
                MultiPageReset();
                // Runs after the tree pages are reset and before the tray menu and contact groups
                // are set up.
                SetControlAndMenuEnabled();
                //设置图标右键菜单
                MainMdiIcon.ContextMenuStrip = IconRunMenu;
                //将主面板TreeView控件增加部门目录
                MyFriend = CreateNewGroupTreeNode("MyFriend" + ClientStaticDataClass.UserNo, "联系人", "联系人", -1);
                // Each root group's key has the user number appended, so the keys differ per
                // account. The last argument differs per group (-1, 9999 and 10001) and is passed
                // through unchanged.
                MyOtherLinkUser = CreateNewGroupTreeNode("MyOtherLinkUser" + ClientStaticDataClass.UserNo, "临时联系人", "临时联系人", 9999);
                MyBlackUser = CreateNewGroupTreeNode("MyBlackUser" + ClientStaticDataClass.UserNo, "黑名单", "黑名单", 10001);
                // The three root groups are added in a single call, in the order contacts,
                // temporary contacts, blacklist.
                TreeFriendList.Nodes.AddRange(new TreeNode[] { MyFriend, MyOtherLinkUser, MyBlackUser });
                //联系人树的头像列表（大/小图标）
                SetFreeFriendListUserIcon();
                //窗口显示
                Visible = true;
                //设置窗口顶置.
                SetWindowsTopMost();
                //执行连接到tcp
                TCPConnectToServer_Set();
                // UserShareStaticClass receives a reference to this window only after the TCP
                // setup call.
                UserShareStaticClass.MT = this;
                //设置个人信息状态图标
                SetMainMdiIconByUserOnline();
                // Server data loading runs on a background thread, so the now-visible window is
                // not blocked. IsBackground lets the process end without waiting for this thread.
                this._loadThread = new Thread(this.LoadServerData);
                this._loadThread.IsBackground = true;
                this._loadThread.Start();
                //瞬时置顶
                ThreadPool.QueueUserWorkItem(this.SetFormToTop);
                //显示企业结构
                try
                {
                    // StartShowStract is parsed with Boolean.Parse. Any value other than true or
                    // false throws and is swallowed, leaving the structure panel closed.
                    if (Boolean.Parse(SystemConfig.GetConfig("StartShowStract")))
                    {
                        PanelStructureTitle_MouseClick(PanelStructureTitle, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    }
                }
                catch
                {
                }

                try
                {
                    // Any existing status thread is aborted before a new one is created. The field
                    // therefore refers only to the thread started here.
                    if (this.SetOnlineThread_FunThread != null)
                    {
                        this.SetOnlineThread_FunThread.Abort();
                    }
                    this.SetOnlineThread_FunThread = new Thread(this.SetOnlineThread_Fun);
                    this.SetOnlineThread_FunThread.IsBackground = true;
                    this.SetOnlineThread_FunThread.Start();
                }
                catch
                {
                }
                //建立UDP
                SUdpConn.FlashConnect();
            }
            catch(Exception exp)
            {
                // A failure in any step above skips the remaining steps and is only logged. The
                // window can therefore be left partly initialized.
                ClientStaticDataClass.LogWrite("始终化失败:" + exp.ToString());
            }
        }

        /// <summary>
        /// 用户首次登录
        /// </summary>
        private bool UserFirstLoginShow()
        {
            try
            {
                // A marker file in the user folder makes the first-login dialog appear once per
                // folder. If the file exists, the method returns false. Otherwise the empty file
                // is created before the dialog is shown, so a later start finds it. If creating it
                // throws, the catch returns false and no dialog appears. CysabexInitialize ignores
                // the return value.
                if (File.Exists(ClientStaticDataClass.GetUserFolder + "\\UserTemp.log"))
                {
                    return false;
                }
                File.AppendAllText(ClientStaticDataClass.GetUserFolder + "\\UserTemp.log", "");
                UserFirstLoginShowInfo ul = new UserFirstLoginShowInfo();
                ul.ShowDialog();
                ul.Dispose();
                return true;
            }
            catch
            {
            }
            return false; 
        }
        /// <summary>
        /// 部门tab标签闪烁
        /// </summary>
        private void workgroupflash()
        {
            try
            {
                // The current colour is saved and restored at the end. Each round shows red, blue
                // and green for 300 ms each. Up to 30 rounds run, which is at most 27 seconds.
                Color c = txt_1.ForeColor;
                for (int i = 0; i < 30; i++)
                {
                    txt_1.ForeColor = Color.Red;
                    Thread.Sleep(300);
                    txt_1.ForeColor = Color.Blue;
                    Thread.Sleep(300);
                    txt_1.ForeColor = Color.Green;
                    Thread.Sleep(300);

                    // Panel visibility is checked only after a full round, so flashing stops at
                    // most about 0.9 seconds after the panel appears.
                    if (panl_Structure.Visible)
                    {
                        break;
                    }
                }
                // The original colour is restored whether the loop ran all 30 rounds or stopped
                // early.
                txt_1.ForeColor = c;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 加载服务器数据
        /// </summary>
        private void LoadServerData(Object obj)
        {
            // All loading steps run in order inside one try block. Any exception silently skips
            // every later step, including the permission-based page setup and the helper threads.
            // Configuration and licence are loaded before contacts, organization, message groups
            // and recent contacts.
            try
            {
                //加载配置.
                LoadSystemConfig();
                //许可
                LoadReLicense();
                //加载联系人
                LoadLinkManList();
                //加载组织机构
                LoadUserWorkGoupDocument();
                //加载消息组列表
                LoadMsgGroupList();
                //加载最近联系人
                LastLinkUserLoadList();

                //检测是否有显示企业结构权限        
                bool v1 = SelnoRex_UserRole_Class.GetRoleItemBoolValuePro("组织架构");
                //检测是否有显示在线成员权限
                bool v2 = SelnoRex_UserRole_Class.GetRoleItemBoolValuePro("在线人员");
                //根据权限设置显示页
                SetWorkGroupVi(v1, v2);
                // Pauses of 200 ms separate the company list, the file-receive list and the
                // plugin-finish call.
                Thread.Sleep(200);
                //载入公司列表
                LoadCompanyList();
                Thread.Sleep(200);
                //加载文件接收信息（读取服务器列表）
                LoadUserRecvFileFromServer();
                Thread.Sleep(200);
                //完成插件载入进程
                panl_plugins._Set_Plugin_Finish();
                //获取命令文件
                Thread cmdaddfriend = new Thread(LoadCmdAddFriend);
                // Command-file and sound loading run on their own background threads and are not
                // kept in fields. The notice thread is kept in GetNotifyList_Thread so that
                // UserLogout can abort it.
                cmdaddfriend.IsBackground = true;
                cmdaddfriend.Start();
                //获取发送声音波形
                Thread soundrecord = new Thread(LoadRecordSound);
                soundrecord.IsBackground = true;
                soundrecord.Start();
                //加载通告消息
                this.GetNotifyList_Thread = new Thread(GetNotifyList);
                this.GetNotifyList_Thread.IsBackground = true;
                this.GetNotifyList_Thread.Start();
                //加载连接标签
                LoadServerLinkLabel();
                // One-second pauses come before and after loading user messages, then a 200 ms
                // pause follows the group messages.
                Thread.Sleep(1000);
                LoadServerUserMsg();
                Thread.Sleep(1000);
                LoadMsgGroupMsg();
                Thread.Sleep(200);

                //权限控制隐身模式
                if (ClientStaticDataClass.UserOnline == UserOnlineState.Hide)
                {
                    //检查有无隐身权限，不存在执行
                    if (SelnoRex_UserRole_Class.GetRoleItemBoolValue("禁止隐身"))
                    {
                        // When the user started hidden and that role item returns true, the
                        // hidden-mode menu handler runs as if it had been clicked, with a new
                        // EventArgs.
                        隐身ToolStripMenuItem1_Click(隐身ToolStripMenuItem1, new EventArgs());
                    }
                }

                //当前在线用户
                UpdateUserListInfos();
            }
            catch
            {
            }   
        }

        /// <summary>
        /// 版本更新检测
        /// </summary>
        private bool UpdateSoftware(String _serverip, UserLoginFrom pform)
        {
            try
            {
                // The server's answer carries the version string at index 0, the update port at
                // index 1 and the auto-update flag at index 2. A null answer means no update. An
                // empty array reaches the outer catch when index 0 is read.
                string[] value = ClientServerDataClass.GetSoftwareVersion();
                if (value == null)
                {
                    return false;
                }
                // If index 1 is missing or not a number, the port falls back to 80. If index 2 is
                // missing or not a boolean, auto-update falls back to false.
                int intval = 80;
                try
                {
                    intval = int.Parse(value[1]);
                }
                catch
                {
                }
                bool autoupdate = false;
                try
                {
                    autoupdate = bool.Parse(value[2]);
                }
                catch
                {
                }
                //创建当前更新XML文件处理
                string updatexmlfilepath = Path.Combine(Application.StartupPath, "SelnoRexUpdate.xml");
                DataSet ds = new DataSet();
                // ReadXml loads the update script that sits next to the executable. A missing file
                // throws to the outer catch, which logs and returns false.
                ds.ReadXml(updatexmlfilepath);
                //URLHTTP地址获取
                string updateurlhttpserver = null;

                //删除目标端口配置文件
                try
                {
                    // The old port file is deleted first. A port from an earlier run therefore
                    // does not remain once the server reports port 80 again.
                    File.Delete(Path.Combine(ClientStaticDataClass.GetSelnoRexDataFolder, "UpdatePort.ini"));
                }
                catch { 
                }

                if (intval == 80)
                {
                    updateurlhttpserver = "http://" + _serverip + "/SelnoRexUpdate/";
                }
                else
                {
                    updateurlhttpserver = "http://" + _serverip + ":" + intval.ToString() + "/SelnoRexUpdate/";

                    try
                    {
                        //记录端口，以便相对data文件夹中下载内容
                        File.AppendAllText(Path.Combine(ClientStaticDataClass.GetSelnoRexDataFolder, "UpdatePort.ini"), intval.ToString(), Encoding.Default);
                    }
                    catch
                    {
                    }
                }
                //更换端口updatexml文件
                for (int i = 0; i < ds.Tables["UpdateServer"].Rows.Count; i++)
                {
                    // Every row of the UpdateServer table gets the new ServerUrl. If the table is
                    // missing, the code throws to the outer catch.
                    ds.Tables["UpdateServer"].Rows[i]["ServerUrl"] = updateurlhttpserver;
                }
                // The edited script is written to the data folder and then copied over the copy
                // next to the executable. This rewrite happens before the version comparison, so
                // it runs on every check, even when no update follows.
                ds.WriteXml(Path.Combine(ClientStaticDataClass.GetSelnoRexDataFolder, "SelnoRexUpdate.xml"));
                ds.Dispose();

                //复制替换升级目录
                try
                {
                    // A failed copy is only logged. The startup copy then keeps its previous
                    // contents, and the check continues.
                    File.Copy(Path.Combine(ClientStaticDataClass.GetSelnoRexDataFolder, "SelnoRexUpdate.xml"), updatexmlfilepath, true);
                }
                catch (Exception exp)
                {
                    ClientStaticDataClass.LogWrite("更新升级脚本异常:" + exp.ToString());
                }


                //服务器版本与当前版本相同,不更新
                if (value[0] == SelnoRex_Standard_Class.ClientVesion)
                {
                    // The version strings must match exactly to skip updating. Any difference, in
                    // either direction, counts as a new version.
                    return false;
                }
                //如果用户未设置自动更新
                if (autoupdate == false)
                {
                    string sayinfo = "服务器当前版本：" + value[0];
                    string showinfo = "是否进行更新，以获得最新版本？";
                    string errorinfo = "在您的局域网中没有找到可用的更新服务器。您\n可以通过晨光软件的网站获得最新软件信息。";
                    //当前语言不为中文时，语言设置
                    if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                    {
                        sayinfo = CysabexSetLanguage.GetShowString(139);
                        showinfo = CysabexSetLanguage.GetShowString(142);
                        errorinfo = CysabexSetLanguage.GetShowString(202);
                    }
                    // The prompt is shown through this window when no login form was passed,
                    // otherwise through the login form. In both cases Invoke blocks until the user
                    // answers.
                    DialogResult dp;
                    if (pform == null)
                    {
                        dp = (DialogResult)this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[]{sayinfo + "\n" + showinfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question});
                    }
                    else
                    {
                        dp = (DialogResult)pform.Invoke(new MyShowMsgBox(pform.MyShowMsgBox_Fun), new object[] { sayinfo + "\n" + showinfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question });
                    }

                    // Any answer other than Yes cancels the update.
                    if (dp != DialogResult.Yes)
                    {
                        return false;
                    }
                    //读取服务器，查找服务器升级包
                    WebClient downupdatefile = new WebClient();
                    try
                    {
                        // The update script is probed at the server URL. An unreadable stream or
                        // any exception shows the not-found warning and returns false. The
                        // WebClient is disposed on every way out of this block.
                        Stream sm = downupdatefile.OpenRead(updateurlhttpserver + "SelnoRexUpdate.xml");
                        if (!(sm.CanRead))
                        {
                            //没有找到服务器
                            if (pform == null)
                            {
                                this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { errorinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                            }
                            else
                            {
                                pform.Invoke(new MyShowMsgBox(pform.MyShowMsgBox_Fun), new object[] { errorinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                            }
                            downupdatefile.Dispose();
                            return false;
                        }
                        // The probe only opens the stream. Its content is not read before it is
                        // closed.
                        sm.Close();

                        sm.Dispose();
                    }
                    catch
                    {
                        //没有找到服务器
                        if (pform == null)
                        {
                            this.Invoke(new MyShowMsgBox(MyShowMsgBox_Fun), new object[] { errorinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                        }
                        else
                        {
                            pform.Invoke(new MyShowMsgBox(pform.MyShowMsgBox_Fun), new object[] { errorinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                        }
                        downupdatefile.Dispose();
                        return false;
                    }
                    downupdatefile.Dispose();
                }
                //启动更新主程序
                Process.Start(Path.Combine(Application.StartupPath, "GalraNia.exe"));
                // This line is reached either when auto-update is on, which skips both the prompt
                // and the probe, or after the user agreed and the probe succeeded. True tells
                // callers that the updater has been launched.
                return true;
            }
            catch (Exception exp)
            {
                // Any unexpected failure during the check is logged and counts as no update.
                ClientStaticDataClass.LogWrite("版本更新检测异常:" + exp.ToString());
            }
            return false;
        }

        /// <summary>
        /// 用户强制注销（无提示，后台操作）
        /// </summary>
        private void UserLogout()
        {
            // Teardown order: hide the main window and tray icon, then hide the open dialog
            // windows, then wait for pending sends. After that the status thread is stopped, the
            // server session ended, connections closed, and finally the process killed.
            try
            {
                //窗口透明
                Opacity = 0;
                //主面板关闭
                Visible = false;
                MainMdiIcon.Visible = false;

                //对话窗口关闭
                foreach (Form fm in _OpenFormList)
                {
                    try
                    {
                        // Windows are only hidden, not closed. A failure on one window does not
                        // stop the loop.
                        fm.Visible = false;
                    }
                    catch
                    {
                    }
                }

                //待发送内容发送
                while (_SendMsgList.Count > 0)
                {
                    // Polls once a second for as long as _SendMsgList has items. Nothing in this
                    // method removes them.
                    Thread.Sleep(1000);
                }

                //关闭联系人状态检测
                try
                {
                    //关闭状态检测
                    if (SetOnlineThread_FunThread != null)
                    {
                        SetOnlineThread_FunThread.Abort();
                    }
                }
                catch
                {
                }
                //设置用户状态为离线
                try
                {
                    // The server logoff call is made only while the session is marked online.
                    if (ClientStaticDataClass.ServerOnline)
                    {
                        ClientServerDataClass.ClientUserLogoff(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass);
                    }
                }
                catch
                {
                }

                //发送退出标签
                if (STcpConn.IsConnected && ClientStaticDataClass.ServerOnline)
                {
                    // The quit notice is sent only when the TCP link is connected and the session
                    // is online. ServerOnline is then cleared, so later checks treat the session
                    // as offline.
                    STcpConn.SendUserQuit();
                }
                ClientStaticDataClass.ServerOnline = false;

                //关闭服务代理
                if (_ClientTCPServer != null)
                {
                    _ClientTCPServer.Stop();
                }
                // The client connection list is locked while each connection is closed. Null
                // entries are skipped.
                lock (_ClientTCPClientList)
                {
                    foreach (ClientTCPClient ctc in _ClientTCPClientList)
                    {
                        if (ctc != null)
                        {
                            ctc.Close();
                        }
                    }
                }
                //延时
                Thread.Sleep(3000);
                //关闭状态检测
                if (SetOnlineThread_FunThread != null)
                {
                    // After the three-second delay, the status thread is aborted again, followed
                    // by the notice thread.
                    SetOnlineThread_FunThread.Abort();
                }
                if (GetNotifyList_Thread != null)
                {
                    GetNotifyList_Thread.Abort();
                }
                // Killing the current process ends it immediately. No further code, form-closing
                // handlers included, runs after this call.
                Process.GetCurrentProcess().Kill();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 用户注销
        /// </summary>
        private void UserLogout_fun()
        {
            try
            {
                // This lighter logout sends the quit notice when connected and online. It then
                // marks the user offline on the server if a user node exists. Nothing is closed or
                // hidden, and errors are swallowed.
                if (STcpConn.IsConnected && ClientStaticDataClass.ServerOnline)
                {
                    STcpConn.SendUserQuit();
                }
                if (ClientStaticDataClass.UserNode != null)
                {
                    ClientServerDataClass.ClientSetUserOutline(ClientStaticDataClass.UserNo);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 用户退出登录
        /// </summary>
        private void LogOut()
        {
            string showinfo = "您是否注销登录？";
            //当前语言不为中文时，语言设置
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                showinfo = CysabexSetLanguage.GetShowString(133);
            }
            // On Yes, a new instance is started with the argument CysabexIsReLoginUser, then this
            // window closes. A failed launch is swallowed, but Close still runs. On No, nothing
            // happens.
            if (Dialog.ShowMsgBox(showinfo, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                //启动新登录程序
                try
                {
                    Process.Start(Path.Combine(Application.StartupPath, "SelnoRex.exe"), "CysabexIsReLoginUser");
                }
                catch
                {
                }
                Close();
            }
        }

        /// <summary>
        /// 关闭菜单显示
        /// </summary>
        public override void Close_Menu_Pro()
        {
        }

        /// <summary>
        /// 关闭菜单显示
        /// </summary>
        public override void Close_Menu()
        {
            // Each top-level menu item's drop-down is hidden. An item that is not a
            // ToolStripMenuItem makes the cast throw, the catch swallows it, and the remaining
            // items are skipped.
            try
            {
                //关闭按钮菜单
                foreach (object tm in MainMeun.Items)
                {
                    ((ToolStripMenuItem)tm).HideDropDown();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 需重写,指向中间底边边框
        /// </summary>
        public override Image GetBottomImage()
        {
            // Supplies the bottom border image that the base window class asks for through this
            // override.
            return this.CysabexBorderBottomImage;
        }
    }
}
