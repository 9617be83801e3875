using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;

namespace LordaRaService
{
    /// <summary>
    /// 文档服务:TCP文件服务(9665) + 文档Remoting(9666,SelnoRexDocumentClass)
    /// </summary>
    public class SelnoRex_Document_Service : ServiceBase
    {
        private LordaRa.CysabexStudioTcpFileServerClass FileServer;
        private TcpChannel Tcpch;

        public SelnoRex_Document_Service()
        {
            this.ServiceName = "SelnoRex-Document-Service";
        }

        protected override void OnStart(string[] args)
        {
            LordaRa.LordaRa.Write_LogFile("文档服务启动");
            FileServer = new LordaRa.CysabexStudioTcpFileServerClass(DorriLix.DorriLix.ServerDocumentPort);
            if (!FileServer.StartService())
            {
                this.Stop();
                return;
            }
            try
            {
                IDictionary props = new Hashtable();
                props["name"] = "SelnoRexDocumentClass";
                props["port"] = DorriLix.DorriLix.ServerDocumentInfoPort;
                Tcpch = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider());
                ChannelServices.RegisterChannel(Tcpch, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(LordaRa.SelnoRexDocumentClass), "SelnoRexDocumentClass", WellKnownObjectMode.SingleCall);
            }
            catch (Exception er)
            {
                LordaRa.LordaRa.Write_LogFile("启用文档Remoting服务失败:" + er.ToString());
                this.Stop();
            }
        }

        protected override void OnStop()
        {
            FileServer.CloseService();
            if (Tcpch != null) ChannelServices.UnregisterChannel(Tcpch);
            LordaRa.LordaRa.Write_LogFile("文档服务停止");
        }
    }
}
