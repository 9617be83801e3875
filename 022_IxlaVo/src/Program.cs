using System;
using System.ServiceProcess;

namespace IxlaVo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] RunLists)
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new IxlaVo() };
            if (RunLists.Length == 0)
            {
                ServiceBase.Run(ServicesToRun);
            }
            else
            {
                if (RunLists[0].Equals("OpenReport") == true)
                {
                    System.Windows.Forms.Application.Run(new OpenPortForm());
                }
                else
                {
                    ServiceBase.Run(ServicesToRun);
                }
            }
        }
    }
}
