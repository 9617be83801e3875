/*
 * Declares delegate signatures for the partial MsgForm window, so its methods can hand dialog
 * results, controls, file-receipt text and received user messages to callbacks.
 */
using System.Windows.Forms;
using System.Timers;
using BelreRio;
using PriteTix;
using ValriLin;
using BririTo.CysabexForm;
using System.Runtime.InteropServices.Expando;

namespace SelnoRex
{
    public partial class MsgForm : CysabexWindows
    {
        delegate void MyDialogResult(DialogResult dr);
    
        /// <summary>
        /// Takes the control to act on and a flag that says whether it should be shown.
        /// </summary>
        delegate void MyInvokeControlVoid(Control showct,bool isShow);

        /// <summary>
        /// ShowFileMsgText
        /// </summary>
        /// <param name="cmdid"></param>
        /// <param name="showtext"></param>
        public delegate void MyVoidRecvFileFun(string cmdid, string showtext, bool isFile, int count);

        delegate void SendFileItemAddToPanel(Control ct);
        /// <summary>
        /// Receives one SelnoRex_UserMsg_Sturct.
        /// </summary>
        delegate void VoidRecvCheckMsg(SelnoRex_UserMsg_Sturct smss);
   }
}
