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
    /// 群消息类别（MsgGroupMessageTable.MsgType）
    /// </summary>
    public class ClientMsgGroupClass
    {
        public class MsgGroup_DateType
        {
            public const int File = 1;
        }
    }
}
