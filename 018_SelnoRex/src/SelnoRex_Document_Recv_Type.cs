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
    /// 接收文档的结果
    /// </summary>
    public enum SelnoRex_Document_Recv_Type
    {
        RecvOk = 0,
        RecvConnectServerError = 1,
        RecvError = 2,
        RecvCancel = 3,
        ReceError = 4
    }
}
