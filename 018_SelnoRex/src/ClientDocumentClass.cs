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
    /// 文档服务器上的文档类别
    /// </summary>
    public class ClientDocumentClass
    {
        public class Document_FileType
        {
            public const int MsgGroupFile = 4;
        }
    }
}
