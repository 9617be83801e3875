using System.ServiceProcess;

namespace ValriLinService
{
    static class Program
    {
        /// <summary>
        /// 中转服务入口(mono-service / Windows服务)
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SelnoRex_NetRelay_Service() });
        }
    }
}
