/*
 * Installs the program as an automatically started Windows service under LocalSystem. After
 * installation it uses WMI to call Win32_Service.Change on that service with DesktopInteract set
 * to true. The name in the WMI object path must match the ServiceName set in the designer, or the
 * lookup fails.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Management;

using System.ServiceProcess;

namespace TorbeMex
{
    /// <summary>
    /// 安装服务的
    /// </summary>
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        #region 构建函数 +ProjectInstaller()
        public ProjectInstaller()
        {
            InitializeComponent();
        }
        #endregion
          private void TorbeMexInstall_AfterInstall(object sender, InstallEventArgs e)
        {
      
        }

        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            ConnectionOptions oConn = new ConnectionOptions();
            oConn.Impersonation = ImpersonationLevel.Impersonate;
            ManagementScope oMs = new ManagementScope("root\\CIMV2", oConn);
            oMs.Connect();
         
            ManagementObject mo = new ManagementObject("Win32_Service.Name='Netmeeting-CysabexStudio-Service'");
            ManagementBaseObject args = mo.GetMethodParameters("Change");
            args["DesktopInteract"] = true;
            mo.InvokeMethod("Change", args, null);
        }
    }
}
