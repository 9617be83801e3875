/*
 * Serves one connected TCP client for a document store: it reads length-prefixed command messages,
 * maps each to a folder under the document root, and creates folders, receives an uploaded file or
 * streams files back. Each incoming message is a 4-byte length followed by a UTF-8, tab-separated
 * command. Control moves through chained asynchronous callbacks: the header read, then the body
 * read, then the command handler, which either starts the next header read or first runs a raw
 * upload or download transfer. Replies are 3-byte status records with optional data. The socket,
 * the current file stream and the per-connection base folder are shared by all of these steps.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;

namespace LordaRa
{
    #region CysabexStudioTcpFileServerClientItemClass分布式客户端类
    public class CysabexStudioTcpFileServerClientItemClass
    {
        /// <summary>
        /// UserCommandFilePath is resolved from the first command only and then reused as the base
        /// folder for every later command on this connection.
        /// </summary>
        private string _Id; public string DocumentFilePath; private string UserCommandFilePath; public Socket PSocket;
        /// <summary>
        /// head_RecvLength and detail_RecvLength keep the bytes received so far, so a partial read
        /// resumes at the right offset; errornum counts consecutive zero-length reads.
        /// </summary>
        private int head_RecvLength; private byte[] detail_byte; private int detail_RecvLength; private int errornum;
        /// <summary>
        /// _tempFileStream is used both for an upload target and for the file being downloaded;
        /// file_length is the number of upload bytes still expected; _DownFileCountLength is the
        /// byte total of the whole queued download.
        /// </summary>
        private FileStream _tempFileStream; private long file_length; private bool is_wait; private string _DownLoadPath; private ulong _DownFileCountLength;
        public CysabexStudioTcpFileServerClientItemClass(string _DocumentFilePath)
        {
            DocumentFilePath = _DocumentFilePath;
        }
        private byte[] head_byte = new byte[4];
        private byte[] recv_file_temp_byte = new byte[4096 * 1];
        /// <summary>
        /// Holds the full paths of the files still to be sent to the client; one path is taken off
        /// for each send-next-file request.
        /// </summary>
        private Queue<string> _DownLoadFileList = new Queue<string>();
        /// <summary>
        /// PSocket must be assigned before this is called. The client's remote endpoint text is
        /// sent as the first framed message.
        /// </summary>
        public void Start()
        {
            try
            {
                this._Id = PSocket.RemoteEndPoint.ToString();
                byte[] idbyte = System.Text.Encoding.UTF8.GetBytes(this._Id);
                SendData(idbyte);
            }
            catch { }
            // The header read starts even if sending the id failed, because that failure is
            // swallowed above.
            Recv_Head();
        }
        private void Recv_Head()
        {
            try
            {
                if (PSocket.Connected == false) return;
                detail_byte = null; detail_RecvLength = 0;
                // The offset and count resume after any header bytes already read, so a 4-byte
                // header split over several reads is completed here.
                PSocket.BeginReceive(head_byte, head_RecvLength, head_byte.Length - head_RecvLength, SocketFlags.None, new AsyncCallback(Recv_Head_CallBack), null);
            }
            catch (Exception) { Close(); }
        }

        private void Recv_Head_CallBack(IAsyncResult ar)
        {
            try
            {
                int length = PSocket.EndReceive(ar);
                // A zero-length read is not treated as an immediate disconnect: each one sleeps
                // 500 ms, and the 51st in a row closes the connection, after about 25 seconds.
                if (length == 0)
                {
                    errornum++;
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 50) { Close(); return; }
                }
                else
                    errornum = 0;
                head_RecvLength += length;
                if (head_RecvLength < head_byte.Length)
                {
                    Recv_Head();
                    return;
                }
                head_RecvLength = 0; detail_RecvLength = 0;
                //读头 
                int detail_len = BitConverter.ToInt32(head_byte, 0);
                Array.Clear(head_byte, 0, head_byte.Length);
                detail_byte = new byte[detail_len];
                Recv_Detail();
            }
            catch { Close(); }
        }
        private void Recv_Detail()
        {
            try
            {
                PSocket.BeginReceive(detail_byte, detail_RecvLength, detail_byte.Length - detail_RecvLength, SocketFlags.None, new AsyncCallback(Recv_Detail_Callback), null);
            }
            catch { Close(); }
        }
        private void Recv_Detail_Callback(IAsyncResult ar)
        {
            try
            {
                int length = PSocket.EndReceive(ar);
                if (length == 0)
                {
                    errornum++;
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 50) { Close(); return; }
                }
                else
                    errornum = 0;
                detail_RecvLength += length;
                if (detail_RecvLength < detail_byte.Length)
                {
                    Recv_Detail();
                    return;
                }
                // The command gets its own copy, because the next Recv_Head sets detail_byte to
                // null.
                byte[] t = new byte[detail_byte.Length];
                Array.Copy(detail_byte, 0, t, 0, detail_byte.Length);
                //解析分析命令
                recvDataDoFun(t);                             //并发送命令反馈
            }
            catch { Close(); }
        }
        /// <summary>
        /// Fields after the tab split: [0] is the command, [1] the document area, [2] a subfolder,
        /// [3] and [4] further path parts, and [5] a semicolon-separated list of names. A message
        /// with fewer fields throws, and the catch closes the connection.
        /// </summary>
        private void recvDataDoFun(byte[] allbytes)
        {
            try
            {
                // Backslashes become forward slashes before splitting, so every path built below
                // uses "/".
                string[] _allinfo = Encoding.UTF8.GetString(allbytes).Replace('\\', '/').Split('\t');
                string savepath = null;
                if (this.UserCommandFilePath == null)
                {
                    // Area codes select a root: "0" OutlineFiles/[4]/[3]/[2], "1"
                    // UserDocuments/[3], "2" WorkGroupDocuments/[4], "3" MsgGroupDocuments/[4],
                    // "4" ShareDocuments, each with /[2] added when [2] is not empty. For example,
                    // "0\t1\tproj\tu01\tg\ta;b" gives root/UserDocuments/u01/proj and creates
                    // folders a and b there.
                    switch (_allinfo[1])
                    {
                        case "0": this.UserCommandFilePath = DocumentFilePath + "/OutlineFiles/" + _allinfo[4] + "/" + _allinfo[3] + "/" + _allinfo[2]; break;
                        case "1":
                            if (_allinfo[2] != "") this.UserCommandFilePath = DocumentFilePath + "/UserDocuments/" + _allinfo[3] + "/" + _allinfo[2];
                            else this.UserCommandFilePath = DocumentFilePath + "/UserDocuments/" + _allinfo[3];
                            break;
                        case "2":
                            if (_allinfo[2] != "") this.UserCommandFilePath = DocumentFilePath + "/WorkGroupDocuments/" + _allinfo[4] + "/" + _allinfo[2];
                            else this.UserCommandFilePath = DocumentFilePath + "/WorkGroupDocuments/" + _allinfo[4];
                            break;
                        case "3":
                            if (_allinfo[2] != "") this.UserCommandFilePath = DocumentFilePath + "/MsgGroupDocuments/" + _allinfo[4] + "/" + _allinfo[2];
                            else this.UserCommandFilePath = DocumentFilePath + "/MsgGroupDocuments/" + _allinfo[4];
                            break;
                        case "4":
                            if (_allinfo[2] != "") this.UserCommandFilePath = DocumentFilePath + "/ShareDocuments/" + _allinfo[2];
                            else this.UserCommandFilePath = DocumentFilePath + "/ShareDocuments";
                            break;
                    }
                }
                savepath = this.UserCommandFilePath;
                // Commands: "0" creates folders, "1" receives one file, "2" prepares a download,
                // "3" sends the next queued file. Any other value just waits for the next message.
                switch (_allinfo[0])
                {
                    case "0": //创建文件夹
                        // The next header read is started before the folders are created, so the
                        // reply is sent while the next command is already being awaited.
                        Recv_Head();
                        if (createfolder(savepath, _allinfo[5].Split(';')))
                            recvFinishRecall(0, true);
                        else
                            recvFinishRecall(0, false);
                        break;
                    case "1":
                        // No header read here: the raw file bytes come next on the socket, and
                        // recv_file_fun starts the header read only after all of them are
                        // consumed.
                        recv_file(savepath, _allinfo[5].Split(';'));
                        break;
                    case "2":
                        DownloadFile(savepath, _allinfo[5].Split(';'));
                        break;
                    case "3":
                        DownloadFile_Fun();
                        break;
                    default:
                        Recv_Head();
                        break;
                }
            }
            catch (Exception er) { LordaRa.Write_LogFile("文档指令操作时，出现异常:" + er.ToString()); Close(); }
        }
        /// <summary>
        /// Reply record: 0x58, the command type, then 0x01 for success or 0x00 for failure, framed
        /// by SendData.
        /// </summary>
        private void recvFinishRecall(byte commandtype, bool ok)
        {
            try
            {
                byte[] c = new byte[3];
                c[0] = 0x58;
                c[1] = commandtype;
                if (ok)
                    c[2] = 0x01;
                else
                    c[2] = 0x00;
                SendData(c);
            }
            catch { }
        }
        /// <summary>
        /// 操作反馈+数据
        /// </summary>
        /// <param name="commandtype"></param>
        /// <param name="ok"></param>
        private void recvFinishRecall(byte commandtype, byte[] otherbyte, bool ok)
        {
            try
            {
                byte[] c = new byte[3];
                c[0] = 0x58;
                c[1] = commandtype;
                if (ok)
                    c[2] = 0x01;
                else
                    c[2] = 0x00;
                byte[] resend = this.recvFinishRecall_get(c, otherbyte);
                SendData(resend);
            }
            catch { }
        }
        /// <summary>
        /// Returns the first array alone when there is no extra data, otherwise a new array holding
        /// both arrays back to back.
        /// </summary>
        private byte[] recvFinishRecall_get(byte[] resendfile, byte[] otherbyte)
        {
            byte[] resend = null;
            if (otherbyte == null)
                resend = resendfile;
            else
            {
                resend = new byte[resendfile.Length + otherbyte.Length];
                Array.Copy(resendfile, 0, resend, 0, resendfile.Length);
                Array.Copy(otherbyte, 0, resend, resendfile.Length, otherbyte.Length);
            }
            return resend;
        }
        /// <summary>
        /// Both paths are normalised with a trailing separator and compared case-insensitively as
        /// prefixes. For example, base C:/Docs and path C:/Docs/../Other give C:\Other\, which does
        /// not start with C:\Docs\, so the result is false. A path equal to the base gives true.
        /// </summary>
        private static bool IsWithin(string basePath, string path)
        {
            if (path == null) return false;
            string root = Path.GetFullPath((basePath ?? "") + Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(path + Path.DirectorySeparatorChar);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Each name is checked against savepath before its directory is created, and the first
        /// rejected name stops the loop, with any earlier folders already made.
        /// </summary>
        private bool createfolder(string savepath, string[] dirs)
        {
            try
            {
                if (dirs == null) return false;
                if (!IsWithin(DocumentFilePath, savepath)) return false;
                foreach (string d in dirs)
                {
                    // Blank entries are skipped, so a list such as "a;;b;" creates only a and b.
                    if (d.Trim() == "") continue;
                    string target = savepath + "/" + d.Trim();
                    if (!IsWithin(savepath, target)) return false;
                    Directory.CreateDirectory(target);
                }
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile(@"建立文件夹失败:" + er.ToString()); }
            return false;
        }
        /// <summary>
        /// fileinfo[0] is the file name relative to savepath and fileinfo[1] is its length in
        /// bytes. Any stream still open from an earlier transfer is closed first.
        /// </summary>
        private bool recv_file(string savepath, string[] fileinfo)
        {
            //关闭流
            try
            {
                if (_tempFileStream != null) _tempFileStream.Close();
            }
            catch { }
            try
            {
                string save_filename = savepath + "/" + fileinfo[0];
                // A rejected path is answered with a failure reply, and the connection is closed 2
                // seconds later.
                if (!IsWithin(DocumentFilePath, savepath) || !IsWithin(savepath, save_filename))
                {
                    recvFinishRecall(1, false);
                    System.Threading.Thread.Sleep(2000);
                    Close();
                    return false;
                }
                // A non-numeric length throws, and the catch below sends a failure and closes.
                this.file_length = long.Parse(fileinfo[1]);
                Directory.CreateDirectory(Path.GetDirectoryName(save_filename));
                _tempFileStream = new FileStream(save_filename, FileMode.Create, FileAccess.Write);
                // The 65535-byte buffer is re-created for every upload, because recv_file_fun
                // shrinks it near the end of the previous file.
                this.recv_file_temp_byte = new byte[65535];
                recv_file_fun();
                return true;
            }
            catch (Exception er) { LordaRa.Write_LogFile("接收文件失败:" + er.ToString()); recvFinishRecall(1, false); Close(); }
            return false;
        }
        private void recv_file_fun()
        {
            try
            {
                // When every byte has arrived, the file is closed, the next header read is posted,
                // and only then is success reported.
                if (this.file_length == 0)
                {
                    try
                    {
                        _tempFileStream.Close();
                    }
                    catch { }
                    Recv_Head();
                    recvFinishRecall(1, true);
                    return;
                }
                // The last read is capped at the remaining length, so bytes from the next message
                // are never written into the file. For a 100000-byte file with a full first read,
                // 34465 bytes remain, so the buffer shrinks to 34465.
                if (this.file_length < this.recv_file_temp_byte.Length)
                    recv_file_temp_byte = new byte[this.file_length];
                PSocket.BeginReceive(this.recv_file_temp_byte, 0, this.recv_file_temp_byte.Length, SocketFlags.None, new AsyncCallback(recv_file_fun_callback), null);
            }
            catch { recvFinishRecall(1, false); Close(); }
        }
        private void recv_file_fun_callback(IAsyncResult iar)
        {
            try
            {
                // Every second callback sleeps 1 ms when no data is waiting.
                if (is_wait)//处理接收数据太快，哪里错误
                {
                    if (PSocket.Available == 0)
                        System.Threading.Thread.Sleep(1);
                }
                is_wait = !is_wait;
                int length = PSocket.EndReceive(iar);
                if (length == 0)
                {
                    errornum++;
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 50) { Close(); return; }
                }
                else
                    errornum = 0;
                // Only the bytes actually read are written and subtracted, so short reads simply
                // lead to more iterations.
                this.file_length -= length;
                _tempFileStream.Write(this.recv_file_temp_byte, 0, length);
                _tempFileStream.Flush();
                recv_file_fun();
            }
            catch { Close(); }
        }
        /// <summary>
        /// Creates the marker file in savepath if it is absent; appending empty text leaves an
        /// existing file's contents unchanged.
        /// </summary>
        private void FlagFinishOutlineFile(string savepath)
        {
            try
            {
                System.IO.File.AppendAllText(savepath + "\\CysabexOutlineSendFileDocuments.ssfile", "", Encoding.Default);
            }
            catch { }
        }
        #region 向客户端下载文件
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="filenames"></param>
        private void DownloadFile(string paths, string[] filenames)
        {
            try
            {
                // The total is reset for each download request, while files already in the queue
                // from before are kept.
                _DownFileCountLength = 0;
                if (!IsWithin(DocumentFilePath, paths))
                    throw new UnauthorizedAccessException(paths);
                foreach (string s in filenames)
                {
                    if (s == "") continue;
                    // Each requested name must stay inside the base folder; a rejected name
                    // throws, which sends a failure and closes the connection.
                    if (!IsWithin(paths, paths + "/" + s))
                        throw new UnauthorizedAccessException(s);
                    _DownLoadFileList.Enqueue(paths + "/" + s);
                    FileInfo fi = new FileInfo(paths + "/" + s);
                    _DownFileCountLength += (ulong)fi.Length;
                }
                string[] allfolders = null;
                // When no names are given, the whole tree is queued except thumbs.db files, and
                // all subfolders are collected so the client can recreate them.
                if (_DownLoadFileList.Count == 0)
                {
                    string[] files = System.IO.Directory.GetFiles(paths, "*.*", SearchOption.AllDirectories);
                    foreach (string s in files)
                    {
                        if (Path.GetFileName(s).ToUpper() == "THUMBS.DB") continue;
                        _DownLoadFileList.Enqueue(s);
                        FileInfo fi = new FileInfo(s);
                        _DownFileCountLength += (ulong)fi.Length;
                    }
                    allfolders = System.IO.Directory.GetDirectories(paths, "*.*", SearchOption.AllDirectories);
                }
                _DownLoadPath = paths;
                // Nothing to send is answered with failure type 2, and the connection waits for
                // the next command.
                if (_DownLoadFileList.Count == 0) { recvFinishRecall(2, false); Recv_Head(); return; }
                //发送数据说明
                if (allfolders != null)
                {
                    // When the tree has subfolders, their relative names are sent with success
                    // type 2 and nothing more is sent yet; the client's later command "3" starts
                    // the files.
                    StringBuilder strsb = new StringBuilder("");
                    foreach (string d in allfolders)
                    {
                        strsb.Append(d.Replace(_DownLoadPath + "/", "") + ";");
                    }
                    if (strsb.Length > 0)
                    {
                        byte[] alldirc = System.Text.Encoding.UTF8.GetBytes(strsb.ToString());
                        recvFinishRecall(2, alldirc, true);
                        Recv_Head();
                        return;
                    }
                }
                DownloadFile_Fun();
            }
            catch (Exception er)
            {
                try
                {
                    LordaRa.Write_LogFile("下载文档准备出现异常:" + er.ToString());
                    recvFinishRecall(2, false);
                    System.Threading.Thread.Sleep(2000);
                    Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Counts down completed download sends; every 50th send pauses for 5 ms.
        /// </summary>
        private int wait_down_space = 50;
        private void DownloadFile_Fun()
        {
            // An empty queue on a send-next-file request is answered with failure type 3.
            if (_DownLoadFileList.Count == 0) { recvFinishRecall(3, false); Recv_Head(); return; }
            SendFileDataItemClass sc = new SendFileDataItemClass();
            string name = _DownLoadFileList.Dequeue();
            try
            {
                sc.Open(name);
                sc._SendedLength = 0;
                _tempFileStream = sc._FileStream;
                // Header text is relative name;file size;download total. For example, a requested
                // file b.txt of 120 bytes in a 500-byte download gives "b.txt;120;500".
                string body = name.Replace(_DownLoadPath + "/", "") + ";" + sc._FileStream.Length.ToString() + ";" + _DownFileCountLength.ToString();
                byte[] cb1 = new byte[3];
                cb1[0] = 0x58;
                cb1[1] = 0x03;
                cb1[2] = 0x01;
                byte[] cb2 = System.Text.Encoding.UTF8.GetBytes(body);
                byte[] cb = recvFinishRecall_get(cb1, cb2);
                //发送头信息
                byte[] body_length = System.BitConverter.GetBytes(cb.Length);
                // The length prefix is built here instead of through SendData, so this header and
                // the raw file chunks that follow all go through the same completion callback.
                sc._SendByte = this.recvFinishRecall_get(body_length, cb);
                PSocket.BeginSend(sc._SendByte, 0, sc._SendByte.Length, SocketFlags.None, new AsyncCallback(DownloadFile_Fun_Callback), sc);
            }
            catch
            {
                try
                {
                    recvFinishRecall(3, false);
                    System.Threading.Thread.Sleep(2000);
                    Close();
                }
                catch { }
            }
        }
        private void DownloadFile_Fun_Callback(IAsyncResult ar)
        {
            try
            {
                // Each completed send, both the header and every chunk, advances the pacing
                // counter before the next chunk is read.
                wait_down_space--;
                SendFileDataItemClass sc = (SendFileDataItemClass)ar.AsyncState;
                PSocket.EndSend(ar);
                if (wait_down_space == 0)
                {
                    wait_down_space = 50;
                    Thread.Sleep(5);
                }
                DownloadFile_SendFile(sc);
            }
            catch (Exception er)
            {
                try
                {
                    LordaRa.Write_LogFile("下载文件发送异常1:" + er.ToString());
                    recvFinishRecall(3, false);
                    System.Threading.Thread.Sleep(2000);
                    Close();
                }
                catch { }
            }
        }
        private void DownloadFile_SendFile(SendFileDataItemClass sfc)
        {
            try
            {
                // When the whole file has gone, it is closed and the connection waits for the next
                // command, normally another "3" for the next queued file.
                if (sfc._SendedLength == sfc._FileStream.Length)
                {
                    sfc._FileStream.Close();
                    Recv_Head();
                    return;
                }
                // File data follows in raw 1024-byte reads without length prefixes; the client
                // knows where the file ends from the size in the header.
                sfc._SendByte = new byte[1024];
                int readLength = sfc._FileStream.Read(sfc._SendByte, 0, sfc._SendByte.Length);
                sfc._SendedLength += readLength;
                PSocket.BeginSend(sfc._SendByte, 0, readLength, SocketFlags.None, new AsyncCallback(DownloadFile_Fun_Callback), sfc);
            }
            catch (Exception er)
            {
                try
                {
                    LordaRa.Write_LogFile("下载文件发送异常2:" + er.ToString());
                    recvFinishRecall(3, false);
                    System.Threading.Thread.Sleep(2000);
                    Close();
                }
                catch { }
            }
        }
        #endregion
        /// <summary>
        /// Adds the 4-byte length prefix. The lock on the socket makes each prefix and body one
        /// send call, so concurrent callers cannot interleave. The result is true once the send has
        /// started, not when it finishes.
        /// </summary>
        public bool SendData(byte[] send_byte)
        {
            try
            {
                lock (PSocket)
                {
                    byte[] headbyte = BitConverter.GetBytes(send_byte.Length);
                    byte[] sendbyte = new byte[headbyte.Length + send_byte.Length];
                    System.Array.Copy(headbyte, 0, sendbyte, 0, headbyte.Length);
                    System.Array.Copy(send_byte, 0, sendbyte, headbyte.Length, send_byte.Length);
                    PSocket.BeginSend(sendbyte, 0, sendbyte.Length, SocketFlags.None, new AsyncCallback(SendData_Callback), null);
                }
                return true;
            }
            catch { }
            return false;
        }
        private void SendData_Callback(IAsyncResult ar)
        {
            try
            {
                PSocket.EndSend(ar);
            }
            catch { }
        }
        private bool IsClosed = false;
        /// <summary>
        /// IsClosed makes repeated calls from several failing callbacks do nothing after the first.
        /// The open file stream is released before the socket is shut down.
        /// </summary>
        private void Close()
        {
            if (IsClosed) return;
            IsClosed = true;
            try
            {
                if (this._tempFileStream != null)
                {
                    this._tempFileStream.Close();
                    this._tempFileStream.Dispose();
                }
            }
            catch { }
            try
            {
                PSocket.Shutdown(SocketShutdown.Both);
                PSocket.Close();
            }
            catch { }
        }
    }
    #endregion
}
