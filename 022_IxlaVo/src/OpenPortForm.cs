using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace IxlaVo
{
    public partial class OpenPortForm : Form
    {
        private void OpenPortForm_Load(object sender, EventArgs e)
        {
            this.Visible = false;
            try
            {
                //监听随机端口
                UdpClient u = new UdpClient(0);
                int Port = Int32.Parse(u.Client.LocalEndPoint.ToString().Split(':')[1]);
                u.Close();

                //建立Socket
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    s.Bind(new IPEndPoint(IPAddress.Any, Port));

                    //开始监听
                    s.Listen(10);
                }
                finally
                {
                    s.Close();
                }
            }
            catch
            {

            }
            System.Windows.Forms.Application.Exit();
        }
    }
}
