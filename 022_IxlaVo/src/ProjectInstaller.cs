using System.Configuration.Install;
using System.ComponentModel;

namespace IxlaVo {
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer {
        public ProjectInstaller() {
            InitializeComponent();
        }
    }
}
