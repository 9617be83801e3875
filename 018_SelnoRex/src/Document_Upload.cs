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
    /// 上传文件或文件夹到文档服务器（端口 9665），显示进度；成功时返回 OK
    /// </summary>
    public class Document_Upload : Document_TransferForm
    {
        public string _DocumentServerAddress;
        public string[] _SendFiles;
        public string _SendFolderPath;
        public int _DocumentType;
        public string _ToPath;
        public string _ToNo;

        public Document_Upload() : base("上传")
        {
        }

        protected override void Transfer(object obj)
        {
            try
            {
                NewClient();
                if (_DocumentServerAddress == null || !_Client.ConnectToServer(_DocumentServerAddress, 9665))
                {
                    SetText("无法连接文档服务器!");
                    Thread.Sleep(1500);
                    Finish(false);
                    return;
                }
                ulong total;
                if (_SendFolderPath != null)
                {
                    total = _Client.UploadFolder(_SendFolderPath, _ToPath, ClientStaticDataClass.UserNo, _ToNo, _DocumentType);
                }
                else
                {
                    total = _Client.UploadFile(_SendFiles, Path.GetDirectoryName(_SendFiles[0]), _ToPath, "", ClientStaticDataClass.UserNo, _ToNo, _DocumentType);
                }
                SetMaximum(total);
                SetText(_SendFolderPath ?? string.Join(";", _SendFiles));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("上传文档异常:" + ex.ToString());
                Finish(false);
            }
        }
    }
}
