using System.ServiceProcess;

namespace LordaRaService
{
    static class Program
    {
        /// <summary>
        /// 文档服务入口(mono-service / Windows服务)
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SelnoRex_Document_Service() });
        }
    }
}
