/*
 * Updates the main window for the current language and skin. ShowWindowsFromSetLanguage goes
 * through the menus, tabs, tooltips and contact group headers, passing each control with an
 * integer text key to CysabexSetLanguage. It also lets child controls translate themselves,
 * rebuilds the window title and finally raises OnSetLanguage. LoadButtonImage takes a skin folder
 * path, swaps button and menu images from files in it, then passes the same path to
 * LoadUserIconImage and to the child controls' own loaders. The mobile button handler opens the
 * user's mobile message window and gives it a copy of the button image. Every entry point swallows
 * or logs its exceptions, so a failure part way through leaves the remaining controls as they
 * were.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using System.Management;

using SelnoRex_RMT_Data;
using LordaRa;

using CysabexStudioClass;
using BririTo;

using ObvoNo;
using PriteTix;

using BelreRio;
using System.Drawing.Drawing2D;


namespace SelnoRex
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        /// <summary>
        /// Reassigns every caption and tooltip it covers from integer keys, so it can run again on
        /// each language change without building up state. Items that must read the same simply
        /// share a key, such as the several cancel entries on key 105 or the group-send entries on
        /// 590.
        /// </summary>
        private void ShowWindowsFromSetLanguage()
        {
            // A single try covers the whole sequence. An exception at any call stops all later
            // assignments and leaves those controls in the previous language. It also skips the
            // title update and the OnSetLanguage event, and only writes a log line.
            try
            {
                CysabexSetLanguage.SetControlText(this.文件FToolStripMenuItem, 1);
                CysabexSetLanguage.SetControlText(this.工具TToolStripMenuItem, 2);
                CysabexSetLanguage.SetControlText(this.设置PToolStripMenuItem, 3);
                CysabexSetLanguage.SetControlText(this.帮助HToolStripMenuItem, 4);
                CysabexSetLanguage.SetControlText(this.创建新用户ToolStripMenuItem, 6);
                CysabexSetLanguage.SetControlText(this.添加联系人ToolStripMenuItem, 56);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem12, 625);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem11, 121);
                CysabexSetLanguage.SetControlText(this.注销登录ToolStripMenuItem, 91);
                CysabexSetLanguage.SetControlText(this.退出ToolStripMenuItem, 11);
                CysabexSetLanguage.SetControlText(this.日程安排ToolStripMenuItem, 7);
                CysabexSetLanguage.SetControlText(this.网络硬盘ToolStripMenuItem, 626);
                // Two different menu items share key 626 here, and the next two lines give key 627
                // to two items, so each pair always shows the same caption.
                CysabexSetLanguage.SetControlText(this.个人网盘ToolStripMenuItem, 626);
                CysabexSetLanguage.SetControlText(this.共享网盘ToolStripMenuItem1, 627);
                CysabexSetLanguage.SetControlText(this.共享网盘ToolStripMenuItem, 627);
                CysabexSetLanguage.SetControlText(this.计算器ToolStripMenuItem, 14);
                CysabexSetLanguage.SetControlText(this.查看本地数据目录ToolStripMenuItem, 798);
                CysabexSetLanguage.SetControlText(this.系统设置ToolStripMenuItem, 27);
                CysabexSetLanguage.SetControlText(this.开机自动启动ToolStripMenuItem, 425);
                CysabexSetLanguage.SetControlText(this.个人资料设置ToolStripMenuItem, 15);
                CysabexSetLanguage.SetControlText(this.自动接收文件ToolStripMenuItem, 16);
                CysabexSetLanguage.SetControlText(this.保存聊天记录ToolStripMenuItem, 17);
                CysabexSetLanguage.SetControlText(this.修改密码ToolStripMenuItem, 483);
                CysabexSetLanguage.SetControlText(this.有消息时播放声音ToolStripMenuItem, 18);
                CysabexSetLanguage.SetControlText(this.使用小图标ToolStripMenuItem, 24);
                CysabexSetLanguage.SetControlText(this.显示用户形象面板ToolStripMenuItem, 26);
                CysabexSetLanguage.SetControlText(this.使用提示小窗口ToolStripMenuItem, 19);
                CysabexSetLanguage.SetControlText(this.禁用闪屏ToolStripMenuItem, 21);
                CysabexSetLanguage.SetControlText(this.语言ToolStripMenuItem, 55);
                CysabexSetLanguage.SetControlText(this.更换皮肤ToolStripMenuItem, 28);
                CysabexSetLanguage.SetControlText(this.帮助ToolStripMenuItem, 29);
                CysabexSetLanguage.SetControlText(this.软件升级ToolStripMenuItem, 30);
                CysabexSetLanguage.SetControlText(this.软件注册ToolStripMenuItem, 31);
                CysabexSetLanguage.SetControlText(this.官方网站ToolStripMenuItem, 628);
                CysabexSetLanguage.SetControlText(this.版本信息ToolStripMenuItem, 32);
                CysabexSetLanguage.SetControlText(this.漫游通讯记录ToolStripMenuItem, 800);
                // Windows Forms keeps tooltip text in the toolTip1 component, indexed by control,
                // not on the control itself, so these calls go through SetToolTipText with
                // toolTip1 instead of SetControlText.
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_Retalk, 52);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_SerachUser, 629);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_MsgBoxShow, 630);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_SerachUserS, 629);
                // The message box button is asked to translate its own content, beyond the tooltip
                // set for it just above.
                btn_MsgBoxShow.SetLanguage();
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_UserDocument, 626);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_UserShareDir, 631);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_Notify, 36);
                CysabexSetLanguage.SetControlText(this.tpage聊天通讯, 34);
                CysabexSetLanguage.SetControlText(this.tpage群组, 35);
                CysabexSetLanguage.SetControlText(this.tpage最近, 632);
                CysabexSetLanguage.SetControlText(this.tpage收藏, 38);
                CysabexSetLanguage.SetControlText(this.tpage插件, 39);
                CysabexSetLanguage.SetControlText(this.tpage首页, 40);
                CysabexSetLanguage.SetControlText(this.txt_Secarch, 41);
                // txt_3, txt_2 and txt_1 take keys 44, 43 and 42, the reverse of their name order.
                // txt_3 shares key 44 with the MyFriend group header below.
                CysabexSetLanguage.SetControlText(this.txt_3, 44);
                CysabexSetLanguage.SetControlText(this.txt_2, 43);
                CysabexSetLanguage.SetControlText(this.txt_1, 42);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, drpSearchUserNo, 641);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_refrashOnlineuser, 62);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_page_up_onlineuser, 648);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_page_next_onlineuser, 649);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, btn_SystemMsg, 635);
                CysabexSetLanguage.SetControlText(this.MyFriend, 44);
                // Each group header gets its count step straight after its translated text is
                // assigned, so the count is applied to the new caption. The same text-then-count
                // pair is repeated for MyOtherLinkUser and MyBlackUser.
                SetFriendNumCount(MyFriend);
                CysabexSetLanguage.SetControlText(this.MyOtherLinkUser, 633);
                this.SetFriendNumCount(MyOtherLinkUser);
                CysabexSetLanguage.SetControlText(this.MyBlackUser, 634);
                this.SetFriendNumCount(MyBlackUser);
                CysabexSetLanguage.SetControlText(this.聊天窗口ToolStripMenuItem, 112);
                CysabexSetLanguage.SetControlText(this.多人聊天ToolStripMenuItem, 589);
                CysabexSetLanguage.SetControlText(this.发送留言ToolStripMenuItem, 529);
                CysabexSetLanguage.SetControlText(this.扩展ToolStripMenuItem, 623);
                CysabexSetLanguage.SetControlText(this.传送文件ToolStripMenuItem, 114);
                CysabexSetLanguage.SetControlText(this.传送文件夹ToolStripMenuItem, 115);
                CysabexSetLanguage.SetControlText(this.sendfiledown4, 590);
                CysabexSetLanguage.SetControlText(this.设置为联系人ToolStripMenuItem11, 119);
                CysabexSetLanguage.SetControlText(this.添加联系人分组ToolStripMenuItem, 625);
                CysabexSetLanguage.SetControlText(this.备注名称ToolStripMenuItem, 637);
                CysabexSetLanguage.SetControlText(this.查看资料ToolStripMenuItem, 120);
                CysabexSetLanguage.SetControlText(this.查看聊天记录ToolStripMenuItem, 121);
                CysabexSetLanguage.SetControlText(this.删除联系人ToolStripMenuItem, 57);
                CysabexSetLanguage.SetControlText(this.加入黑名单ToolStripMenuItem, 638);
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem, 105);

                //在线用户菜单
                CysabexSetLanguage.SetControlText(this.上线ToolStripMenuItem1, 98);
                CysabexSetLanguage.SetControlText(this.正忙ToolStripMenuItem1, 100);
                CysabexSetLanguage.SetControlText(this.隐身ToolStripMenuItem1, 99);
                CysabexSetLanguage.SetControlText(this.取消回复ToolStripMenuItem1, 92);
                CysabexSetLanguage.SetControlText(this.工作中请勿打搅ToolStripMenuItem1, 93);
                CysabexSetLanguage.SetControlText(this.事务繁忙不便回复ToolStripMenuItem1, 94);
                CysabexSetLanguage.SetControlText(this.哈哈正在吃饭ToolStripMenuItem1, 95);
                CysabexSetLanguage.SetControlText(this.在休息请稍候ToolStripMenuItem1, 96);
                CysabexSetLanguage.SetControlText(this.自定义ToolStripMenuItem, 97);
                CysabexSetLanguage.SetControlText(this.添加联系人分组ToolStripMenuItem1, 625);
                CysabexSetLanguage.SetControlText(this.修改联系人分组ToolStripMenuItem, 639);
                CysabexSetLanguage.SetControlText(this.删除联系人分组ToolStripMenuItem, 640);
                CysabexSetLanguage.SetControlText(this.添加联系人ToolStripMenuItem1, 56);
                CysabexSetLanguage.SetControlText(this.群发联系人分组ToolStripMenuItem, 590);

                // toolStripMenuItem1 and toolStripMenuItem3 reuse keys 24 and 26 from the settings
                // menu items above, so they carry the same captions as those items.
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem1, 24);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem3, 26);
                
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem1, 105);
                CysabexSetLanguage.SetControlText(this.查找添加联系人ToolStripMenuItem, 629);
                CysabexSetLanguage.SetControlText(this.查找部门ToolStripMenuItem, 644);
                
                // This block repeats keys already used by the contact menu (112, 589, 590, 119,
                // 120, 121, 105), so the same actions read the same in both menus.
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem4, 112);
                CysabexSetLanguage.SetControlText(this.多人聊天toolStripMenuItemaadd, 589);
                CysabexSetLanguage.SetControlText(this.群发在线人员toolStripMenuItemaa, 590);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem6, 119);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem7, 120);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem8, 121);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem9, 105);

                //group

                CysabexSetLanguage.SetControlText(this.窗口透明ToolStripMenuItem, 795);

                CysabexSetLanguage.SetControlText(this.刷新ToolStripMenuItem, 62);
                CysabexSetLanguage.SetControlText(this.展开ToolStripMenuItem, 642);
                CysabexSetLanguage.SetControlText(this.折叠ToolStripMenuItem, 643);
                CysabexSetLanguage.SetControlText(this.群发ToolStripMenuItem, 590);
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem2, 105);

                // msgGroupControl translates its own contents through its own SetLanguage rather
                // than through keys assigned in this method.
                this.msgGroupControl.SetLanguage();

                //remark
                CysabexSetLanguage.SetControlText(this.聊天窗口ToolStripMenuItem1, 112);
                CysabexSetLanguage.SetControlText(this.查看资料ToolStripMenuItem1, 120);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem10, 591);
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem3, 105);

                //recvfilelist
                this.panl_recvfilelist.SetLanguage();
                // The plugin panel, like the received-file panel on the line above, translates
                // itself in the same way as msgGroupControl.
                this.panl_plugins.SetLanguage();
                CysabexSetLanguage.SetControlText(this.txtHomeDetail, 86);

                //系统消息菜单

                CysabexSetLanguage.SetControlText(this.查看未读信息ToolStripMenuItem, 89);
                CysabexSetLanguage.SetControlText(this.打开窗口ToolStripMenuItem, 87);
                CysabexSetLanguage.SetControlText(this.自动回复ToolStripMenuItem, 646);
                // Keys 92 to 97 here, and 98 to 100 just below, repeat the online-user status menu
                // above, so both status menus carry identical captions.
                CysabexSetLanguage.SetControlText(this.取消回复ToolStripMenuItem, 92);
                CysabexSetLanguage.SetControlText(this.工作中请勿打搅ToolStripMenuItem, 93);
                CysabexSetLanguage.SetControlText(this.事务繁忙不便回复ToolStripMenuItem, 94);
                CysabexSetLanguage.SetControlText(this.哈哈正在吃饭ToolStripMenuItem, 95);
                CysabexSetLanguage.SetControlText(this.在休息请稍候ToolStripMenuItem, 96);
                CysabexSetLanguage.SetControlText(this.自定ToolStripMenuItem, 97);
                CysabexSetLanguage.SetControlText(this.状态ToolStripMenuItem, 90);
                CysabexSetLanguage.SetControlText(this.上线ToolStripMenuItem2, 98);
                CysabexSetLanguage.SetControlText(this.正忙ToolStripMenuItem2, 100);
                CysabexSetLanguage.SetControlText(this.隐身ToolStripMenuItem2, 99);
  
                //菜单按钮
                CysabexSetLanguage.SetControlText(this.系统设置ToolStripMenuItem1, 27);
                CysabexSetLanguage.SetControlText(this.个人资料ToolStripMenuItem, 15);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem16, 91);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem17, 11);

                //邮件分组
                CysabexSetLanguage.SetControlText(this.部门邮件ToolStripMenuItem, 791);
                // Both mail group entries use key 791, and both multi-party entries below use 589,
                // keeping department and contact-group variants alike.
                CysabexSetLanguage.SetControlText(this.邮件联系人分组ToolStripMenuItem, 791);
                CysabexSetLanguage.SetControlText(this.部门多人通讯ToolStripMenuItem, 589);
                CysabexSetLanguage.SetControlText(this.多人通讯联系人分组ToolStripMenuItem, 589);

                // The title is the soft title, two spaces, "V", then the version. For example, a
                // title T and version 3.1 give "T  V3.1". It is rebuilt on every language change,
                // after all the control captions.
                this.Text = ClientCustomClass.GetSoftTitle() + "  V" + SelnoRex_Standard_Class.ClientVesion;

                Dialog dialog = new Dialog();
                dialog.ToString("CysabexStudio2010" + ClientCustomClass.Company());
                // SetTongXuUI is called after all captions and the title are in place and before
                // listeners are notified.
                SetTongXuUI();

                // The event is raised last, with this window as sender and a fresh EventArgs, so
                // subscribers see the window already fully translated.
                OnSetLanguage(this, new EventArgs());
            }
            catch (Exception er)
            {
                // Exception.ToString includes the exception type, message and stack trace, so the
                // log line carries the full failure detail after the prefix.
                ClientStaticDataClass.LogWrite("修改语言异常:" + er.ToString());
            }
        }






        #region void AddMsgFromTable(Form form)
        public void AddMsgFromTable(Form form)
        {
        }
        #endregion


        private void btn_MyMobile_MouseClick(object sender, MouseEventArgs e)
        {
            // The steps run in order: open the form, set its icon, then call SetCheckMsg(false) on
            // _UserMsg_Form. An exception at any step is swallowed and skips the steps after it,
            // for example a null BackgroundImage on the button. A form that was already opened
            // stays open.
            try
            {
                ClientStaticDataClass.UserMobileNode.OpenUserMsg_Form(this);
                // Clone gives the message window its own Image copy, so later replacing or
                // disposing the button's background leaves the window icon unaffected.
                ClientStaticDataClass.UserMobileNode.SetFormIcon(btn_MyMobile.BackgroundImage.Clone() as Image);
                ClientStaticDataClass.UserMobileNode._UserMsg_Form.SetCheckMsg(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// File names are appended to path by plain concatenation, so path must end with a
        /// directory separator. With @"Skins\Blue\" the first lookup is
        /// @"Skins\Blue\OnlineuserNormal.png"; without the trailing backslash it would become
        /// @"Skins\BlueOnlineuserNormal.png". Each call passes the control's current image and the
        /// file path to SetButtonImage and stores what it returns.
        /// </summary>
        private void LoadButtonImage(string path)
        {
            // Any exception stops the remaining assignments silently. Items already set keep the
            // new skin and later ones keep the old. The user icon and child control loaders at the
            // end are then skipped as well.
            try
            {
                // A missing folder leaves every image untouched, including the user icons and
                // child control images, because those loaders are reached only through this
                // method.
                if (!Directory.Exists(path)) return;

                btn_userState.BackgroundImage = CysabexImageClass.SetButtonImage(btn_userState.BackgroundImage, path + "OnlineuserNormal.png");
                正忙ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(正忙ToolStripMenuItem1.Image, path + "OnlineuserBusy.png");
                隐身ToolStripMenuItem1.Image = CysabexImageClass.SetButtonImage(隐身ToolStripMenuItem1.Image, path + "OnlineuserHide.png");

                btn_Retalk.BackgroundImage = CysabexImageClass.SetButtonImage(btn_Retalk.BackgroundImage, path + "TlautoReply.png");
                btn_SerachUser.BackgroundImage = CysabexImageClass.SetButtonImage(btn_SerachUser.BackgroundImage, path + "TlfindUser.png");
                // btn_MsgBoxShow receives its skin through ShowImage, not BackgroundImage like the
                // other buttons.
                btn_MsgBoxShow.ShowImage = CysabexImageClass.SetButtonImage(btn_MsgBoxShow.ShowImage, path + "TlmsgBox.png");
                btn_MyMobile.BackgroundImage = CysabexImageClass.SetButtonImage(btn_MyMobile.BackgroundImage, path + "LeftBar-myMobile.png");
                btn_UserDocument.BackgroundImage = CysabexImageClass.SetButtonImage(btn_UserDocument.BackgroundImage, path + "LeftBar-UserDocument.png");
                btn_UserShareDir.BackgroundImage = CysabexImageClass.SetButtonImage(btn_UserShareDir.BackgroundImage, path + "LeftBar-UserShareDirectory.png");
                btn_Notify.BackgroundImage = CysabexImageClass.SetButtonImage(btn_Notify.BackgroundImage, path + "LeftBar-Notify.png");
                btn_SerachUserS.BackgroundImage = CysabexImageClass.SetButtonImage(btn_SerachUserS.BackgroundImage, path + "lm-findUser_small.png");
                btn_refrashOnlineuser.BackgroundImage = CysabexImageClass.SetButtonImage(btn_refrashOnlineuser.BackgroundImage, path + "lm-refreshOnlineuser.png");
                btn_page_up_onlineuser.BackgroundImage = CysabexImageClass.SetButtonImage(btn_page_up_onlineuser.BackgroundImage, path + "lm-refreshOnlineuser-up.png");
                btn_page_next_onlineuser.BackgroundImage = CysabexImageClass.SetButtonImage(btn_page_next_onlineuser.BackgroundImage, path + "lm-refreshOnlineuser-next.png");
                cysabexImageFlatPanel4.BackgroundImage = CysabexImageClass.SetButtonImage(cysabexImageFlatPanel4.BackgroundImage, path + "last-Refresh.png");

                // The Menu and UserMenu subfolder names are joined with a literal backslash, so
                // these files sit one level below the skin folder.
                创建新用户ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(创建新用户ToolStripMenuItem.Image, path + @"Menu\CreateUser.png");
                // From here on, one image is loaded per action, and that same Image instance is
                // assigned to every menu item showing the action. The items share one object, so
                // it must not be disposed while any of them still displays it.
                toolStripMenuItem13.Image = 创建新用户ToolStripMenuItem.Image;
                添加联系人ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(添加联系人ToolStripMenuItem.Image, path + @"Menu\AddUser.png");
                添加联系人ToolStripMenuItem1.Image = 添加联系人ToolStripMenuItem.Image;
                toolStripMenuItem14.Image = 添加联系人ToolStripMenuItem.Image;
                toolStripMenuItem12.Image = CysabexImageClass.SetButtonImage(toolStripMenuItem12.Image, path + @"Menu\AddGroup.png");
                toolStripMenuItem15.Image = toolStripMenuItem12.Image;


                // This image is shared by five items, including toolStripMenuItem11 and
                // toolStripMenuItem8, whose captions both come from key 121.
                查看聊天记录ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(查看聊天记录ToolStripMenuItem.Image, path + @"UserMenu\ShowMsg.png");
                toolStripMenuItem11.Image = 查看聊天记录ToolStripMenuItem.Image;
                toolStripMenuItem46.Image = 查看聊天记录ToolStripMenuItem.Image;
                toolStripMenuItem18.Image = 查看聊天记录ToolStripMenuItem.Image;
                toolStripMenuItem8.Image = 查看聊天记录ToolStripMenuItem.Image;


                注销登录ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(注销登录ToolStripMenuItem.Image, path + @"Menu\Logout.png");
                toolStripMenuItem16.Image = 注销登录ToolStripMenuItem.Image;
                toolStripMenuItem5.Image = 注销登录ToolStripMenuItem.Image;

                退出ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(退出ToolStripMenuItem.Image, path + @"Menu\Quit.png");
                toolStripMenuItem17.Image = 退出ToolStripMenuItem.Image;
                toolStripMenuItem2.Image = 退出ToolStripMenuItem.Image;

                系统设置ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(系统设置ToolStripMenuItem.Image, path + @"Menu\SystemConfig.png");
                系统设置ToolStripMenuItem1.Image = 系统设置ToolStripMenuItem.Image;
                toolStripMenuItem24.Image = 系统设置ToolStripMenuItem.Image;

                个人资料ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(个人资料ToolStripMenuItem.Image, path + @"Menu\UserInfo.png");
                个人资料设置ToolStripMenuItem.Image = 个人资料ToolStripMenuItem.Image;
                toolStripMenuItem26.Image = 个人资料ToolStripMenuItem.Image;

                帮助ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(帮助ToolStripMenuItem.Image, path + @"Menu\Help.png");
                toolStripMenuItem36.Image = 帮助ToolStripMenuItem.Image;

                聊天窗口ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(聊天窗口ToolStripMenuItem.Image, path + @"UserMenu\Msg.png");
                toolStripMenuItem4.Image = 聊天窗口ToolStripMenuItem.Image;
                toolStripMenuItem41.Image = 聊天窗口ToolStripMenuItem.Image;
                聊天窗口ToolStripMenuItem1.Image = 聊天窗口ToolStripMenuItem.Image;

                // The Multiple-Msg image is shared by seven items across the contact, online-user,
                // group and mail group menus.
                多人聊天ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(多人聊天ToolStripMenuItem.Image, path + @"UserMenu\Multiple-Msg.png");
                多人聊天toolStripMenuItemaadd.Image = 多人聊天ToolStripMenuItem.Image;
                toolStripMenuItem42.Image = 多人聊天ToolStripMenuItem.Image;
                多人通讯联系人分组ToolStripMenuItem.Image = 多人聊天ToolStripMenuItem.Image;
                群发ToolStripMenuItem.Image = 多人聊天ToolStripMenuItem.Image;
                toolStripMenuItem43.Image = 多人聊天ToolStripMenuItem.Image;
                部门多人通讯ToolStripMenuItem.Image = 多人聊天ToolStripMenuItem.Image;

                发送留言ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(发送留言ToolStripMenuItem.Image, path + @"UserMenu\SendRecord.png");
                传送文件ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(传送文件ToolStripMenuItem.Image, path + @"UserMenu\SendFile.png");
                传送文件夹ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(传送文件夹ToolStripMenuItem.Image, path + @"UserMenu\SendDirectory.png");
                // The Send image is set here and then shared with 群发在线人员toolStripMenuItemaa and
                // sendfiledown4, which also use caption key 590.
                群发联系人分组ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(群发联系人分组ToolStripMenuItem.Image, path + @"UserMenu\Send.png");
                群发在线人员toolStripMenuItemaa.Image = 群发联系人分组ToolStripMenuItem.Image;
                sendfiledown4.Image = 群发联系人分组ToolStripMenuItem.Image;

                设置为联系人ToolStripMenuItem11.Image = CysabexImageClass.SetButtonImage(设置为联系人ToolStripMenuItem11.Image, path + @"UserMenu\SetContact.png");
                toolStripMenuItem44.Image = 设置为联系人ToolStripMenuItem11.Image;
                toolStripMenuItem6.Image = 设置为联系人ToolStripMenuItem11.Image;
                添加联系人分组ToolStripMenuItem.Image = CysabexImageClass.SetButtonImage(添加联系人分组ToolStripMenuItem.Image, path + @"UserMenu\AddContactGroup.png");
                添加联系人分组ToolStripMenuItem1.Image = 添加联系人分组ToolStripMenuItem.Image;
                // The RemoveUser image goes only to toolStripMenuItem10 and is not shared with any
                // other item.
                toolStripMenuItem10.Image = CysabexImageClass.SetButtonImage(toolStripMenuItem10.Image, path + @"UserMenu\RemoveUser.png");



                // Reached only when every assignment above succeeded. The child controls then
                // receive the same path and load their own files from the same skin folder.
                LoadUserIconImage(path);

                msgGroupControl.LoadButtonImage(path);

                panl_recvfilelist.LoadButtonImage(path);
                panl_plugins.LoadButtonImage(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces images in UsFaceList with files from the "26" subfolder and images in
        /// UsFaceSmallList with files from the "20" subfolder. Files are matched by name without
        /// extension against existing keys. The folder is built by concatenation, so the example
        /// path gives @"Skins\Blue\26", which again depends on the trailing separator.
        /// </summary>
        private void LoadUserIconImage(string path)
        {
            try
            {
                // Directory.GetFiles throws when the folder is missing, and the catch below takes
                // it. A missing "26" folder therefore also skips the "20" loop. TopDirectoryOnly
                // ignores nested folders.
                foreach (string file in Directory.GetFiles(path + "26", "*.png", SearchOption.TopDirectoryOnly))
                {
                    string s = Path.GetFileNameWithoutExtension(file);

                    // Only keys already in the list are replaced. A PNG whose name matches no
                    // existing key is ignored, so a skin can override icons but cannot add new
                    // ones. ImageList key lookups ignore case, so 7.PNG and 7.png both match key
                    // "7".
                    if( UsFaceList.Images.ContainsKey(s ))
                    {
                        // The old image is read before removal so it can be passed to
                        // SetButtonImage along with the file.
                        Image image = UsFaceList.Images[s];

                        // Add appends, so after the remove and re-add the key sits at the end of
                        // the collection and its index changes. Lookups by key still find it, but
                        // lookups by index see shifted positions.
                        UsFaceList.Images.RemoveByKey(s);

                        UsFaceList.Images.Add(s, CysabexImageClass.SetButtonImage(image, file));
                    }
                }

                foreach (string file in Directory.GetFiles(path + "20", "*.png", SearchOption.TopDirectoryOnly))
                {
                    string s = Path.GetFileNameWithoutExtension(file);

                    // Same replace-by-key rule as the loop above, applied to the small icon list;
                    // only keys already present are touched.
                    if (UsFaceSmallList.Images.ContainsKey(s))
                    {
                        Image image = UsFaceSmallList.Images[s];

                        UsFaceSmallList.Images.RemoveByKey(s);

                        UsFaceSmallList.Images.Add(s, CysabexImageClass.SetButtonImage(image, file));
                    }
                }
            }
            catch
            {
            }
          
            
        }

        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the components container. When disposing is false,
            // managed objects are left alone, but base.Dispose is still reached in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        

    }
}
