// Stand-in for CysabexRc.exe, the schedule-reminder program (日程提醒) that the client's tool plug-in starts from
// the CysabexRc folder beside SelnoRex.exe. That program is not part of this project: this window only says so.
using System;
using System.Windows.Forms;

namespace CysabexRc
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Form f = new Form { Text = "日程提醒", Width = 360, Height = 120 };
            f.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Stand-in for the schedule-reminder program CysabexRc: it has no schedule to show." });
            Application.Run(f);
        }
    }
}
