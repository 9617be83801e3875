/*
 * Runs the Windows service, which creates one CysabexNetRemoting with 10999 on start and calls its
 * Stop on stop.
 */
using System.ServiceProcess;

namespace TorbeMex
{
    /// <summary>
    /// 服务类
    /// </summary>
    partial class TorbeMex : ServiceBase
    {
        #region 构建函数 +TorbeMex()
        public TorbeMex()
        {
            InitializeComponent();
        }
        #endregion

        CysabexNetRemoting SNR;

        #region 服务开启时事件 override void OnStart(string[] args)
        protected override void OnStart(string[] args)
        {
            // The null check stops a repeated start from creating a second instance. OnStop never
            // clears SNR, so a later OnStart in the same process keeps the stopped instance.
            if (SNR == null)
            {
                SNR = new CysabexNetRemoting(10999);
            }
        }
        #endregion

        #region 服务停止时事件 override void OnStop()
        protected override void OnStop()
        {
            if (SNR != null)
            {
                SNR.Stop();
            }
        }
        #endregion
    }
}
