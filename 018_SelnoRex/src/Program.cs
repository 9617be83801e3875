using System;
using System.Windows.Forms;

namespace SelnoRex
{
    static class Program
    {
        /// <summary>
        /// SelnoRex.exe [CysabexIsReLoginUser] [服务器 用户编号 密码 [状态]]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainHome mh = new MainHome();
            int i = 0;
            if (args.Length > 0 && args[0] == "CysabexIsReLoginUser")
            {
                mh._OutInputIsReUserLogin = true;
                i = 1;
            }
            if (args.Length > i)
            {
                mh._OutInputServerPath = args[i];
            }
            if (args.Length > i + 1)
            {
                mh._OutInputUserNo = args[i + 1];
            }
            if (args.Length > i + 2)
            {
                mh._OutInputPass = args[i + 2];
            }
            if (args.Length > i + 3)
            {
                mh._OutInputOnline = args[i + 3];
            }
            Application.Run(mh);
        }
    }
}
