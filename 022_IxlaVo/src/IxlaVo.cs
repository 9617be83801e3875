using System;
using System.ServiceProcess;
using IxlaVo;

namespace IxlaVo {
    partial class IxlaVo : ServiceBase {
        private ServerConnectService SCService;
        public IxlaVo() {
            InitializeComponent();
        }

        protected override void OnStart(string[] args) {
            DorriLix.SelnoRex_Server_LogFile_Class.Write_LogFile("-----------启动服务-----------");
            System.Threading.ThreadPool.SetMaxThreads(4000, 5000);//设置最大线程数
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.StratService));
        }

        private void StratService(object newobj)
        {
            try
            {
                GalnoTor.ServerDatabaseClass.Reset();
                //启动连接服务
                this.SCService = new ServerConnectService();
                if (this.SCService.Start() == false)
                {//连接服务器启动失败
                    this.Stop();
                    return;
                }
                DorriLix.SelnoRex_Server_LogFile_Class.Write_LogFile("已启用主控连接服务。");

                //启动数据维护服务
                if (CysabexStudioClass.CysabexTools.SystemServiceStart("SelnoRex-Main-Data-Service") == false)
                {//主控数据服务启动失败
                    this.Stop();
                    return;
                }
                #region "检查数据修正服务"

                CysabexStudioClass.CysabexTools.SystemServiceStart("SelnoRex-Main-DataRevise-Service");
                DorriLix.SelnoRex_Server_LogFile_Class.Write_LogFile("已启用主控数据服务。");
                #endregion
            }
            catch (Exception ee)
            {
                DorriLix.SelnoRex_Server_LogFile_Class.Write_LogFile("启动主服务失败:" + ee.ToString());
            }
        }

        protected override void OnStop() {
            try
            {
                CysabexStudioClass.CysabexTools.SystemServiceStop("SelnoRex-Main-Data-Service");
                CysabexStudioClass.CysabexTools.SystemServiceStop("SelnoRex-Main-DataRevise-Service");
                if (this.SCService != null)
                {
                    this.SCService.Stop();
                }
            }
            catch
            {
            }
            DorriLix.SelnoRex_Server_LogFile_Class.Write_LogFile("-----------停止服务-----------");
        }
    }
}
