/*
 * Runs as a Windows service that exposes a remote object over .NET Remoting and also starts an
 * HTTP service. When the service starts, it first registers a binary-formatted TCP channel and the
 * object type. If that fails, the service stops itself. Otherwise it creates and starts the HTTP
 * service, and an HTTP failure is only logged. When the service stops, only the HTTP service is
 * stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using System.ServiceProcess;
using static IxvaVio.IxvaVio;

namespace BribeLix {
    class SelnoRex_Sub_Remoting_Service : System.ServiceProcess.ServiceBase {
        /// <summary>
        /// Channel created and registered by _StartService.
        /// </summary>
        private TcpChannel Tcpch;
        private SelnoRex_Sub_Http_Service Http_Service; //新建RPC服务


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SelnoRex_Sub_Remoting_Service() {


            // 该调用是设计器所必需的。
            InitializeComponent();
        }


        protected override void OnStart(string[] args) {
            //注册TCP服务
            if (_StartService() == false) {
                Stop();
                return;
            }

            //注册HTTP服务
            try {
                Http_Service = new SelnoRex_Sub_Http_Service();
                Http_Service.Start();
            }
            catch (System.Exception exc) { Write_LogFile("启用HTTP服务失败:" + exc.ToString()); }
        }

        protected override void OnStop() {
            try {
                // Http_Service is still null when OnStart stopped early after a failed TCP
                // registration; the empty catch absorbs that as well as any error while stopping.
                Http_Service.Stop();
            }
            catch {

            }
        }

        /// <summary>
        /// 创建TCP服务。
        /// </summary>
        public bool _StartService() {
            try {
                BinaryServerFormatterSinkProvider _serverSinks = new BinaryServerFormatterSinkProvider();
                BinaryClientFormatterSinkProvider _clientSinks = new BinaryClientFormatterSinkProvider();
                IDictionary sortProps = new Hashtable();
                sortProps["name"] = "CysabexStudioMESSRemotingClass";
                sortProps["port"] = 9661;
                // The dictionary supplies the channel name and the listening port 9661, and both
                // directions use binary formatting.
                Tcpch = new TcpChannel(sortProps, _clientSinks, _serverSinks);
                ChannelServices.RegisterChannel(Tcpch, false);
                // SingleCall gives every remote call a fresh SelnoRex_Sub_Remoting_Class instance,
                // so no server-side object state carries over between calls.
                RemotingConfiguration.RegisterWellKnownServiceType(
                    typeof(SelnoRex_Sub_Remoting_Class),
                    "ZenroTorMESSRemotingClass",
                    WellKnownObjectMode.SingleCall);
                // Returns true only if channel and type registration both complete; any exception
                // is logged and yields false.
                return true;
            }
            catch (System.Exception exc) { Write_LogFile("启用数据服务失败:" + exc.ToString()); }
            return false;
        }



        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.ServiceName = "SelnoRex-Sub-Info-Service";
        }

        #endregion
    }
}
