// Stand-in for the remote-desktop screen sender (screen capture and mouse/keyboard injection), used by
// the client's remote assistance panel (018 RemoteControl). There is no screen to grab or input to
// inject here: the sender opens a local port like the real one, but connecting to the relay for a
// screen session reports failure, so the panel shows the assistance as not started; Close and IClose
// raise OnClose as the real sender does when a session ends.
using System;
using System.Net;
using System.Net.Sockets;

namespace SelnoRex
{
    public class RemoteDesktopSenderClass
    {
        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);

        public event OnCloseEventArgsHandler OnClose;

        public int _LocalPort;

        public RemoteDesktopSenderClass()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            _LocalPort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
        }

        public bool ConnectToServer(string serverip, string cmdid)
        {
            return false;
        }

        public void StartScanScreen()
        {
        }

        public void AcceptRemoteControl()
        {
        }

        public void NotRemoteControl()
        {
        }

        /// <summary>Ends the session without telling the other side.</summary>
        public void IClose()
        {
            Close();
        }

        public void Close()
        {
            if (OnClose != null)
            {
                OnClose(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Stand-in for the screen grabber's frame cache.</summary>
    public static class RemoteScanScreen
    {
        public static void Clear()
        {
        }
    }
}
