/*
 * Loads named string settings from a per-user XML table into the dialog's controls and writes them
 * back when OK is clicked. The static GetConfig and SaveConfig each open the whole file on every
 * call, find a row by its ItemName column and read or set its ItemValue. LoadConfig and
 * WriteConfig call them once per setting. Loading runs from the Load event, which needs MT to be
 * set by the caller, and control texts are translated afterwards when a non-default language is
 * selected. Booleans are stored as bool.ToString text and read back with bool.Parse, with a fixed
 * default kept when a value is missing or unreadable.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace SelnoRex
{
    public partial class SystemConfig : Form
    {
        public SystemConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be assigned before the form is shown, because the Load handler reads its Icon; if
        /// it is left null, loading throws before any setting is filled in.
        /// </summary>
        public MainHome MT;

        private static bool saveFailed;

        #region 载入配置
        private void SystemConfig_Load(object sender, EventArgs e)
        {
            this.Icon = MT.Icon;
            // Settings are loaded before SetLanguage, so translation changes only the control
            // captions and never the loaded values.
            LoadConfig();

            // A value of 0 keeps the captions set in the designer; any other value replaces them
            // through SetLanguage.
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                SetLanguage();
            }
        }

        private void LoadConfig()
        {
            //呼出热键
            string HotKey = GetConfig("HotKeys");
            // GetConfig returns "" both for a missing file and for a missing key, so either case
            // falls back to Z.
            if (HotKey == "")
            {
                HotKey = "Z";
            }
            txtHotKey.Text = HotKey;

            //Ctrl键
            bool CtrlKeys = true;
            // When the key is absent, GetConfig returns "" and bool.Parse("") throws
            // FormatException. The empty catch then keeps the default. With no settings file, for
            // example, CtrlKeys stays true and the Ctrl box comes up checked. Every try/catch pair
            // below works the same way.
            try { CtrlKeys = bool.Parse(GetConfig("CtrlKeys")); }
            catch { }
            chkCtrl.Checked = CtrlKeys;

            //Alt键
            bool AltKeys = false;
            try { AltKeys = bool.Parse(GetConfig("AltKeys")); }
            catch { }
            chkAlt.Checked = AltKeys;

            //Shift键
            bool ShiftKeys = true;
            try { ShiftKeys = bool.Parse(GetConfig("ShiftKeys")); }
            catch { }
            chkShift.Checked = ShiftKeys;

            //桌面截图热键
            string DeskTopHotKey = GetConfig("DesktopHotKeys");
            if (DeskTopHotKey == "")
            {
                DeskTopHotKey = "D";
            }
            txtDesktopKeys.Text = DeskTopHotKey;

            //桌面截图Ctrl键
            bool DeskCtrlKeys = true;
            try { DeskCtrlKeys = bool.Parse(GetConfig("DesktopCtrlKeys")); }
            catch { }
            chkDesktopCtrl.Checked = DeskCtrlKeys;

            //桌面截图Alt键
            bool DeskAltKeys = true;
            try { DeskAltKeys = bool.Parse(GetConfig("DesktopAltKeys")); }
            catch { }
            chkDesktopAlt.Checked = DeskAltKeys;

            //桌面截图Shift键
            bool DeskShiftKeys = false;
            try { DeskShiftKeys = bool.Parse(GetConfig("DesktopShiftKeys")); }
            catch { }
            chkDesktopShift.Checked = DeskShiftKeys;

            //杀毒软件地址
            txtScanFilePath.Text = GetConfig("KillSoftWare");

            //窗口是否关闭时隐藏
            bool CloseIsHide = false;
            try { CloseIsHide = bool.Parse(GetConfig("CloseIsHide")); }
            catch { }
            chkCloseIsHide.Checked = CloseIsHide;

            //窗口是否启动时隐藏
            bool AutoHide = true;
            try { AutoHide = bool.Parse(GetConfig("AutoHide")); }
            catch { }
            chkAutoHide.Checked = AutoHide;

            //是否自动更新在线状态
            bool AutoState = true;
            try { AutoState = bool.Parse(GetConfig("AutoState")); }
            catch { }
            chkAutoReState.Checked = AutoState;

            //默认保存路径
            txtRecvFileSavePath.Text = ClientStaticDataClass.GetUserRecvFileTempFolder;
            // The temp folder is set first so the box is never left empty. The stored path
            // replaces it, and a missing key gives "", which Directory.Exists reports as absent,
            // so the temp folder is restored.
            try
            {
                txtRecvFileSavePath.Text = GetConfig("AutoRecvFile_Path");
                if (!Directory.Exists(txtRecvFileSavePath.Text))
                {
                    txtRecvFileSavePath.Text = ClientStaticDataClass.GetUserRecvFileTempFolder;
                }
            }
            catch
            {
                txtRecvFileSavePath.Text = ClientStaticDataClass.GetUserRecvFileTempFolder;
            }

            //自动接收文件
            chk_AutoRecvFile.Checked = false;
            // Unchecked is set first so that a missing or unreadable value always leaves this box
            // off.
            try { chk_AutoRecvFile.Checked = bool.Parse(GetConfig("AutoRecvFiles")); }
            catch { }

            //显示主菜单
            chk_ShowMainMenu.Checked = ClientCustomClass.ShowMainMenu;

            //显示快捷菜单
            chk_ShortMenu.Checked = ClientCustomClass.ShowShortMenu;

            //启动后显示部门结构
            try { chk_Stract.Checked = bool.Parse(GetConfig("StartShowStract")); }
            catch { }

            //显示部门用户数量
            try { chk_ShowWorkGroupUserNum.Checked = bool.Parse(GetConfig("ShowWorkGroupUserNum")); }
            catch { }

            //接收后自动创建用户文件夹
            try{ chk_RecvFile_CreateFolder.Checked = bool.Parse(GetConfig("RecvFileCreateFolder")); }
            catch { }

            //自动离线发送
            try { chk_AutoOutlineSendFile.Checked = bool.Parse(GetConfig("AutoOutLineSend")); }
            catch { }
            
            //窗口置顶
            try { chk_TopWindow.Checked = bool.Parse(GetConfig("TopWindow")); }
            catch { }

            
        }
        #endregion

        #region 保存配置
        /// <summary>
        /// Each SaveConfig call reads and rewrites the whole file, so saving these settings takes
        /// one full read and write per key. SaveConfig logs its own errors and never throws; a
        /// failed save is recorded in saveFailed, so this method returns false when any key failed.
        /// </summary>
        private bool WriteConfig()
        {
             saveFailed = false;
             //呼出热键
             SaveConfig("HotKeys", this.txtHotKey.Text);
             // bool.ToString writes True or False, which bool.Parse in LoadConfig accepts on the
             // next load.
             SaveConfig("CtrlKeys", this.chkCtrl.Checked.ToString());
             SaveConfig("AltKeys", this.chkAlt.Checked.ToString());
             SaveConfig("ShiftKeys", this.chkShift.Checked.ToString());

             //杀毒软件地址
             SaveConfig("KillSoftWare", txtScanFilePath.Text);

             //窗口是否关闭时隐藏
             SaveConfig("CloseIsHide", this.chkCloseIsHide.Checked.ToString());

             //窗口是否启动时隐藏
             SaveConfig("AutoHide", this.chkAutoHide.Checked.ToString());

             //是否自动更新在线状态
             SaveConfig("AutoState", this.chkAutoReState.Checked.ToString());

             //文件接收保存路径
             SaveConfig("AutoRecvFile_Path", this.txtRecvFileSavePath.Text);

             //自动接收文件
             SaveConfig("AutoRecvFiles", this.chk_AutoRecvFile.Checked.ToString());

             //显示主菜单
             SaveConfig("ShowMainMeun", this.chk_ShowMainMenu.Checked.ToString());

             //显示快捷菜单
             SaveConfig("ShowShortMeun", chk_ShortMenu.Checked.ToString());

             //启动后显示部门结构
             SaveConfig("StartShowStract", this.chk_Stract.Checked.ToString());

             //显示部门用户数量
             SaveConfig("ShowWorkGroupUserNum", this.chk_ShowWorkGroupUserNum.Checked.ToString());

             //接收后自动创建用户文件夹
             SaveConfig("RecvFileCreateFolder", this.chk_RecvFile_CreateFolder.Checked.ToString());

             //自动离线发送
             SaveConfig("AutoOutLineSend", this.chk_AutoOutlineSendFile.Checked.ToString());

             //窗口置顶
             SaveConfig("TopWindow", this.chk_TopWindow.Checked.ToString());

             //桌面截图热键
             SaveConfig("DesktopHotKeys", this.txtDesktopKeys.Text);
             SaveConfig("DesktopCtrlKeys", this.chkDesktopCtrl.Checked.ToString());
             SaveConfig("DesktopAltKeys", this.chkDesktopAlt.Checked.ToString());
             SaveConfig("DesktopShiftKeys", this.chkDesktopShift.Checked.ToString());
             
             return !saveFailed;
        }

        /// <summary>
        /// Returns "" when the file does not exist, when no row matches, or when reading or
        /// filtering fails. Callers cannot tell a stored empty value from these cases.
        /// </summary>
        public static string GetConfig(string ItemName)
        {
            string SystemConfigPath = Path.Combine(ClientStaticDataClass.GetUserFolder, "CysabexSystemConfig.xml");
            if (!File.Exists(SystemConfigPath))
            {
                return "";
            }

            string ItemValue = "";

            DataTable SystemConfig = new DataTable("SystemConfig");
            try
            {
                SystemConfig.ReadXml(SystemConfigPath);
                // Single quotes are doubled so the name stays inside the filter literal; for
                // example, O'K becomes ItemName ='O''K'. A null name is treated as "". If several
                // rows match, only the first one is used.
                DataRow[] FindRows = SystemConfig.Select("ItemName ='" + (ItemName ?? "").Replace("'", "''") + "'");
                if (FindRows.Length > 0)
                {
                    ItemValue = FindRows[0]["ItemValue"].ToString();
                }
            }
            catch { }
            // Runs on both the success and the failure path because the catch swallows every
            // exception.
            SystemConfig.Dispose();

            return ItemValue;
        }

        /// <summary>
        /// Reads the existing table and updates the first row with this name, or appends a new row
        /// if none matches, then rewrites the file. Every other row is kept unchanged.
        /// </summary>
        public static void SaveConfig(string ItemName, string ItemValue)
        {
            try
            {
                string SystemConfigPath = Path.Combine(ClientStaticDataClass.GetUserFolder, "CysabexSystemConfig.xml");

                DataTable SystemConfig = new DataTable("SystemConfig");
                if (File.Exists(SystemConfigPath))
                {
                    SystemConfig.ReadXml(SystemConfigPath);
                }
                // These columns are needed when the file is new or was written without them;
                // without them, Select and the row assignments would fail.
                if (!SystemConfig.Columns.Contains("ItemName"))
                {
                    SystemConfig.Columns.Add("ItemName");
                }
                if (!SystemConfig.Columns.Contains("ItemValue"))
                {
                    SystemConfig.Columns.Add("ItemValue");
                }

                DataRow[] FindRows = SystemConfig.Select("ItemName ='" + (ItemName ?? "").Replace("'", "''") + "'");
                if (FindRows.Length > 0)
                {
                    FindRows[0]["ItemValue"] = ItemValue;
                }
                else
                {
                    DataRow NewRow = SystemConfig.NewRow();
                    NewRow["ItemName"] = ItemName;
                    NewRow["ItemValue"] = ItemValue;
                    SystemConfig.Rows.Add(NewRow);
                }
                // The schema is written with the data so the next ReadXml gets the column
                // definitions even when the table has no rows.
                SystemConfig.WriteXml(SystemConfigPath, XmlWriteMode.WriteSchema);
                SystemConfig.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are logged and recorded in saveFailed rather than thrown, so a failed save
                // leaves the file as it was.
                saveFailed = true;
                ClientStaticDataClass.LogWrite("保存系统设置异常:" + ex.ToString());
            }
        }
        #endregion

        /// <summary>保存
        /// </summary>
        private void BtnLogin_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.None, so the dialog only closes with OK
            // from this line, after all values are written.
            if (WriteConfig() == true)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>热键设置
        /// </summary>
        private void txtHotKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Stores the name of the Keys value, e.g. F5 gives "F5". The box is read-only, so the
            // key press does not add typed text. Pressing a modifier alone stores names such as
            // ControlKey.
            txtHotKey.Text = e.KeyCode.ToString();
        }

        /// <summary>清空
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // This literal is saved as it is. Because it is not empty, the next load keeps it
            // rather than falling back to Z.
            txtHotKey.Text = "NULL";
        }

        /// <summary>杀毒软件路径
        /// </summary>
        private void btn_Select_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Cancelling leaves the path unchanged. The dialog is disposed on both paths.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "*.exe|*.exe";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                dlg.Dispose();
                return;
            }
            txtScanFilePath.Text = dlg.FileName;
            dlg.Dispose();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only a confirmed selection replaces the receive path. The read-only box can be
            // changed only here or during loading.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                dlg.Dispose();
                return;
            }
            txtRecvFileSavePath.Text = dlg.SelectedPath;
            dlg.Dispose();
        }

        #region 应用系统语言
        /// <summary>
        /// 对系统设置界面的文字进行语言翻译
        /// </summary>
        public void SetLanguage()
        {
            // Each id is passed to SetControlText as written, with the intended text in the
            // trailing comment. Because all the calls share one try block, a failure stops every
            // caption after it and keeps their designer text.
            try
            {
                CysabexSetLanguage.SetControlText(this, 27);                 //系统设置
                CysabexSetLanguage.SetControlText(label1, 420);              //热键
                CysabexSetLanguage.SetControlText(btnClear, 276);            //清空
                CysabexSetLanguage.SetControlText(groupBox3, 766);           //接收文件设置

                CysabexSetLanguage.SetControlText(groupBox1, 419);           //热键呼出助手

                CysabexSetLanguage.SetControlText(label3, 767);              //文件接收默认路径
                CysabexSetLanguage.SetControlText(linkLabel1, 491);          //选择
                CysabexSetLanguage.SetControlText(chk_AutoRecvFile, 16);     //自动接收文件

                CysabexSetLanguage.SetControlText(label2, 605);              //文件接收后使用杀毒软件
                CysabexSetLanguage.SetControlText(btn_Select, 491);          //选择

                CysabexSetLanguage.SetControlText(chkCloseIsHide, 768);      //点击关闭按钮时窗口隐藏
                CysabexSetLanguage.SetControlText(chkAutoHide, 592);         //自动隐藏窗口
                CysabexSetLanguage.SetControlText(chkAutoReState, 596);      //自动转换在线状态

                CysabexSetLanguage.SetControlText(BtnLogin, 271);            //确定
                CysabexSetLanguage.SetControlText(BtnCancel, 272);           //取消

                CysabexSetLanguage.SetControlText(chk_Stract, 790);                //启动后显示部门结构
                CysabexSetLanguage.SetControlText(chk_ShowWorkGroupUserNum, 796);  //显示部门用户数量
                CysabexSetLanguage.SetControlText(chk_RecvFile_CreateFolder, 797); //接收后自动创建用户文件夹
                CysabexSetLanguage.SetControlText(chk_TopWindow, 808);  //窗口置顶
            }
            catch { }
        }
        #endregion
    }
}
