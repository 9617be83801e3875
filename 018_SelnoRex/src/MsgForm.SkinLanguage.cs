/*
 * Applies the chat window's current skin and language. Skin files are read from a folder named
 * after MT._Skin_Name under the application's startup directory. LoadSkin sets frame, caption and
 * panel images, then has LoadButtonImage swap in skinned icons, then applies optional colours from
 * Cus_Skin.xml. SetLanguage fills menu, toolbar, tooltip and label texts from numbered keys
 * through CysabexSetLanguage, then asks each child panel to localize itself; MT_OnSetLanguage
 * simply reruns it. Every loader swallows all exceptions, so one bad file or key silently stops
 * the steps after it, while the steps already done stay in place.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BririTo;
using BririTo.CysabexForm;
using Microsoft.Win32;


namespace SelnoRex
{
    /// <summary>
    /// 消息窗体
    /// </summary>
    public partial class MsgForm : CysabexWindows
    {
        #region 加载皮肤和语言

        /// <summary>
        /// 加载窗体皮肤
        /// </summary>
        private void LoadSkin()
        {
            // Any exception here, such as a missing image file, ends the rest of the skin loading
            // with no message. Images assigned before the failure stay applied, and the Refresh
            // below still runs.
            try
            {
                // Only part of the window's images come from this msgform subfolder. For a skin
                // named Blue it resolves to StartupPath\ConfigSkin\Blue\msgform, while the caption
                // buttons and Line_Center are read from ConfigSkin\Blue itself.
                string path = Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\msgform";

                #region 加载通用皮肤文件
                //边角图片
                this.CysabexAngleBottomLeftImage = Image.FromFile(path + "\\CysabexWindowBottomLeftImage.jpg");
                this.CysabexAngleBottomRightImage = Image.FromFile(path + "\\CysabexWindowBottomRightImage.jpg");
                // File names and extensions must match exactly: the bottom corners are JPEGs, but
                // the caption corners are PNGs.
                this.CysabexAngleTopLeftImage = Image.FromFile(path + "\\CysabexCaptionLeftImage.png");
                this.CysabexAngleTopRightImage = Image.FromFile(path + "\\CysabexCaptionRightImage.png");

                //边框图片
                this.CysabexBorderBottomImage = Image.FromFile(path + "\\CysabexWindowBottomImage.jpg");
                this.CysabexBorderLeftImage = Image.FromFile(path + "\\CysabexBorderLeftImage.png");
                this.CysabexBorderRightImage = Image.FromFile(path + "\\CysabexBorderRightImage.png");
                this.CysabexBorderTopImage = Image.FromFile(path + "\\CysabexCaptionImage.png");

                //按钮图片
                this.CysabexWindowsCloseMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnClose1.png");
                this.CysabexWindowsCloseMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnClose2.png");
                this.CysabexWindowsMaxMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMax1.png");
                this.CysabexWindowsMaxMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMax2.png");
                this.CysabexWindowsMinMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMin1.png");
                this.CysabexWindowsMinMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnMin2.png");
                this.CysabexWindowsNormalMouseLeaveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnNormal1.png");
                this.CysabexWindowsNormalMouseMoveImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\btnNormal2.png");

                //菜单条
                this.menuStrip1.BackgroundImage = Image.FromFile(path + "\\menuStrip1.jpg");
                // Read from the skin root, not from the msgform folder, unlike its neighbours.
                this.panlLine.CysabexBackImage = Image.FromFile(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\Line_Center.jpg");

                //顶部工具条
                this.pan_Top_ToolBar.BackgroundImage = Image.FromFile(path + "\\MainToolbar.jpg");

                //其他图片
                this.cysabexImagePanels2.CysabexBackImage = Image.FromFile(path + "\\cysabexImagePanels2.jpg");
                this.cysabexImagePanels3.CysabexBackImage = Image.FromFile(path + "\\cysabexImagePanels2.jpg");

                //按钮
                this.btn_Close.MouseLeaveImage = Image.FromFile(path + "\\C-L.png");
                this.btn_Close.MouseMoveImage = Image.FromFile(path + "\\C-M.png");
                this.btn_Send_Msg.MouseLeaveImage = Image.FromFile(path + "\\m_L.png");
                this.btn_Send_Msg.MouseMoveImage = Image.FromFile(path + "\\m_M_1.png");

                //工具条
                this.MsgToolBar.BackgroundImage = Image.FromFile(path + "\\toolbar.jpg");

                //左侧菜单按钮
                this.btn_MySelectPanl_Up.BackgroundImage = Image.FromFile(path + "\\Left_Selected_Left.png");
                this.btn_MySelectPanl_Down.BackgroundImage = Image.FromFile(path + "\\Left_Selected_Right.png");

                #endregion

                //加载其他图标皮肤文件
                LoadButtonImage(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\ButtonImage\\");

                // The colour file is optional. When it is absent, the controls below keep their
                // designer colours.
                if (System.IO.File.Exists(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\Cus_Skin.xml"))
                {
                    DataTable dt = new DataTable();
                    // ReadXml infers the table layout from the file, and each row used below must
                    // have R, G and B columns.
                    dt.ReadXml(Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\Cus_Skin.xml");

                    // The lookups below read rows 1 and 7, so eight rows are needed. With fewer
                    // than two rows no colour is applied. With two to seven rows only the first
                    // colour is applied before the lookup throws and the catch ends loading.
                    if (dt.Rows.Count > 0)
                    {
                        //整体背景
                        Color c1 = Color.FromArgb(int.Parse(dt.Rows[1]["R"].ToString()),
                            int.Parse(dt.Rows[1]["G"].ToString()), int.Parse(dt.Rows[1]["B"].ToString()));

                        // FromArgb with three values gives an opaque colour. For example, row 1
                        // holding R=240, G=245 and B=250 yields ARGB(255,240,245,250). A
                        // non-numeric value makes int.Parse throw, and a value outside 0–255 makes
                        // FromArgb throw.
                        this.splitter1.BackColor = c1;
                        this.panl_Right.BackColor = c1;
                        this.panel3.BackColor = c1;
                        this.panel2.BackColor = c1;

                        // The embedded share view is told the same background colour, so it
                        // matches the panels around it.
                        userShareShowControls.StyleColor(c1);

                        //用户列表背景
                        Color c2 = Color.FromArgb(int.Parse(dt.Rows[7]["R"].ToString()),
                            int.Parse(dt.Rows[7]["G"].ToString()), int.Parse(dt.Rows[7]["B"].ToString()));

                        // The row 7 colour is applied to the user-info panel and to all of its
                        // text boxes, so they blend with it.
                        this.panl_UserInfo.BackColor = c2;
                        this.txt_WorkGroup.BackColor = c2;
                        this.txt_Sex.BackColor = c2;
                        this.UsTelTxt.BackColor = c2;
                        this.txtMobile.BackColor = c2;
                        this.UsZWTxt.BackColor = c2;
                    }
                }
            }
            catch { }

            // Always reached, even after a swallowed failure, so the window repaints with whatever
            // was applied.
            this.Refresh();
        }

        /// <summary>
        /// 语言初始化
        /// </summary>
        private void MT_OnSetLanguage(object sender, EventArgs e)
        {
            // Ignores sender and arguments and reapplies all texts for the current language.
            this.SetLanguage();
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        public void SetLanguage()
        {
            // A failure on any control stops the remaining text assignments. Texts set before it
            // keep the new language, while later ones keep the old text.
            try
            {
                // Each number is a key looked up by CysabexSetLanguage. Items with the same
                // meaning share a key: 114 is used for 传送文件ToolStripMenuItem1,
                // 传文件ToolStripMenuItem and btn_Sendfile's tooltip, so they show the same text.
                CysabexSetLanguage.SetControlText(this.文件FToolStripMenuItem, 226);
                CysabexSetLanguage.SetControlText(this.编辑ToolStripMenuItem, 233);
                CysabexSetLanguage.SetControlText(this.功能GToolStripMenuItem, 1);
                CysabexSetLanguage.SetControlText(this.扩展XToolStripMenuItem, 624);
                CysabexSetLanguage.SetControlText(this.设置SToolStripMenuItem, 3);
                CysabexSetLanguage.SetControlText(this.窗口WToolStripMenuItem, 295);
                CysabexSetLanguage.SetControlText(this.发送信息ToolStripMenuItem, 296);
                CysabexSetLanguage.SetControlText(this.传送文件ToolStripMenuItem1, 114);
                CysabexSetLanguage.SetControlText(this.传送文件夹ToolStripMenuItem, 115);
                CysabexSetLanguage.SetControlText(this.传文件ToolStripMenuItem, 114);
                CysabexSetLanguage.SetControlText(this.传送文件夹ToolStripMenuItem1, 115);
                CysabexSetLanguage.SetControlText(this.多人通讯ToolStripMenuItem, 589);
                CysabexSetLanguage.SetControlText(this.查看聊天记录ToolStripMenuItem, 121);
                CysabexSetLanguage.SetControlText(this.查看用户资料ToolStripMenuItem, 319);
                CysabexSetLanguage.SetControlText(this.关闭ToolStripMenuItem, 223);
                CysabexSetLanguage.SetControlText(this.撤消ToolStripMenuItem, 234);
                CysabexSetLanguage.SetControlText(this.还原ToolStripMenuItem, 235);
                CysabexSetLanguage.SetControlText(this.剪切ToolStripMenuItem, 238);
                CysabexSetLanguage.SetControlText(this.复制ToolStripMenuItem, 237);
                CysabexSetLanguage.SetControlText(this.粘贴ToolStripMenuItem, 236);
                CysabexSetLanguage.SetControlText(this.颜色ToolStripMenuItem, 240);
                CysabexSetLanguage.SetControlText(this.字体ToolStripMenuItem, 239);
                CysabexSetLanguage.SetControlText(this.语音ToolStripMenuItem, 320);
                CysabexSetLanguage.SetControlText(this.视频通讯ToolStripMenuItem, 321);
                CysabexSetLanguage.SetControlText(this.远程协助ToolStripMenuItem, 322);
                CysabexSetLanguage.SetControlText(this.屏幕截图ToolStripMenuItem1, 297);
                CysabexSetLanguage.SetControlText(this.隐藏当前窗口截图ToolStripMenuItem, 298);
                CysabexSetLanguage.SetControlText(this.屏幕截图ToolStripMenuItem, 297);
                CysabexSetLanguage.SetControlText(this.隐藏当前窗口截图ToolStripMenuItem1, 298);
                CysabexSetLanguage.SetControlText(this.自动离线发送ToolStripMenuItem, 588);
                CysabexSetLanguage.SetControlText(this.enter键发送ToolStripMenuItem1, 325);
                CysabexSetLanguage.SetControlText(this.ctrlEnter键发送ToolStripMenuItem1, 326);
                CysabexSetLanguage.SetControlText(this.enter键发送ToolStripMenuItem2, 325);
                CysabexSetLanguage.SetControlText(this.ctrlEnter键发送ToolStripMenuItem2, 326);
                CysabexSetLanguage.SetControlText(this.最大化ToolStripMenuItem, 302);
                CysabexSetLanguage.SetControlText(this.最小化ToolStripMenuItem, 303);
                CysabexSetLanguage.SetControlText(this.还原ToolStripMenuItem1, 235);
                CysabexSetLanguage.SetControlText(this.自定义回复ToolStripMenuItem, 519);
                CysabexSetLanguage.SetControlText(this.图片自动缩放ToolStripMenuItem, 807);


                // These toolbar buttons get their text only as tooltips shown through toolTip1.
                // The keys match the corresponding menu items, for example 320 for voice and 321
                // for video.
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_Sendfile, 114);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_Voice, 320);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_Video, 321);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_Remote, 322);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_ShowMsgDetail, 121);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_UserShareFolder, 631);
                CysabexSetLanguage.SetToolTipText(this.toolTip1, this.btn_AddUser, 589);

                // The bottom toolbar items reuse the keys of their menu counterparts, for example
                // 239 for font and 240 for colour.
                CysabexSetLanguage.SetControlText(this.toolStripButton5, 239);
                CysabexSetLanguage.SetControlText(this.toolStripButton7, 240);
                CysabexSetLanguage.SetControlText(this.tool_FaceButton, 311);
                CysabexSetLanguage.SetControlText(this.toolStripDropDownButton2, 232);
                CysabexSetLanguage.SetControlText(this.toolStripDropDownButton1, 297);
                CysabexSetLanguage.SetControlText(this.btn_SendFlashScreen, 334);
                CysabexSetLanguage.SetControlText(this.toolStripButton3, 529);
                CysabexSetLanguage.SetControlText(this.toolStripButton6, 532);
                CysabexSetLanguage.SetControlText(this.toolStripDropDownButton3, 278);
                CysabexSetLanguage.SetControlText(this.toolStripButton4, 223);

                CysabexSetLanguage.SetControlText(this.图片ToolStripMenuItem1, 232);
                CysabexSetLanguage.SetControlText(this.绘图板ToolStripMenuItem, 329);
                CysabexSetLanguage.SetControlText(this.清屏ToolStripMenuItem, 304);
                CysabexSetLanguage.SetControlText(this.查看聊天记录ToolStripMenuItem1, 121);
                CysabexSetLanguage.SetControlText(this.chk_Sign_Msg, 545);

                // These two buttons take their caption through CysabexText, fetched with
                // GetShowString, rather than through SetControlText. The Refresh calls that follow
                // repaint them at once with the new caption.
                this.btn_Close.CysabexText = CysabexSetLanguage.GetShowString(309);
                this.btn_Send_Msg.CysabexText = CysabexSetLanguage.GetShowString(310);

                this.btn_Close.Refresh();
                this.btn_Send_Msg.Refresh();

                // Labels of the user-info panel.
                CysabexSetLanguage.SetControlText(this.label4, 479);
                CysabexSetLanguage.SetControlText(this.label1, 460);
                CysabexSetLanguage.SetControlText(this.label2, 461);
                CysabexSetLanguage.SetControlText(this.label3, 459);

                CysabexSetLanguage.SetControlText(this.删除消息ToolStripMenuItem, 812);
                CysabexSetLanguage.SetControlText(this.撤回消息ToolStripMenuItem, 813);
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem, 105);


                // The child panels localize their own contents, so a new language reaches them
                // only through these calls.
                this.panl_usermsg.SetLanguage();
                this.panl_remote.SetLanguage();
                this.remoteDesktop.SetLanguage();
                userShareShowControls.SetLanguage();
                this.panl_voice.SetLanguage();
                this.panl_vedio.SetLanguage();

                // _RecordSoundControls is the only child checked for null, so it can be absent
                // when the language changes.
                if (_RecordSoundControls != null)
                    _RecordSoundControls.SetLanguage();
            }
            catch
            {}
        }
        #endregion

        /// <summary>
        /// 加载按钮图标皮肤
        /// </summary>
        public void LoadButtonImage(string path)
        {
            // A missing or bad icon file stops the remaining icon swaps without any message. Icons
            // replaced before it stay replaced.
            try
            {
                // Without a ButtonImage folder every control keeps its designer icon.
                if (!System.IO.Directory.Exists(path))
                    return;

                // Each call receives the control's current image and a file path under path, and
                // its result replaces that image. The large top-toolbar buttons take their icon as
                // BackgroundImage.
                this.btn_Sendfile.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_Sendfile.BackgroundImage, path + @"MsgWindow\TopToolBar-SendFile.png");
                this.btn_Voice.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_Voice.BackgroundImage, path + @"MsgWindow\TopToolBar-SendVoice.png");
                this.btn_Video.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_Video.BackgroundImage, path + @"MsgWindow\TopToolBar-SendVideo.png");
                this.btn_Remote.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_Remote.BackgroundImage, path + @"MsgWindow\TopToolBar-SendRemote.png");
                this.btn_ShowMsgDetail.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_ShowMsgDetail.BackgroundImage, path + @"MsgWindow\TopToolBar-OpenMsgDetail.png");
                this.btn_UserShareFolder.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_UserShareFolder.BackgroundImage, path + @"MsgWindow\TopToolBar-ShareDirectory.png");
                this.btn_AddUser.BackgroundImage = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_AddUser.BackgroundImage, path + @"MsgWindow\TopToolBar-Multiple-Msg.png");

                // ToolStrip items carry their icon in Image rather than BackgroundImage. The font,
                // colour, screenshot and image files here are shared with the matching menu items
                // below.
                this.toolStripButton5.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripButton5.Image, path + @"MsgWindow\ToolBar-Font.png");
                this.toolStripButton7.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripButton7.Image, path + @"MsgWindow\ToolBar-Color.png");
                this.tool_FaceButton.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.tool_FaceButton.Image, path + @"MsgWindow\ToolBar-Face.png");
                this.toolStripDropDownButton2.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripDropDownButton2.Image, path + @"MsgWindow\ToolBar-Image.png");
                this.toolStripDropDownButton1.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripDropDownButton1.Image, path + @"MsgWindow\ToolBar-ScreenShot.png");
                this.btn_SendFlashScreen.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.btn_SendFlashScreen.Image, path + @"MsgWindow\ToolBar-ScreenFlash.png");
                this.toolStripButton3.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripButton3.Image, path + @"MsgWindow\ToolBar-Record.png");
                this.toolStripButton6.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripButton6.Image, path + @"MsgWindow\ToolBar-RecordPlay.png");
                this.toolStripDropDownButton3.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripDropDownButton3.Image, path + @"MsgWindow\ToolBar-ShowMsg.png");
                this.toolStripButton4.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.toolStripButton4.Image, path + @"MsgWindow\ToolBar-Close.png");

                // Menu items reuse icons from the UserMenu folder. Each item loads the file
                // separately, so the same file is read once per item that uses it.
                this.传送文件ToolStripMenuItem1.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.传送文件ToolStripMenuItem1.Image, path + @"UserMenu\SendFile.png");
                this.传送文件夹ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.传送文件夹ToolStripMenuItem.Image, path + @"UserMenu\SendDirectory.png");
                this.查看聊天记录ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.查看聊天记录ToolStripMenuItem.Image, path + @"UserMenu\ShowMsg.png");

                // Menu icons taken from the MsgWindow toolbar set, so the menu and the toolbar
                // show the same pictures.
                this.颜色ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.颜色ToolStripMenuItem.Image, path + @"MsgWindow\ToolBar-Color.png");
                this.字体ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.字体ToolStripMenuItem.Image, path + @"MsgWindow\ToolBar-Font.png");
                this.屏幕截图ToolStripMenuItem1.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.屏幕截图ToolStripMenuItem1.Image, path + @"MsgWindow\ToolBar-ScreenShot.png");
                this.图片ToolStripMenuItem1.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.图片ToolStripMenuItem1.Image, path + @"MsgWindow\ToolBar-Image.png");
                this.屏幕截图ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.屏幕截图ToolStripMenuItem.Image, path + @"MsgWindow\ToolBar-ScreenShot.png");
                this.查看聊天记录ToolStripMenuItem1.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.查看聊天记录ToolStripMenuItem1.Image, path + @"UserMenu\ShowMsg.png");

                this.传文件ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.传文件ToolStripMenuItem.Image, path + @"UserMenu\SendFile.png");
                this.传送文件夹ToolStripMenuItem1.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.传送文件夹ToolStripMenuItem1.Image, path + @"UserMenu\SendDirectory.png");

                // Edit-menu icons. 还原ToolStripMenuItem receives Redo.png, matching its place after
                // the undo item.
                this.撤消ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.撤消ToolStripMenuItem.Image, path + @"UserMenu\Undo.png");
                this.还原ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.还原ToolStripMenuItem.Image, path + @"UserMenu\Redo.png");
                this.剪切ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.剪切ToolStripMenuItem.Image, path + @"UserMenu\Cut.png");
                this.复制ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.复制ToolStripMenuItem.Image, path + @"UserMenu\Copy.png");
                this.粘贴ToolStripMenuItem.Image = SelnoRex.CysabexImageClass.SetButtonImage(this.粘贴ToolStripMenuItem.Image, path + @"UserMenu\Paste.png");
            }
            catch
            { }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only when called with disposing true are the designer-held components released.
            // components stays null when the designer added none.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base form is always disposed, whatever the value of disposing.
            base.Dispose(disposing);
        }
    }
}
