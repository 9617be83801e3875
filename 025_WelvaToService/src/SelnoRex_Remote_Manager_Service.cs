using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;
using DorriLix;

namespace WelvaToService
{
    /// <summary>
    /// 部门分组远程维护服务：向客户端插件 WelvaTo 提供 Remote_Manager_Interface 远程对象 (tcp 9664, Remote_Manager_Class)
    /// </summary>
    public class SelnoRex_Remote_Manager_Service : ServiceBase
    {
        private TcpChannel Tcpch;

        public SelnoRex_Remote_Manager_Service()
        {
            this.ServiceName = "SelnoRex-Remote-Manager-Service";
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                IDictionary props = new Hashtable();
                props["name"] = "Remote_Manager_Class";
                props["port"] = 9664;
                Tcpch = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider());
                ChannelServices.RegisterChannel(Tcpch, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(Remote_Manager_Class), "Remote_Manager_Class", WellKnownObjectMode.SingleCall);
                SelnoRex_Server_LogFile_Class.Write_LogFile("已启用部门分组远程维护服务。");
            }
            catch (Exception exc)
            {
                SelnoRex_Server_LogFile_Class.Write_LogFile("启用部门分组远程维护服务失败:" + exc.ToString());
                this.Stop();
            }
        }

        protected override void OnStop()
        {
            if (Tcpch != null) ChannelServices.UnregisterChannel(Tcpch);
            SelnoRex_Server_LogFile_Class.Write_LogFile("已停止部门分组远程维护服务。");
        }
    }
}
