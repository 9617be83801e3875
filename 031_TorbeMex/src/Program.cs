using System.ServiceProcess;
using System.Windows.Forms;

using TorbeMex;

namespace TorbeMex {
    static class Program {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] RunLists) {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
				{ 
					new TorbeMex()
				};
			if(RunLists.Length > 0)
            if (RunLists[0] == "OpenReport") {
                Application.Run(new OpenNetPortForm());
            } else {
                ServiceBase.Run(ServicesToRun);
            }
			else ServiceBase.Run(ServicesToRun);
        }
    }
}
