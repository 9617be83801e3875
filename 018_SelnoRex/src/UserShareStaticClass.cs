/*
 * Handles the peer-to-peer shared-folder protocol on both sides of a conversation. Incoming
 * messages reach DoCommand, which turns OtherData into a UserShareCommand and dispatches. Request
 * handlers check the share record, whether the share is granted to the sender (ShareForUser) and
 * whether the path stays inside it (PathInShare). They then touch the disk and answer through
 * MT.SendDataToServer. Reply handlers hand the received data to the open UserShareShowControls
 * window for that user, or queue a true/false outcome in ReCallbackList. A waiting thread collects
 * that outcome later by command id through GetCallBackData. MT must be assigned before any handler
 * can send a reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// 文件共享和漫游共用静态类
    /// </summary>
    public class UserShareStaticClass
    {
        //=======================================系统字符常量
        /// <summary>
        /// 共享用主窗体对象
        /// </summary>
        public static MainHome MT = null;
        /// <summary>
        /// 已连接到对方
        /// </summary>
        public const string H_Connected = "0";
        /// <summary>
        /// 确定下载的东西是文件或者是目录
        /// </summary>
        public const string H_IsFileOrFolder = "1";
        /// <summary>
        /// 加载目录时先加载绝对的子目录
        /// </summary>
        public const string H_FileStrut = "2";
        /// <summary>
        /// 加载目录时如果是文件发送文件信息
        /// </summary>
        public const string H_FileInfo = "3";
        /// <summary>
        /// 文件下载时双方交换信息,以及确定下一下的数据大小
        /// </summary>
        public const string H_FileByte = "4";
        /// <summary>
        /// 给下一段文件数据发送
        /// </summary>
        public const string H_FileContinue = "98";
        /// <summary>
        /// 终止连接
        /// </summary>
        public const string H_Close = "99";
        #region 用户已连接的共享窗体集合维护
            /// <summary>
            /// 已连接的共享窗体集合
            /// </summary>
            private static List<UserShareShowControls> _UserShareControls = new List<UserShareShowControls>();
            /// <summary>
            /// 添加共享窗体到集合
            /// </summary>
            /// <param name="usc"></param>
            public static void UserControls_Add(UserShareShowControls usc)
            {
                // The list object itself is the lock, so adding, removing and searching from
                // different threads never interleave.
                lock (_UserShareControls)
                {
                    // Adding the same window twice is ignored, so each window appears at most
                    // once.
                    if (_UserShareControls.Contains(usc) == false)
                        _UserShareControls.Add(usc);
                }
            }
            /// <summary>
            /// 从集合中移除共享窗体
            /// </summary>
            /// <param name="usc"></param>
            public static void UserControls_Remove(UserShareShowControls usc)
            {
                // Removing a window that is not in the list is a no-op.
                lock (_UserShareControls)
                {
                    if (_UserShareControls.Contains(usc))
                        _UserShareControls.Remove(usc);
                }
            }
            /// <summary>
            /// 查找对方窗体
            /// </summary>
            /// <param name="userno"></param>
            /// <returns></returns>
            private static UserShareShowControls UserControls_Find(string userno)
            {
                // Lookup is by the window's _UserNo, which the reply handlers match against the
                // sender of the incoming message.
                lock (_UserShareControls)
                {
                    // Returns the first match, so if two windows carried the same user number,
                    // only the earlier-added one would receive replies.
                    foreach (UserShareShowControls usc in _UserShareControls)
                    {
                        // Plain ordinal string equality, so user numbers must match exactly,
                        // including case.
                        if (usc._UserNo == userno)
                            return usc;
                    }
                }
                // Null means no share window is open for that user, and the caller drops the
                // reply.
                return null;
            }
        #endregion     
        #region 文件共享和漫游指令解析
        /// <summary>
        /// 文件共享指令
        /// </summary>
        public enum UserShareCommand
        {
            /// <summary>
            /// 请求获得整个共享目录的目录列表
            /// </summary>
            GetFolderList,
            /// <summary>
            /// 下载文件
            /// </summary>
            GetDownload,
            /// <summary>
            /// 上传文件
            /// </summary>
            GetUpload,
            /// <summary>
            /// 创建目录
            /// </summary>
            GetCreateFolder,
            /// <summary>
            /// 批量移动文件
            /// </summary>
            GetFileMove,
            /// <summary>
            /// 删除文件或目录
            /// </summary>
            GetDeleteFile,
            /// <summary>
            /// 获得指定目录下的文件列表
            /// </summary>
            GetFileList,
            /// <summary>
            /// 修改文件名
            /// </summary>
            GetRenameFile,
            /// <summary>
            /// 修改文件夹名称
            /// </summary>
            GetRenameFolder,
            /// <summary>
            /// 文件夹移动
            /// </summary>
            GetFolderMove,
            //=====================================-下面是对方回复的指令
            /// <summary>
            /// 对方回应发送了目录结构
            /// </summary>
            ReFolderList,
            /// <summary>
            /// 对方回应发送了文件列表
            /// </summary>
            ReFileList,
            /// <summary>
            /// 回应共享目录列表
            /// </summary>
            ReShareList,
            /// <summary>
            /// 只有确定和失败的指令
            /// </summary>
            ReCommand
        }
        /// <summary>
        /// 解析指令
        /// </summary>
        /// <param name="sns"></param>
        public static void DoCommand(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            // Every failure while parsing or dispatching is logged rather than thrown, so a bad
            // message never reaches the caller's receive loop.
            try
            {
                // OtherData holds the enum's ordinal as text, for example "13" → ReCommand →
                // DoCommand_ReFileAction. Non-numeric text throws a FormatException, which is
                // logged. A number outside the enum matches no case and is silently ignored.
                UserShareCommand usc = (UserShareCommand)int.Parse(sns.OtherData.ToString());
                // Ordinals follow declaration order: GetFolderList=0 through GetFolderMove=9 are
                // requests from the peer, and ReFolderList=10, ReFileList=11, ReShareList=12 and
                // ReCommand=13 are the peer's replies.
                switch (usc)
                {
                    // A GetFolderList request is served by DoCommand_GetShareList, which answers
                    // with either the share list or one share's folder tree.
                    case UserShareCommand.GetFolderList:
                        DoCommand_GetShareList(sns);
                        break;
                    case UserShareCommand.GetFileList:
                        DoCommand_GetFileList(sns);
                        break;
                    case UserShareCommand.GetRenameFile:
                        DoCommand_GetRenameFile(sns);
                        break;
                    case UserShareCommand.GetRenameFolder:
                        DoCommand_GetRenameFolder(sns);
                        break;
                    case UserShareCommand.GetDeleteFile:
                        DoCommand_GetDeleteFile(sns);
                        break;
                    case UserShareCommand.GetCreateFolder:
                        DoCommand_GetCreateFolder(sns);
                        break;
                    case UserShareCommand.GetFileMove:
                        DoCommand_GetFileMove(sns);
                        break;
                    case UserShareCommand.GetFolderMove:
                        DoCommand_GetFolderMove(sns);
                        break;
                    case UserShareCommand.ReShareList:
                        DoCommand_ReShareList(sns);
                        break;
                    case UserShareCommand.ReFolderList:
                        DoCommand_ReFolderList(sns);
                        break;
                    case UserShareCommand.ReFileList:
                        DoCommand_ReFileList(sns);
                        break;
                    // Every modifying request answers with ReCommand, so its reply only carries
                    // success or failure.
                    case UserShareCommand.ReCommand:
                        DoCommand_ReFileAction(sns);
                        break;
                    // Downloads and uploads are not done here. Each handler opens its own transfer
                    // window on the UI thread.
                    case UserShareCommand.GetDownload:
                        DoCommand_GetDownload(sns);
                        break;
                    case UserShareCommand.GetUpload:
                        DoCommand_GetUpload(sns);
                        break;
                }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("解析用户共享目录指令异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 发送获得共享的目录
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetShareList(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            // If the local online state is the zero value, Hide, Web or Mobile, the request is
            // dropped with no reply at all.
            try
            {
                //如果系统处于勿扰状态不予执行
                if ((int)ClientStaticDataClass.UserOnline == 0 || ClientStaticDataClass.UserOnline == UserOnlineState.Hide || ClientStaticDataClass.UserOnline == UserOnlineState.Web || ClientStaticDataClass.UserOnline == UserOnlineState.Mobile)
                    return;
                //请求任何一个目录（如果添加文件夹后不刷新共享目录可能导致不一致的问题）
                string folderid = null;
                // A null Detail asks for the whole list of shares visible to the sender. Otherwise
                // Detail is the UTF-8 id of one share whose folder tree is wanted.
                if (sns.Detail != null)
                    folderid = Encoding.UTF8.GetString(sns.Detail);
                //处理请求整个目录
                if (folderid == null)
                {
                    // Only the share rows available to the requesting user number are returned.
                    DataTable sdt = ClientUserDataBaseClass.ShareGetListForUser(sns.UserNo);
                    // A missing table and an empty table both end without a reply, so the
                    // requester simply sees nothing.
                    if (sdt == null)
                        return;
                    if (sdt.Rows.Count == 0)
                    {
                        sdt.Dispose();
                        return;
                    }
                    //返回目录对方可能未能接收所以使用捕获异常法
                    try
                    {
                        BelreRio.SelnoRex_Msg_Sturct msg = new BelreRio.SelnoRex_Msg_Sturct();
                        msg.Id = Guid.NewGuid().ToString("N");
                        msg.DataHead = "USFD";
                        // The whole DataTable is serialized. DoCommand_ReShareList on the other
                        // side deserializes it back into a DataTable.
                        msg.Detail = BelreRio.SelnoRex_Standard_Class.ObjectToBytes(sdt);
                        // The whole-list reply gets a fresh GUID as Id, while the folder-tree
                        // reply reuses the share id. This lets the receiver attach the tree to the
                        // right share.
                        msg.OtherData = ((int)UserShareCommand.ReShareList).ToString();
                        msg.UserNo = ClientStaticDataClass.UserNo;
                        msg.ToUserNo = sns.UserNo;
                        // Sending errors are swallowed, including a null MT, so a peer that cannot
                        // be reached costs only a lost reply.
                        MT.SendDataToServer(msg);
                    }
                    catch { }
                    return;
                }
                //如果请求指定的目录
                DataTable sdt2 = ClientUserDataBaseClass.ShareGetInfo(folderid);
                // The single-share branch checks the share record and its user grant before the
                // disk is read.
                if (sdt2 == null)
                    return;
                // ShareForUser reads row 0, so the Rows.Count test must run first. The ||
                // short-circuit guarantees that order.
                if (sdt2.Rows.Count == 0 || ShareForUser(sdt2, sns.UserNo) == false)
                {
                    sdt2.Dispose();
                    return;
                }
                // The share's local root path comes from the database row, not from the peer.
                string shpath = sdt2.Rows[0]["ShareFolderPath"].ToString();
                sdt2.Dispose();
                //获得目录结构中包含的所有目录
                string[] folderlist = Directory.GetDirectories(shpath, "*.*", SearchOption.AllDirectories);
                // A share with no subfolders produces no reply.
                if (folderlist.Length == 0)
                    return;
                // Each absolute path is reduced to a path relative to the share root, sent with
                // backslash separators.
                for (int i = 0; i < folderlist.Length; i++)
                {
                    // Example: shpath "D:\Share" and entry "D:\Share\a\b" give Substring(9) =
                    // "a\b". The +1 skips the separator after the root, so this relies on shpath
                    // having no trailing separator.
                    folderlist[i] = folderlist[i].Substring((shpath.Length + 1)).Replace(Path.DirectorySeparatorChar, '\\');
                }
                //返回目录对方可能未能接收所以使用捕获异常法
                try
                {
                    BelreRio.SelnoRex_Msg_Sturct msg = new BelreRio.SelnoRex_Msg_Sturct();
                    // The share id is echoed as Id so LoadSubFolderList can tell which share the
                    // tree belongs to.
                    msg.Id = folderid;
                    msg.DataHead = "USFD";
                    msg.Detail = BelreRio.SelnoRex_Standard_Class.ObjectToBytes(folderlist);
                    msg.OtherData = ((int)UserShareCommand.ReFolderList).ToString();
                    msg.UserNo = ClientStaticDataClass.UserNo;
                    msg.ToUserNo = sns.UserNo;
                    MT.SendDataToServer(msg);
                }
                catch { }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("共享目录请求得到目录信息异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 请求获得目录中的文件列表
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetFileList(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // For a file list, Id carries the share id and Detail carries the folder relative
                // to the share root.
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(sns.Id);
                if (sdt == null)
                    return;
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    return;
                }
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                // The requested folder is expected to start with a separator, because it is
                // appended directly to shpath, for example "D:\Share" + "\a".
                string requestfolder = Encoding.UTF8.GetString(sns.Detail);
                // The display path is built from the share's shown name plus the request in its
                // original backslash form, and is echoed back as the reply Id.
                string showtoppath = sdt.Rows[0]["ShareFolderShowName"].ToString() + requestfolder;
                // Backslashes from the wire are turned into the local separator before any
                // file-system use.
                requestfolder = requestfolder.Replace('\\', Path.DirectorySeparatorChar);
                sdt.Dispose();
                // A request that escapes the share root, for example "\..\Other", is dropped
                // without a reply.
                if (PathInShare(shpath, requestfolder) == false)
                    return;
                if (Directory.Exists(shpath + requestfolder) == false)
                    return;
                //获取目录下的文件列表
                string[] filelist = Directory.GetFiles(shpath + requestfolder, "*.*", SearchOption.TopDirectoryOnly);
                // An empty folder yields no reply, so the requester's list is left as it was.
                if (filelist.Length == 0)
                    return;
                string[] filesize = new string[filelist.Length];
                for (int i = 0; i < filelist.Length; i++)
                {
                    FileInfo sfi = new FileInfo(filelist[i]);
                    // Sizes are sent as formatted text. For example, 1234567 bytes becomes
                    // "1,234,567" under the current culture's group separator.
                    filesize[i] = String.Format("{0:N0}", sfi.Length);
                    // Only the bare file name is sent, so the requester never sees the local root
                    // path.
                    filelist[i] = Path.GetFileName(filelist[i]);
                }
                // Two parallel arrays where index i of filesize belongs to index i of filelist.
                // DoCommand_ReFileList unpacks them in that order.
                object[] sob = new object[] { filelist, filesize };
                //返回目录对方可能未能接收所以使用捕获异常法
                try
                {
                    BelreRio.SelnoRex_Msg_Sturct msg = new BelreRio.SelnoRex_Msg_Sturct();
                    msg.Id = showtoppath;
                    msg.DataHead = "USFD";
                    msg.Detail = BelreRio.SelnoRex_Standard_Class.ObjectToBytes(sob);
                    msg.OtherData = ((int)UserShareCommand.ReFileList).ToString();
                    msg.UserNo = ClientStaticDataClass.UserNo;
                    msg.ToUserNo = sns.UserNo;
                    MT.SendDataToServer(msg);
                }
                catch { }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求得到目录下的文件列表异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 请求对目录中的文件修改名称
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetRenameFile(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Detail is "shareId\noldPath\nnewPath", with both paths relative to the share
                // root. Fewer than three lines throws inside the inner try and is answered with
                // false.
                string[] filelist = Encoding.UTF8.GetString(sns.Detail).Replace('\\', Path.DirectorySeparatorChar).Split('\n');
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(filelist[0]);
                // Unlike the read-only requests, every rejection here is answered with false, so
                // the waiting dialog on the other side can close early.
                if (sdt == null)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                // Only shares whose ShareType is "1" accept changes. Any other type refuses
                // renames.
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                //目录路径
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();
                try
                {
                    // Both the old and new names must resolve inside the share, and the source
                    // file must exist.
                    if (PathInShare(shpath, filelist[1]) && PathInShare(shpath, filelist[2]) && File.Exists(shpath + filelist[1]))
                    {
                        // File.Move throws if the target name already exists. The catch below
                        // turns that into a false reply.
                        File.Move(shpath + filelist[1], shpath + filelist[2]);
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                        return;
                    }
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                }
                catch { DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false); }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求修改文件名异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 请求对目录中的文件夹修改名称
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetRenameFolder(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Same "shareId\noldPath\nnewPath" layout as a file rename, applied to a folder.
                string[] filelist = Encoding.UTF8.GetString(sns.Detail).Replace('\\', Path.DirectorySeparatorChar).Split('\n');
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(filelist[0]);
                if (sdt == null)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                //目录路径
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();
                try
                {
                    // Directory.Move requires the target not to exist. A collision or a locked
                    // folder falls into the catch and is answered with false.
                    if (PathInShare(shpath, filelist[1]) && PathInShare(shpath, filelist[2]) && Directory.Exists(shpath + filelist[1]))
                    {
                        Directory.Move(shpath + filelist[1], shpath + filelist[2]);
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                        return;
                    }
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                }
                catch { DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false); }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求修改文件夹名异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 请求删除文件或目录
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetDeleteFile(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Detail is "shareId\npaths\nisfile". For files, the second line may hold several
                // tab-separated relative paths.
                string[] filelist = Encoding.UTF8.GetString(sns.Detail).Replace('\\', Path.DirectorySeparatorChar).Split('\n');
                bool isfile = true;
                // A missing or unparsable third line leaves isfile true, so the request is treated
                // as a file deletion.
                try { isfile = bool.Parse(filelist[2]); }
                catch { }
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(filelist[0]);
                if (sdt == null)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                //目录路径
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();
                try
                {
                    if (isfile)
                    {
                        // Every path is validated before anything is deleted, so one bad or
                        // missing entry deletes nothing and answers false.
                        string[] delfilelist = filelist[1].Split('\t');
                        foreach (string f in delfilelist)
                        {
                            if (PathInShare(shpath, f) == false || File.Exists(shpath + f) == false)
                            {
                                DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                                return;
                            }
                        }
                        foreach (string f in delfilelist)
                        {
                            // Deletion runs in list order. An exception part-way leaves earlier
                            // files deleted and is answered with false by the catch.
                            File.Delete(shpath + f);
                        }
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                        return;
                    }
                    // Folder deletion is recursive, so besides the containment check the resolved
                    // target is compared with the share root itself. PathInShare accepts the root,
                    // and without this comparison a path such as "\" would wipe the whole share.
                    // An empty shpath is treated as the current directory, the same way
                    // PathInShare treats it.
                    if (PathInShare(shpath, filelist[1]) && Directory.Exists(shpath + filelist[1])
                        && string.Equals(Path.GetFullPath(shpath + filelist[1]).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), Path.GetFullPath(shpath.Length == 0 ? "." : shpath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase) == false)
                    {
                        Directory.Delete(shpath + filelist[1], true);
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                        return;
                    }
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                }
                catch { DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false); }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求删除文件或目录异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 请求创建文件夹
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetCreateFolder(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Detail is "shareId\nnewFolderPath", with the path relative to the share root.
                string[] filelist = Encoding.UTF8.GetString(sns.Detail).Replace('\\', Path.DirectorySeparatorChar).Split('\n');
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(filelist[0]);
                if (sdt == null)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                //目录路径
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();
                // An existing folder counts as failure rather than success, so the requester
                // learns that nothing new was created.
                if (PathInShare(shpath, filelist[1]) == false || Directory.Exists(shpath + filelist[1]))
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                try
                {
                    // CreateDirectory also creates any missing intermediate folders in the
                    // relative path.
                    Directory.CreateDirectory(shpath + filelist[1]);
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                    return;
                }
                catch { DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false); }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求创建文件夹失败:" + err.ToString());
                return;
            }
        }
        /// <summary>
        /// 请求批量移动文件
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetFileMove(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Detail is "shareId\nsources\ntargets", where the second and third lines are
                // tab-separated lists paired by index. This handler splits the text without
                // converting backslashes first.
                string[] filelist = Encoding.UTF8.GetString(sns.Detail).Split('\n');
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(filelist[0]);
                if (sdt == null)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                //目录路径
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();
                // The pairing assumes both lists have the same length. If the target list is
                // shorter, the index error is caught by the outer handler, which only logs, so no
                // reply is sent.
                string[] curfilelist = filelist[1].Split('\t');
                string[] newfilelist = filelist[2].Split('\t');
                // All pairs are checked first: both ends inside the share, the source present and
                // the target absent. A single bad pair aborts the batch before any file moves.
                for (int i = 0; i < curfilelist.Length; i++)
                {
                    if (PathInShare(shpath, curfilelist[i]) == false || PathInShare(shpath, newfilelist[i]) == false)
                    {
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                        return;
                    }
                    if (File.Exists(shpath + curfilelist[i]) == false)
                    {
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                        return;
                    }
                    if (File.Exists(shpath + newfilelist[i]) == true)
                    {
                        DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                        return;
                    }
                }
                try
                {
                    for (int i = 0; i < curfilelist.Length; i++)
                    {
                        // Moves run one by one. A failure part-way leaves earlier moves done and
                        // reports false.
                        File.Move(shpath + curfilelist[i], shpath + newfilelist[i]);
                    }
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                }
                catch { DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false); }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求移动文件异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 请求移动文件夹
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetFolderMove(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Detail is "shareId\ncurrentFolder\nnewFolder", both relative to the share root.
                string[] flinfo = Encoding.UTF8.GetString(sns.Detail).Split('\n');
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(flinfo[0]);
                if (sdt == null)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                //目录路径
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();
                // Full paths are joined here, but the containment check below still runs on the
                // raw relative parts.
                string curfolder = shpath + flinfo[1];
                string newfolder = shpath + flinfo[2];
                if (PathInShare(shpath, flinfo[1]) == false || PathInShare(shpath, flinfo[2]) == false)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                if (Directory.Exists(curfolder) == false)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                // An existing target folder is refused up front, so an existing folder is never
                // merged or overwritten.
                if (Directory.Exists(newfolder) == true)
                {
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false);
                    return;
                }
                try
                {
                    Directory.Move(curfolder, newfolder);
                    DoCommand_ReCallback(sns, UserShareCommand.ReCommand, true);
                }
                catch { DoCommand_ReCallback(sns, UserShareCommand.ReCommand, false); }
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("请求移动文件夹异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 判断共享目录是否共享给了请求的用户（ShareUsers 为 "(用户编号)\t" 的列表，空为所有人）
        /// </summary>
        /// <param name="sdt"></param>
        /// <param name="userno"></param>
        /// <returns></returns>
        private static bool ShareForUser(DataTable sdt, string userno)
        {
            // ShareUsers is a list of "(userNo)\t" entries, and an empty value grants the share to
            // everyone. Example: "(1001)\t(1002)\t" with userno "1002" matches because "(1002)\t"
            // is found. The brackets and tab stop "10" from matching inside "(1001)". The match
            // ignores case.
            string users = sdt.Rows[0]["ShareUsers"].ToString();
            return users.Length == 0 || users.IndexOf("(" + userno + ")\t", StringComparison.OrdinalIgnoreCase) >= 0;
        }
        /// <summary>
        /// 判断相对路径是否位于共享目录之内
        /// </summary>
        /// <param name="shpath"></param>
        /// <param name="relpath"></param>
        /// <returns></returns>
        private static bool PathInShare(string shpath, string relpath)
        {
            try
            {
                // An empty share path resolves against the current directory. Trailing separators
                // are trimmed so the root compares the same with or without them.
                string root = Path.GetFullPath(shpath.Length == 0 ? "." : shpath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // GetFullPath collapses ".." segments before the comparison. Example: root
                // "D:\Share" with "\..\Other" resolves to "D:\Other", which fails both tests
                // below.
                string full = Path.GetFullPath(shpath + relpath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // The root itself is accepted. Anything else must start with the root plus a
                // separator, so a sibling such as "D:\ShareX" is rejected. Any exception, such as
                // invalid path characters, is treated as outside.
                return string.Equals(full, root, StringComparison.OrdinalIgnoreCase)
                    || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            }
            catch { return false; }
        }
        /// <summary>
        /// 发送通用消息
        /// </summary>
        /// <param name="sns"></param>
        /// <param name="cmdtype"></param>
        /// <param name="finish"></param>
        private static void DoCommand_ReCallback(BelreRio.SelnoRex_Msg_Sturct sns, UserShareCommand cmdtype, bool finish)
        {
            try
            {
                BelreRio.SelnoRex_Msg_Sturct msg = new BelreRio.SelnoRex_Msg_Sturct();
                // The request Id is echoed so the requester can match this outcome to the command
                // it is waiting on.
                msg.Id = sns.Id;
                msg.DataHead = "USFD";
                // The outcome travels as the text of bool.ToString, "True" or "False".
                // DoCommand_ReFileAction reads it back with bool.Parse.
                msg.Detail = Encoding.UTF8.GetBytes(finish.ToString());
                msg.OtherData = ((int)cmdtype).ToString();
                msg.UserNo = ClientStaticDataClass.UserNo;
                msg.ToUserNo = sns.UserNo;
                MT.SendDataToServer(msg);
            }
            catch { }
        }
        /// <summary>
        /// 对方返回整个共享目录
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_ReShareList(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Replies are routed by the sender's user number. With no share window open for
                // that user, the data is dropped.
                UserShareShowControls usc = UserControls_Find(sns.UserNo);
                if (usc == null)
                    return;
                // A payload that does not deserialize to a DataTable yields null from the as-cast
                // and is ignored.
                DataTable sdt = BelreRio.SelnoRex_Standard_Class.BytesToObject(sns.Detail) as DataTable;
                if (sdt == null)
                    return;
                usc.LoadShareList(sdt);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("共享目录返回目录异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 对方返回了子目录列表
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_ReFolderList(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                UserShareShowControls usc = UserControls_Find(sns.UserNo);
                if (usc == null)
                    return;
                // The payload must be the string[] of relative folder paths built by
                // DoCommand_GetShareList. Id carries the share id.
                string[] folderlist = BelreRio.SelnoRex_Standard_Class.BytesToObject(sns.Detail) as string[];
                if (folderlist == null)
                    return;
                usc.LoadSubFolderList(sns.Id, folderlist);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("对方回复子目录结构信息异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 对方返回了文件列表
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_ReFileList(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                UserShareShowControls usc = UserControls_Find(sns.UserNo);
                if (usc == null)
                    return;
                // The payload is the two-element object[] built by DoCommand_GetFileList. Index 0
                // holds the names and index 1 the sizes, and either being the wrong type drops the
                // reply.
                object[] filelistandfilesize = BelreRio.SelnoRex_Standard_Class.BytesToObject(sns.Detail) as object[];
                if (filelistandfilesize == null)
                    return;
                string[] filelist = filelistandfilesize[0] as string[];
                if (filelist == null)
                    return;
                string[] filesize = filelistandfilesize[1] as string[];
                if (filesize == null)
                    return;
                // Id here is the display path the peer echoed, so the window can tell which folder
                // the files belong to.
                usc.LoadFiles(sns.Id, filelist, filesize);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("对方回复目录中的文件列表异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 对方回复文件修改状态
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_ReFileAction(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                // Outcomes are not pushed to any window. They are queued, and the thread waiting
                // on that command id picks them up through GetCallBackData.
                CallBackData cback = new CallBackData();
                cback.CommandId = sns.Id;
                // Text other than "True" or "False" (case ignored) throws, and the exception is
                // logged, so no outcome is queued and the waiter runs out its time.
                cback.Finish = bool.Parse(Encoding.UTF8.GetString(sns.Detail));
                ReCallbackList_Add(cback);
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("对方回复文件修改是否成功异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 用户请求下载文件
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetDownload(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                string commandid = sns.Id;
                // Detail is "folderId\nserverIp". A missing second line throws and is logged, and
                // no transfer window is shown.
                string[] finfo = Encoding.UTF8.GetString(sns.Detail).Split('\n');
                string folderid = finfo[0];
                string serverip = finfo[1];
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(folderid);
                if (sdt == null)
                    return;
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    return;
                }
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();

                // The transfer is handed to a separate window that carries the command id, share
                // root, target address and peer user number.
                UserShare_Download_Show usdl = new UserShare_Download_Show();
                usdl._CommandId = commandid;
                usdl._SharePath = shpath;
                //根据目录是否死映射选择发送文件的IP
                if (ClientServerDataClass.ClientGetMappingPortServerIsExists())
                    usdl._ServerIP = serverip;
                else
                    usdl._ServerIP = ClientStaticDataClass.ServerIp;
                usdl._UserNo = sns.UserNo;
                usdl.MT = MT;
                // Invoke runs ShowForm on MT's UI thread, since this handler runs on the message
                // thread.
                MT.Invoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(usdl.ShowForm));
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("用户请求下载文件异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 用户请求上传文件
        /// </summary>
        /// <param name="sns"></param>
        private static void DoCommand_GetUpload(BelreRio.SelnoRex_Msg_Sturct sns)
        {
            try
            {
                string commandid = sns.Id;
                string[] finfo = Encoding.UTF8.GetString(sns.Detail).Split('\n');
                string folderid = finfo[0];
                string serverip = finfo[1];
                DataTable sdt = ClientUserDataBaseClass.ShareGetInfo(folderid);
                if (sdt == null)
                    return;
                if (sdt.Rows.Count == 0 || ShareForUser(sdt, sns.UserNo) == false)
                {
                    sdt.Dispose();
                    return;
                }
                // Uploads need the same writable ShareType "1" as the modifying commands, while
                // downloads do not check it.
                if (sdt.Rows[0]["ShareType"].ToString() != "1")
                    return;
                string shpath = sdt.Rows[0]["ShareFolderPath"].ToString();
                sdt.Dispose();

                UserShare_Upload_Show usdl = new UserShare_Upload_Show();
                usdl._CommandId = commandid;
                // The upload window gets the share root with a trailing separator, whereas the
                // download window gets it without one.
                usdl._SharePath = shpath + Path.DirectorySeparatorChar;
                //根据目录是否死映射选择发送文件的IP
                if (ClientServerDataClass.ClientGetMappingPortServerIsExists())
                    usdl._ServerIP = serverip;
                else
                    usdl._ServerIP = ClientStaticDataClass.ServerIp;
                usdl._UserNo = sns.UserNo;
                usdl.MT = MT;
                MT.Invoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(usdl.ShowForm));
            }
            catch (Exception err)
            {
                ClientStaticDataClass.LogWrite("共享目录接受上传异常:" + err.ToString());
            }
        }
        /// <summary>
        /// 添加指令结果，以让发生请求的线程能获得相工的结果
        /// </summary>
        /// <param name="cback"></param>
        public static void ReCallbackList_Add(CallBackData cback)
        {
            // Called from the message thread while waiting dialogs poll from their own threads, so
            // the list is locked on both sides. Duplicate ids are allowed, and each poll consumes
            // one.
            lock (ReCallbackList)
            {
                ReCallbackList.Add(cback);
            }
        }
        /// <summary>
        /// 共享目录回调数据
        /// </summary>
        public struct CallBackData
        {
            /// <summary>
            /// 指令ID
            /// </summary>
            public string CommandId;
            /// <summary>
            /// 执行结果
            /// </summary>
            public bool Finish;
        }
        /// <summary>
        /// 共享目录回调队列
        /// </summary>
        private static List<CallBackData> ReCallbackList = new List<CallBackData>();
        /// <summary>
        /// 获得指令是否完成
        /// </summary>
        /// <param name="commandid"></param>
        /// <returns></returns>
        public static int GetCallBackData(string commandid)
        {
            // Returns 1 for a queued True, 0 for a queued False and -1 while nothing has arrived
            // for that id. A found entry is removed, so each outcome is read only once.
            lock (ReCallbackList)
            {
                foreach (CallBackData cback in ReCallbackList)
                {
                    if (cback.CommandId == commandid)
                    {
                        // Removing inside the foreach is acceptable only because the method
                        // returns immediately, before the enumerator advances again.
                        ReCallbackList.Remove(cback);
                        return cback.Finish == true ? 1 : 0;
                    }
                }
            }
            return -1;
        }
        #endregion
    }
}
