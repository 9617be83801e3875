using System.ServiceProcess;

namespace WelvaToService
{
    static class Program
    {
        /// <summary>
        /// 部门分组远程维护服务入口(mono-service / Windows服务)
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SelnoRex_Remote_Manager_Service() });
        }
    }
}
