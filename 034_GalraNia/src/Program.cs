using System;
using System.Windows.Forms;

namespace GalraNia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainHome());
        }
    }
}
