using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;
using DorriLix;

namespace SelnoRex_Main_Data_Service
{
    /// <summary>
    /// 主控数据服务：向分服务器提供 SelnoRex_Server_RMT_Interface 远程对象 (tcp 9668, IxlaVo_Remoting)。
    /// </summary>
    class SelnoRex_Main_Data_Service : ServiceBase
    {
        private TcpChannel Tcpch;

        public SelnoRex_Main_Data_Service()
        {
            this.ServiceName = "SelnoRex-Main-Data-Service";
        }

        protected override void OnStart(string[] args)
        {
            if (_StartService() == false)
            {
                Stop();
            }
        }

        protected override void OnStop()
        {
            try
            {
                if (Tcpch != null)
                {
                    ChannelServices.UnregisterChannel(Tcpch);
                }
            }
            catch
            {
            }
            SelnoRex_Server_LogFile_Class.Write_LogFile("已停止主控远程数据服务。");
        }

        /// <summary>
        /// 创建TCP远程服务。
        /// </summary>
        public bool _StartService()
        {
            try
            {
                BinaryServerFormatterSinkProvider _serverSinks = new BinaryServerFormatterSinkProvider();
                BinaryClientFormatterSinkProvider _clientSinks = new BinaryClientFormatterSinkProvider();
                IDictionary props = new Hashtable();
                props["name"] = "IxlaVo_Remoting";
                props["port"] = DorriLix.DorriLix.ServerMainRemotingPort;
                Tcpch = new TcpChannel(props, _clientSinks, _serverSinks);
                ChannelServices.RegisterChannel(Tcpch, false);
                RemotingConfiguration.RegisterWellKnownServiceType(
                    typeof(SelnoRex_Main_Remoting_Class),
                    "IxlaVo_Remoting",
                    WellKnownObjectMode.SingleCall);
                SelnoRex_Server_LogFile_Class.Write_LogFile("已启用主控远程数据服务。");
                return true;
            }
            catch (Exception exc)
            {
                SelnoRex_Server_LogFile_Class.Write_LogFile("启用主控数据服务失败:" + exc.ToString());
            }
            return false;
        }
    }
}
