using System;
using System.ServiceProcess;

namespace BribeLix
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new SelnoRex_Sub_Remoting_Service() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
