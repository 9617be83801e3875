using System;
using System.ServiceProcess;

namespace SelnoRex_Main_DataRevise_Service
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SelnoRex_Main_DataRevise_Service() });
        }
    }
}
