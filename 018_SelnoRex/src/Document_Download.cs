using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 从文档服务器（端口 9665）下载文件或文件夹到本地目录，显示进度；成功时返回 OK
    /// </summary>
    public class Document_Download : Document_TransferForm
    {
        public string _DocumentServerAddress;
        public bool _IsWebDownload;
        public string[] _SendFiles;
        public string _SendFolderPath;
        public string _ServerPath;
        public string _Savepath;
        public int _DocumentType;
        public string _DownLoadFileSaveName;
        public long _WebDownloadFileCountLenght;

        public Document_Download() : base("下载")
        {
        }

        protected override void Transfer(object obj)
        {
            try
            {
                NewClient();
                _Client._DownLoadFileSaveFileName = _DownLoadFileSaveName;
                _Client.OnGetDownFileCountLength += delegate(object s, ulong count) { SetMaximum(count); };
                if (_DocumentServerAddress == null || !_Client.ConnectToServer(_DocumentServerAddress, 9665))
                {
                    Finish(false);
                    return;
                }
                string[] files = _SendFiles;
                string path = _ServerPath;
                string save = _Savepath;
                if (_SendFolderPath != null)
                {
                    // 整个文件夹：服务器路径为其上级路径\文件夹，保存到 保存目录\文件夹
                    files = null;
                    path = (path == null || path == "") ? _SendFolderPath : path + "\\" + _SendFolderPath;
                    save = Path.Combine(_Savepath, _SendFolderPath);
                    Directory.CreateDirectory(save);
                }
                SetText(save);
                // 本人文档按发送者(本人)存放，工作组/群/共享文档的路径已含其编号，接收者留空
                _Client.DownloadFile(files, path, save, "", ClientStaticDataClass.UserNo, _DocumentType);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("下载文档异常:" + ex.ToString());
                Finish(false);
            }
        }
    }
}
