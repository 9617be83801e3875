using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using CysabexStudioClass.Net.Tcp.Client;
using BelreRio;

namespace SelnoRex
{
    public class ClientTCPClient
    {
        public CysabexStudioTcpClientClass TcpClientToServer;
        private List<string> SendedCmdId = new List<string>();
        public ClientTCPClient()
        {
            OnReceive += new OnReceiveEventArgsHandler(ClientTCPClient_OnReceive);
            OnConnectClose += new OnConnectCloseEventArgsHandler(ClientTCPClient_OnConnectClose);
        }

        public bool Connect(string serverIP)
        {
            try
            {
                if (serverIP == null)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        if (!((TcpClientToServer == null)))
                        {
                            if ((TcpClientToServer.PSocket.Connected))
                            {
                                return true;
                            }
                            TcpClientToServer.OnConnectClose -= new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(TcpClientToServer_OnConnectClose);
                            TcpClientToServer.OnReceive -= new CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(TcpClientToServer_OnReceive);
                            TcpClientToServer.Close();
                        }
                    }
                    catch
                    {
                    }
                    TcpClientToServer = new CysabexStudioTcpClientClass();
                    TcpClientToServer.OnReceive += new CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(TcpClientToServer_OnReceive);
                    bool bl = TcpClientToServer.ConnectToServer(serverIP.Split(':')[0], int.Parse(serverIP.Split(':')[1]));
                    Thread.Sleep(100);
                    if (bl == true)
                    {
                        //  连接成功
                        TcpClientToServer.OnConnectClose += new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(TcpClientToServer_OnConnectClose);
                        SelnoRex_Msg_Sturct TS;
                        TS = new SelnoRex_Msg_Sturct();
                        TS.Id = Guid.NewGuid().ToString("N");
                        TS.DataHead = "SetUserNo";
                        TS.UserNo = ClientStaticDataClass.UserNo;
                        return SendData(TS);
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        public void Close()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(Close_Fun));
        }

        private void Close_Fun(object obj)
        {
            try
            {
                if (!((TcpClientToServer == null)))
                {
                    TcpClientToServer.Close();
                }
            }
            catch
            {

            }
        }

        public event OnReceiveEventArgsHandler OnReceive;
        public delegate void OnReceiveEventArgsHandler(object sender, SelnoRex_Msg_Sturct sns);
        /// <summary>
        /// 服务器发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sns"></param>
        private void ClientTCPClient_OnReceive(object sender, SelnoRex_Msg_Sturct sns)
        { }

        public event OnConnectCloseEventArgsHandler OnConnectClose;
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);
        private void ClientTCPClient_OnConnectClose(object sender, EventArgs e)
        {
        }

        private void TcpClientToServer_OnConnectClose(object sender, EventArgs e)
        {
            OnConnectClose(this, e);
        }

        private void TcpClientToServer_OnReceive(object sender, byte[] recvbyte)
        {
            try
            {
                object obj = SelnoRex_Standard_Class.BytesToObject(recvbyte);
                if (!(obj is SelnoRex_Msg_Sturct))
                {
                    return;
                }
                SelnoRex_Msg_Sturct rs = (SelnoRex_Msg_Sturct)obj;
                if (rs.DataHead == "Recall")
                {
                    lock (this.SendedCmdId)
                    {
                        this.SendedCmdId.Remove(rs.Id);
                    }
                }
                else
                {
                    this.SendRecall(rs.Id);
                    try { OnReceive(sender, rs); }
                    catch { }

                }
            }
            catch
            {
            }
        }

        private void SendRecall(string cmdid)
        {
            try
            {
                byte[] btts;
                btts = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct() { Id = cmdid, DataHead = "Recall", UserNo = ClientStaticDataClass.UserNo });
                lock (this.TcpClientToServer)
                {
                    this.TcpClientToServer.SendData(btts);
                }
            }
            catch
            {
            }
        }

        public bool SendData(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                if (!this.TcpClientToServer.PSocket.Connected)
                {
                    return false;
                }
                lock (this.SendedCmdId)
                {
                    this.SendedCmdId.Add(sns.Id);
                }
                byte[] sentByte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                lock (this.TcpClientToServer)
                {
                    if (!this.TcpClientToServer.SendData(sentByte))
                    {
                        return false;
                    }
                }

                for (int i = 0; i < 50; i++)
                {
                    Thread.Sleep(100);
                    if (!this.SendedCmdId.Contains(sns.Id))
                    {
                        return true;
                    }
                }
                return !this.SendedCmdId.Contains(sns.Id);
            }
            catch
            {
            }
            return false;
        }
    }
}
