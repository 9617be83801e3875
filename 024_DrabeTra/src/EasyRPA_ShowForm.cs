/*
 * Shows a fixed-size splash dialog with a background image; clicking its transparent hand-cursor
 * panel opens a web address and then closes the dialog.
 */
using System;
using System.Windows.Forms;
namespace DrabeTra
{
    public partial class EasyRPA_ShowForm : Form
    {
        public EasyRPA_ShowForm()
        {
            InitializeComponent();
        }


        private void EasyRPA_ShowForm_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
            this.Close();
        }
    }
}
