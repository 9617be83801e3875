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
    /// 联系人树节点类别（CysabexUserTreeNode._TreeType）
    /// </summary>
    public class CysabexUserTreeTools
    {
        public class CysabexUserTreeNodeType
        {
            public const int UserNode = 1;
        }
    }
}
