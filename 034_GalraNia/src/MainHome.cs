/*
 * Runs an auto-updater window that compares a local update XML manifest with the copy on a server
 * and downloads, backs up and installs changed files. On load, a background thread loads the local
 * manifest, fetches the server manifest into Temp and fills the list view with the files that need
 * downloading. A second thread then downloads each listed file into Temp and calls BackupTo.
 * BackupTo moves the old files into a time-stamped Backup folder, moves the new ones into place
 * and swaps in the new manifest. Listed components are then registered, the configured program is
 * started and the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

namespace GalraNia
{
    /// <summary>
    /// Borderless form; the list view items carry each file's data: Text is the download path, Tag
    /// the relative local path, ToolTipText the registration flag, and the named "State" subitem
    /// the status text.
    /// </summary>
    public class MainHome : Form
    {
        /// <summary>
        /// Used with ReleaseCapture in panel1_MouseDown to let the borderless form be dragged.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        public const int WM_NCLBUTTONDOWN = 0xA1;  //定义鼠标左键移动的值
        public const int HTCAPTION = 2;   //窗体移动的位置值

        
        /// <summary>
        /// Relative download paths queued for this run; its count sets the overall progress maximum
        /// and decides whether any download happens.
        /// </summary>
        private List<string> DownLoadFiles = new List<string>();
        /// <summary>
        /// Full local paths of queued files whose ISReg column is "true"; each is passed to
        /// regsvr32 after the files are replaced.
        /// </summary>
        private List<string> RegFiles = new List<string>();
        /// <summary>
        /// Size in bytes of each chunk read from the HTTP response in DownloadFileFun.
        /// </summary>
        private int _ReadLength = 1024;
        /// <summary>
        /// Created in MainHome_Load but started only by DownLoadVersionFile or btnStart_Click;
        /// later paused and resumed with Suspend and Resume.
        /// </summary>
        private Thread DownLoadThread;
        /// <summary>
        /// Path, relative to the startup folder, of the program launched when the updater finishes
        /// or is closed.
        /// </summary>
        private string Softwares;
        /// <summary>
        /// Process name compared case-insensitively in KillPro to find running copies of the
        /// program.
        /// </summary>
        private string SoftwareName;
        /// <summary>
        /// Base URL of the chosen update server; file paths are appended to it directly, so the
        /// manifest's ServerUrl must end with a slash.
        /// </summary>
        private string DownLoadPath;

        private IContainer components;
        private ListView listDownFileList;
        private ImageList imageList1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label label2;
        private ProgressBar pbFiles;
        private Label label3;
        private ProgressBar pbCount;
        private Label label1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Panel panel1;
        private Panel panel2;
        private Panel panel4;
        private PictureBox btnStart;
        private PictureBox btnClose;
        private PictureBox btnPass;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label label4;

        public MainHome()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ensures the Backup and Temp folders exist before any thread writes to them, then starts
        /// the manifest check in the background so the form stays responsive.
        /// </summary>
        private void MainHome_Load(object sender, EventArgs e)
        {
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Backup"));
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Temp"));
            Thread _Thread = new Thread(new ThreadStart(DownLoadVersionFile));
            _Thread.IsBackground = true;
            _Thread.Start();
            // Only created here; starting it is left to DownLoadVersionFile or btnStart_Click once
            // the list is filled.
            DownLoadThread = new Thread(new ThreadStart(DownFilesFun));
            DownLoadThread.IsBackground = true;
        }

        /// <summary>
        /// Looks for running processes whose trimmed, lower-cased name equals SoftwareName. If it
        /// finds any, it shows a blocking prompt, then kills one matching process per match
        /// counted. Any exception is swallowed, so a failed kill does not stop the update.
        /// </summary>
        private void KillPro()
        {
            try
            {
                Process[] Pro = Process.GetProcesses();
                //查找是否有布谷鸟主程序，如果有先关闭再更新
                int ProCount = 0;
                foreach (Process p in Pro)
                {
                    if (p.ProcessName.Trim().ToLower() == SoftwareName.Trim().ToLower())
                    {
                        ProCount = ProCount + 1;
                    }
                }
                // The prompt is shown before the kill loop, so the user can close the program
                // themselves before it is killed.
                if (ProCount > 0)
                {
                    ShowMsgBox("检测到系统中已有布谷鸟程序在运行，请将程序退出，再点击确认进行更新。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                for (int i = 0; i < ProCount; i++)
                {
                    // Each pass kills the first matching entry in the snapshot taken at the start
                    // and then moves to the next pass.
                    foreach (Process p in Pro)
                    {
                        if (p.ProcessName.Trim().ToLower() == SoftwareName.Trim().ToLower())
                        {
                            p.Kill();
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Signature used to marshal message boxes onto the UI thread.
        /// </summary>
        public delegate DialogResult ShowMsgBoxInvoke(string msgtext, MessageBoxButtons mbuttons, MessageBoxIcon mxicon);
        /// <summary>
        /// Runs ShowMsgBox_Fun on the form's thread through Control.Invoke and returns the button
        /// the user chose, so worker threads can show dialogs and wait for an answer.
        /// </summary>
        private DialogResult ShowMsgBox(string msgtext, MessageBoxButtons mbuttons, MessageBoxIcon mxicon)
        {
            ShowMsgBoxInvoke _Account = new ShowMsgBoxInvoke(ShowMsgBox_Fun);
            return (DialogResult)this.Invoke(_Account, new object[] { msgtext, mbuttons, mxicon });
        }
        private DialogResult ShowMsgBox_Fun(string msgtext, MessageBoxButtons mbuttons, MessageBoxIcon mxicon)
        {
            return MessageBox.Show(msgtext, "示例开发组", mbuttons, mxicon);
        }

        /// <summary>
        /// Decides which files need updating and then either starts the download thread or launches
        /// the program and closes. Any exception along the way, including a manifest path that
        /// leaves the application folder, lands in the outer catch.
        /// </summary>
        private void DownLoadVersionFile()
        {
            try
            {
                DataSet _LocalDataSet = new DataSet();
                // The manifest in the user's Documents subfolder takes priority; the copy in the
                // startup folder is used only when that one is missing.
                string sMDBPath = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "SelnoRex", "SelnoRexUpdate.xml");
                if (File.Exists(sMDBPath))
                {
                    _LocalDataSet.ReadXml(sMDBPath);
                }
                else
                {
                    _LocalDataSet.ReadXml(Path.Combine(Application.StartupPath, "SelnoRexUpdate.xml"));
                }
                Softwares = _LocalDataSet.Tables["StartFile"].Rows[0]["StartFiles"].ToString();
                SoftwareName = _LocalDataSet.Tables["StartFile"].Rows[0]["StartFilesName"].ToString();
                // The local UpdateNo is kept to compare with the server's.
                string _NewUpdateNo = _LocalDataSet.Tables["Version"].Rows[0]["UpdateNo"].ToString();
                // Clears leftover files from an earlier run; subfolders themselves are kept.
                string[] Files = Directory.GetFiles(Path.Combine(Application.StartupPath, "Temp"), "*.*", SearchOption.AllDirectories);
                foreach (string f in Files)
                {
                    File.Delete(f);
                }
                //从服务器下载最新的配置文件
                int ServerIndex = int.Parse(DateTime.Now.ToString("yyyyMMddHHmmss").Substring(13));
                // The server index is the last digit of the current seconds, so it is 0 to 9. For
                // example, at second 37 it is 7; with three servers listed, 7 is out of range and
                // falls back to 0. Rows past index 9 are never chosen.
                if (ServerIndex >= _LocalDataSet.Tables["UpdateServer"].Rows.Count)
                {
                    ServerIndex = 0;
                }
                DownLoadPath = _LocalDataSet.Tables["UpdateServer"].Rows[ServerIndex]["ServerUrl"].ToString();
                WebClient Client = new WebClient();
                // The server manifest lands in Temp, and BackupTo later moves it over the local
                // one.
                Client.DownloadFile(DownLoadPath + "SelnoRexUpdate.xml", Path.Combine(Application.StartupPath, "Temp", "SelnoRexUpdate.xml"));
                Client.Dispose();
                //记录本地数据
                DataTable Local = _LocalDataSet.Tables["UpdateFiles"].Copy();
                // The local file list was copied into Local first, so it survives disposing the
                // local DataSet.
                _LocalDataSet.Dispose();
                //读取服务器数据进行比对
                _LocalDataSet = new DataSet();
                _LocalDataSet.ReadXml(Path.Combine(Application.StartupPath, "Temp", "SelnoRexUpdate.xml"));

                // The server's start-file entries replace the local ones, so the program launched
                // afterwards is the one named by the new manifest.
                Softwares = _LocalDataSet.Tables["StartFile"].Rows[0]["StartFiles"].ToString();
                SoftwareName = _LocalDataSet.Tables["StartFile"].Rows[0]["StartFilesName"].ToString();

                // With the same UpdateNo, only missing or changed files are queued. With a
                // different UpdateNo, the else branch queues every file.
                if (_NewUpdateNo == _LocalDataSet.Tables["Version"].Rows[0]["UpdateNo"].ToString())
                {
                    for (int i = 0; i < _LocalDataSet.Tables["UpdateFiles"].Rows.Count; i++)
                    {
                        // _sFilePath is the absolute local target. _sDownFilePath is the same
                        // relative path with forward slashes, used as the URL suffix and the list
                        // item text.
                        string _sFilePath = Path.Combine(Application.StartupPath, (_LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString()).Replace('\\', Path.DirectorySeparatorChar));
                        string _sDownFilePath = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString().Replace("\\", "/") + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString();
                        // Throwing here abandons the whole update through the outer catch.
                        if (!IsInsideFolder(Application.StartupPath, _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString()))
                        {
                            throw new InvalidDataException("Update file path is outside the application folder.");
                        }
                        //没有文件时下载
                        if (!File.Exists(_sFilePath))
                        {
                            // A file missing on disk is always downloaded, whatever its version.
                            DownLoadFiles.Add(_sDownFilePath);
                            ListViewItem lvi = new ListViewItem(_sDownFilePath);
                            lvi.Tag = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString();
                            lvi.ToolTipText = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["ISReg"].ToString();
                            // Only the exact text "true", in any letter case, marks a file for
                            // registration.
                            if (lvi.ToolTipText.ToLower() == "true")
                            {
                                RegFiles.Add(_sFilePath);
                            }
                            ListViewItem.ListViewSubItem lvsif = new ListViewItem.ListViewSubItem();
                            lvsif.Name = "FileSize";
                            lvsif.Text = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Size"].ToString();
                            lvi.SubItems.Add(lvsif);
                            ListViewItem.ListViewSubItem lvsi3 = new ListViewItem.ListViewSubItem();
                            lvsi3.Name = "Version";
                            lvsi3.Text = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Version"].ToString();
                            lvi.SubItems.Add(lvsi3);
                            ListViewItem.ListViewSubItem lvsi4 = new ListViewItem.ListViewSubItem();
                            lvsi4.Name = "State";
                            lvsi4.Text = "等待下载";
                            lvi.SubItems.Add(lvsi4);
                            // Image index 0 is the ready icon; DownFilesFun switches it to 1, 2 or
                            // 3 as the download progresses.
                            lvi.ImageIndex = 0;
                            this.listDownFileList.Items.Add(lvi);
                        }
                        else
                        {
                            //是否上最新版本
                            DataRow[] _DataRow = Local.Select("FileName ='" + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString().Replace("'", "''") + "' And Version ='" + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Version"].ToString().Replace("'", "''") + "'");
                            // The filter above matches local rows by FileName and Version only,
                            // with single quotes doubled for DataTable expression syntax. The
                            // FilePath is not compared.
                            if (_DataRow.Length == 0)//没找到与服务器最新文件一至，要重新下载
                            {
                                DownLoadFiles.Add(_sDownFilePath);
                                ListViewItem lvi = new ListViewItem(_sDownFilePath);
                                lvi.Tag = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString();
                                lvi.ToolTipText = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["ISReg"].ToString();
                                if (lvi.ToolTipText.ToLower() == "true")
                                {
                                    RegFiles.Add(_sFilePath);
                                }
                                ListViewItem.ListViewSubItem lvsif = new ListViewItem.ListViewSubItem();
                                lvsif.Name = "FileSize";
                                lvsif.Text = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Size"].ToString();
                                lvi.SubItems.Add(lvsif);
                                ListViewItem.ListViewSubItem lvsi3 = new ListViewItem.ListViewSubItem();
                                lvsi3.Name = "Version";
                                lvsi3.Text = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Version"].ToString();
                                lvi.SubItems.Add(lvsi3);
                                ListViewItem.ListViewSubItem lvsi4 = new ListViewItem.ListViewSubItem();
                                lvsi4.Name = "State";
                                lvsi4.Text = "等待下载";
                                lvi.SubItems.Add(lvsi4);
                                lvi.ImageIndex = 0;
                                this.listDownFileList.Items.Add(lvi);
                            }
                        }
                    }
                }
                else
                {
                    // Every file listed on the server is queued, even if the same version is
                    // already on disk.
                    for (int i = 0; i < _LocalDataSet.Tables["UpdateFiles"].Rows.Count; i++)
                    {
                        string _sFilePath = Path.Combine(Application.StartupPath, (_LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString()).Replace('\\', Path.DirectorySeparatorChar));
                        string _sDownFilePath = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString().Replace("\\", "/") + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString();
                        if (!IsInsideFolder(Application.StartupPath, _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString()))
                        {
                            throw new InvalidDataException("Update file path is outside the application folder.");
                        }
                        DownLoadFiles.Add(_sDownFilePath);
                        ListViewItem lvi = new ListViewItem(_sDownFilePath);
                        lvi.Tag = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FilePath"].ToString() + _LocalDataSet.Tables["UpdateFiles"].Rows[i]["FileName"].ToString();
                        lvi.ToolTipText = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["ISReg"].ToString();
                        if (lvi.ToolTipText.ToLower() == "true")
                        {
                            RegFiles.Add(_sFilePath);
                        }
                        ListViewItem.ListViewSubItem lvsif = new ListViewItem.ListViewSubItem();
                        lvsif.Name = "FileSize";
                        lvsif.Text = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Size"].ToString();
                        lvi.SubItems.Add(lvsif);
                        ListViewItem.ListViewSubItem lvsi3 = new ListViewItem.ListViewSubItem();
                        lvsi3.Name = "Version";
                        lvsi3.Text = _LocalDataSet.Tables["UpdateFiles"].Rows[i]["Version"].ToString();
                        lvi.SubItems.Add(lvsi3);
                        ListViewItem.ListViewSubItem lvsi4 = new ListViewItem.ListViewSubItem();
                        lvsi4.Name = "State";
                        lvsi4.Text = "等待下载";
                        lvi.SubItems.Add(lvsi4);
                        lvi.ImageIndex = 0;
                        this.listDownFileList.Items.Add(lvi);
                    }
                }

                // One step per queued file; DownFilesFun steps it after each successful download.
                this.pbCount.Maximum = DownLoadFiles.Count;
                this.pbCount.Step = 1;
                // With nothing to download, the form closes straight away after launching the
                // program.
                if (DownLoadFiles.Count > 0)
                {
                    this.Visible = true;
                    this.btnPass.Enabled = true;
                    this.btnStart.Enabled = false;
                    KillPro();
                    // Resume covers a thread that is already running but paused; otherwise it is
                    // started for the first time.
                    if (DownLoadThread.IsAlive)
                    {
                        DownLoadThread.Resume();
                    }
                    else
                    {
                        DownLoadThread.Start();
                    }
                }
                else
                {
                    try
                    {
                        Process.Start(Path.Combine(Application.StartupPath, Softwares));
                    }
                    catch
                    {

                    }
                    this.Close();
                }
            }
            catch
            {
                try
                {
                    // If the manifest cannot be read or processed, a fixed executable name is
                    // launched, because Softwares may not have been set.
                    Process.Start(Path.Combine(Application.StartupPath, "SelnoRex.exe"));
                }
                catch
                {

                }
                this.Close();
            }
        }

        /// <summary>
        /// Resolves relativePath against baseFolder and accepts it only if the result lies strictly
        /// below that folder. For example, with base C:\App, "bin\a.dll" resolves to
        /// C:\App\bin\a.dll and passes, while "..\x.dll" resolves to C:\x.dll and fails. A path
        /// that resolves to the folder itself fails the length check.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string relativePath)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(root + relativePath.Replace('\\', Path.DirectorySeparatorChar));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }

        /// <summary>
        /// Downloads the list items in order into Temp, mirroring each item's relative path. A
        /// failed download stops the loop and returns before BackupTo, leaving the form open. An
        /// exception on one item is shown, and the loop moves on to the next without stepping the
        /// overall bar.
        /// </summary>
        private void DownFilesFun()
        {
            for (int i = 0; i < this.listDownFileList.Items.Count; i++)
            {
                ListViewItem lvi = this.listDownFileList.Items[i];
                try
                {
                    lvi.ForeColor = Color.Red;
                    lvi.ImageIndex = 1;
                    lvi.SubItems["State"].Text = "正在下载";
                    lvi.EnsureVisible();
                    // Both the Temp copy's folder and the final target folder are created here, so
                    // the later moves in BackupTo have somewhere to go.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Application.StartupPath, "Temp", lvi.Tag.ToString().Replace('\\', Path.DirectorySeparatorChar))));
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Application.StartupPath, lvi.Tag.ToString().Replace('\\', Path.DirectorySeparatorChar))));
                    if (DownloadFileFun(lvi.Text, Path.Combine(Application.StartupPath, "Temp", lvi.Tag.ToString().Replace('\\', Path.DirectorySeparatorChar))))
                    {
                        lvi.ImageIndex = 2;
                        lvi.SubItems["State"].Text = "下载完成";
                    }
                    else
                    {
                        lvi.ImageIndex = 3;
                        lvi.SubItems["State"].Text = "下载失败";
                        this.btnPass.Enabled = false;
                        ShowMsgBox("下载失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    lvi.ForeColor = Color.Black;
                    pbCount.PerformStep();
                }
                catch (Exception ex)
                {
                    ShowMsgBox(ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.listDownFileList.Focus();
            }
            // Closing and pausing are disabled once files start being replaced.
            this.btnClose.Enabled = false;
            this.btnPass.Enabled = false;
            // Registration runs only after a successful replace, so regsvr32 sees the new files at
            // their final paths.
            if (BackupTo())
            {
                for (int i = 0; i < RegFiles.Count; i++)
                {
                    try
                    {
                        // The path is quoted so paths containing spaces reach regsvr32 as one
                        // argument.
                        Process.Start("regsvr32.exe", "\"" + RegFiles[i] + "\"");
                    }
                    catch (Exception)
                    {
                        ShowMsgBox("组件注册失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                ShowMsgBox("自动更新已完成!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    Process.Start(Path.Combine(Application.StartupPath, Softwares));
                }
                catch
                {

                }
                this.Close();
            }
            else
            {
                // Even when the replace fails, the program is still launched before the form
                // closes.
                ShowMsgBox("自动更新失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    Process.Start(Path.Combine(Application.StartupPath, Softwares));
                }
                catch
                {

                }
                this.Close();
            }
        }

        /// <summary>
        /// Makes the same start-or-resume choice as DownLoadVersionFile and closes the program
        /// first through KillPro.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.btnPass.Enabled = true;
            this.btnStart.Enabled = false;
            KillPro();
            if (DownLoadThread.IsAlive)
            {
                DownLoadThread.Resume();
            }
            else
            {
                DownLoadThread.Start();
            }
        }

        /// <summary>
        /// Pauses the download thread unless it is already suspended and swaps the enabled state of
        /// the two buttons so only Start can be used next.
        /// </summary>
        private void btnPass_Click(object sender, EventArgs e)
        {
            if (DownLoadThread.ThreadState != System.Threading.ThreadState.Suspended)
            {
                this.btnPass.Enabled = false;
                this.btnStart.Enabled = true;
                DownLoadThread.Suspend();
            }
        }

        /// <summary>
        /// Truncates or creates savepath first, then streams the response to it in chunks and
        /// advances pbFiles by the bytes written. It returns true only when the stream ends
        /// normally; an exception is shown and the result is false.
        /// </summary>
        private bool DownloadFileFun(string fileurl, string savepath)
        {
            FileStream wStream = new FileStream(savepath, FileMode.Create, FileAccess.Write);
            try
            {
                HttpWebRequest _HttpWebReq = WebRequest.Create(this.DownLoadPath + fileurl) as HttpWebRequest;
                if (_HttpWebReq != null)
                {
                    this.pbFiles.Value = 0;
                    // The bar's maximum is the response's declared ContentLength.
                    pbFiles.Maximum = (int)_HttpWebReq.GetResponse().ContentLength; ;
                    Stream _RespStream = _HttpWebReq.GetResponse().GetResponseStream();
                    byte[] _ReadByte = new byte[_ReadLength];
                    int _ByteRead = 0;
                    while ((_ByteRead = _RespStream.Read(_ReadByte, 0, _ReadByte.Length)) > 0)
                    {
                        wStream.Write(_ReadByte, 0, _ByteRead);
                        wStream.Flush();
                        pbFiles.Increment(_ByteRead);
                    }
                    _RespStream.Close();
                    wStream.Dispose();
                    return true;
                }
                else
                {
                    wStream.Dispose();
                    return false;
                }
            }
            catch (Exception ex)
            {
                ShowMsgBox(ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            wStream.Close();
            return false;
        }

        /// <summary>
        /// Closes running copies first so their files can be moved. Then it moves each listed file
        /// that exists into a Backup subfolder named from the current time down to ten-thousandths
        /// of a second, keeping the relative layout. It moves the Temp copies into place and swaps
        /// the manifests. Any exception returns false, and moves already done are not undone.
        /// </summary>
        private bool BackupTo()
        {
            try
            {
                KillPro();
                string _BackupFilePath = Path.Combine(Application.StartupPath, "Backup", DateTime.Now.ToString("yyyyMMddHHmmssffff")) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(_BackupFilePath);
                //备份到目录
                for (int i = 0; i < this.listDownFileList.Items.Count; i++)
                {
                    string _sFilePath = Path.Combine(Application.StartupPath, this.listDownFileList.Items[i].Tag.ToString().Replace('\\', Path.DirectorySeparatorChar));
                    if (File.Exists(_sFilePath))
                    {
                        Directory.CreateDirectory(_BackupFilePath + Path.GetDirectoryName(this.listDownFileList.Items[i].Tag.ToString().Replace('\\', Path.DirectorySeparatorChar)));
                        File.Move(_sFilePath, _BackupFilePath + this.listDownFileList.Items[i].Tag.ToString().Replace('\\', Path.DirectorySeparatorChar));
                    }
                }
                //覆盖文件
                for (int i = 0; i < this.listDownFileList.Items.Count; i++)
                {
                    string File1 = Path.Combine(Application.StartupPath, this.listDownFileList.Items[i].Tag.ToString().Replace('\\', Path.DirectorySeparatorChar));
                    string File2 = Path.Combine(Application.StartupPath, "Temp", this.listDownFileList.Items[i].Tag.ToString().Replace('\\', Path.DirectorySeparatorChar));
                    File.Move(File2, File1);
                }
                //重建配置文件
                File.Move(Path.Combine(Application.StartupPath, "SelnoRexUpdate.xml"), _BackupFilePath + "SelnoRexUpdate.xml");
                File.Move(Path.Combine(Application.StartupPath, "Temp", "SelnoRexUpdate.xml"), Path.Combine(Application.StartupPath, "SelnoRexUpdate.xml"));
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Asks for confirmation, and only on Yes launches the program and closes, abandoning the
        /// update.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (ShowMsgBox("是否关闭自动更新?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    Process.Start(Path.Combine(Application.StartupPath, Softwares));
                }
                catch
                {

                }
                this.Close();
            }
        }

        /// <summary>
        /// Releasing mouse capture and sending a caption-area left-button-down lets Windows drag
        /// the borderless form as if its title bar were held.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();    //找到当前应用程序的焦点并释放
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);   //发送消息，将光标的坐标进行偏移量
        }

        /// <summary>
        /// The title-bar close icon behaves like btnClose: confirm, launch the program, close.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            if (ShowMsgBox("是否关闭自动更新?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    Process.Start(Path.Combine(Application.StartupPath, Softwares));
                }
                catch
                {

                }
                this.Close();
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Disposes the designer container, which owns the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form's controls. The image list order (ready, downloading, finish, error)
        /// must match the ImageIndex values 0 to 3 used elsewhere. btnStart begins disabled, and
        /// Load is wired to MainHome_Load here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainHome));
            this.listDownFileList = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.label2 = new Label();
            this.pbFiles = new ProgressBar();
            this.label3 = new Label();
            this.pbCount = new ProgressBar();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.label4 = new Label();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.panel2 = new Panel();
            this.btnClose = new PictureBox();
            this.btnPass = new PictureBox();
            this.btnStart = new PictureBox();
            this.panel4 = new Panel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.btnClose)).BeginInit();
            ((ISupportInitialize)(this.btnPass)).BeginInit();
            ((ISupportInitialize)(this.btnStart)).BeginInit();
            this.SuspendLayout();
            // 
            // listDownFileList
            // 
            this.listDownFileList.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4});
            this.listDownFileList.FullRowSelect = true;
            this.listDownFileList.Location = new Point(13, 90);
            this.listDownFileList.Name = "listDownFileList";
            this.listDownFileList.Size = new Size(485, 128);
            this.listDownFileList.SmallImageList = this.imageList1;
            this.listDownFileList.TabIndex = 0;
            this.listDownFileList.UseCompatibleStateImageBehavior = false;
            this.listDownFileList.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "文件名";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "大小(K)";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "版本号";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "状态";
            this.columnHeader4.Width = 80;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ready.png");
            this.imageList1.Images.SetKeyName(1, "downloading.png");
            this.imageList1.Images.SetKeyName(2, "finish.png");
            this.imageList1.Images.SetKeyName(3, "error.png");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(12, 75);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "下载列表:";
            // 
            // pbFiles
            // 
            this.pbFiles.BackColor = Color.LightCyan;
            this.pbFiles.Location = new Point(177, 57);
            this.pbFiles.Name = "pbFiles";
            this.pbFiles.Size = new Size(321, 11);
            this.pbFiles.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(112, 56);
            this.label3.Name = "label3";
            this.label3.Size = new Size(59, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "当前文件:";
            // 
            // pbCount
            // 
            this.pbCount.BackColor = Color.LightCyan;
            this.pbCount.Location = new Point(177, 27);
            this.pbCount.Name = "pbCount";
            this.pbCount.Size = new Size(321, 11);
            this.pbCount.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(112, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(59, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "总 进 度:";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(512, 28);
            this.panel1.TabIndex = 14;
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(6, 8);
            this.label4.Name = "label4";
            this.label4.Size = new Size(89, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "布谷鸟自动更新";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.Location = new Point(490, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(16, 16);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Location = new Point(471, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnPass);
            this.panel2.Controls.Add(this.btnStart);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.listDownFileList);
            this.panel2.Controls.Add(this.pbFiles);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.pbCount);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(512, 257);
            this.panel2.TabIndex = 15;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.Image = ((Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.Location = new Point(440, 224);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(58, 23);
            this.btnClose.SizeMode = PictureBoxSizeMode.AutoSize;
            this.btnClose.TabIndex = 17;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnPass
            // 
            this.btnPass.BackColor = Color.Transparent;
            this.btnPass.Cursor = Cursors.Hand;
            this.btnPass.Image = ((Image)(resources.GetObject("btnPass.Image")));
            this.btnPass.Location = new Point(376, 224);
            this.btnPass.Name = "btnPass";
            this.btnPass.Size = new Size(58, 23);
            this.btnPass.SizeMode = PictureBoxSizeMode.AutoSize;
            this.btnPass.TabIndex = 16;
            this.btnPass.TabStop = false;
            this.btnPass.Click += new EventHandler(this.btnPass_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = Color.Transparent;
            this.btnStart.Cursor = Cursors.Hand;
            this.btnStart.Enabled = false;
            this.btnStart.Image = ((Image)(resources.GetObject("btnStart.Image")));
            this.btnStart.Location = new Point(312, 224);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(58, 23);
            this.btnStart.SizeMode = PictureBoxSizeMode.AutoSize;
            this.btnStart.TabIndex = 15;
            this.btnStart.TabStop = false;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = ((Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Location = new Point(33, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(72, 64);
            this.panel4.TabIndex = 14;
            // 
            // MainHome
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(512, 286);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainHome";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自动更新";
            this.Load += new EventHandler(this.MainHome_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((ISupportInitialize)(this.btnClose)).EndInit();
            ((ISupportInitialize)(this.btnPass)).EndInit();
            ((ISupportInitialize)(this.btnStart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
