using System.ServiceProcess;
using ValriLin;

namespace ValriLinService
{
    /// <summary>
    /// 中转服务:SelnoRex_NetRelay_TcpService_Class(9670)
    /// </summary>
    public class SelnoRex_NetRelay_Service : ServiceBase
    {
        private SelnoRex_NetRelay_TcpService_Class RelayService;

        public SelnoRex_NetRelay_Service()
        {
            this.ServiceName = "SelnoRex-NetRelay-Service";
        }

        protected override void OnStart(string[] args)
        {
            RelayService = new SelnoRex_NetRelay_TcpService_Class();
            if (!RelayService.StartService(DorriLix.DorriLix.ServerUDPMappingPort))
            {
                this.Stop();
            }
        }

        protected override void OnStop()
        {
            RelayService.StopService();
        }
    }
}
