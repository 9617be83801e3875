using System;
using System.Windows.Forms;

namespace CysabexStudioClass
{
    /// <summary>
    /// 消息框
    /// </summary>
    public class Dialog
    {
        private const string CaptionKey = "CysabexStudio2010";

        private static string _Caption = "";

        /// <summary>
        /// 设置消息框标题：参数为 "CysabexStudio2010" + 标题，返回当前标题
        /// </summary>
        public string ToString(string value)
        {
            if (value != null && value.StartsWith(CaptionKey))
            {
                _Caption = value.Substring(CaptionKey.Length);
            }
            return _Caption;
        }

        /// <summary>
        /// 显示消息框（确定按钮，无图标）
        /// </summary>
        public static DialogResult ShowMsgBox(string text)
        {
            return ShowMsgBox(text, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// 显示消息框，标题为 ToString 设置的标题
        /// </summary>
        public static DialogResult ShowMsgBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, _Caption, buttons, icon);
        }
    }
}
