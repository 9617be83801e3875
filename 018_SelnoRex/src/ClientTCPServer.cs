using System;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using System.Collections.Generic;

namespace SelnoRex
{
    public class ClientTCPServer
    {
        public int Port;

        public CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClass Sstc;

        private List<string> SendedCmdId = new List<string>();
        public ClientTCPServer()
        {
            try
            {
                Port = CysabexStudioClass.Net.CysabexStudioNetTools.GetNetNullPort();
                OnReceive += ClientTCPServer_OnReceive;
                Sstc = new CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClass(Port);
                Sstc.OnReceive += Sstc_OnReceive;
            }
            catch
            {
            }
        }

        public bool Start()
        {
            if (Sstc == null)
            {
                return false;
            }
            return Sstc.StartService();
        }

        public void Stop()
        {
            ThreadPool.QueueUserWorkItem(Stop_Fun);
        }

        private void Stop_Fun(object obj)
        {
            try
            {
                if (Sstc == null)
                {
                    return;
                }
                Sstc.CloseService();
            }
            catch
            {
            }
        }

        public delegate void OnReceiveEventArgsHandler(object sender, BelreRio.SelnoRex_Msg_Sturct sns);
        public event OnReceiveEventArgsHandler OnReceive;

        public void ClientTCPServer_OnReceive(object sender, BelreRio.SelnoRex_Msg_Sturct sns)
        {
        }

        private void Sstc_OnReceive(object sender, byte[] recvbyte)
        {
            try
            {
                CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClientItemClass ssttc = sender as CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClientItemClass;
                if (ssttc == null)
                {
                    return;
                }
                object obj = SelnoRex_Standard_Class.BytesToObject(recvbyte);
                if (!(obj is SelnoRex_Msg_Sturct))
                {
                    return;
                }
                SelnoRex_Msg_Sturct msg = (SelnoRex_Msg_Sturct)obj;
                string tempcmd = msg.DataHead;
                switch (tempcmd)
                {
                    case "SetUserNo":
                        {
                            ssttc.Obj_Temp = msg.UserNo;
                            SendRecall(ssttc, msg.Id);
                            break;
                        }
                    case "Recall":
                        {
                            lock (SendedCmdId)
                            {
                                SendedCmdId.Remove(msg.Id);
                            }
                            break;
                        }
                    default:
                        {
                            SendRecall(ssttc, msg.Id);
                            try
                            {
                                OnReceive.Invoke(sender, msg);
                            }
                            catch
                            {
                            }
                            break;
                        }
                }
            }
            catch
            {
            }
        }

        private void SendRecall(CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClientItemClass sstt, string cmdid)
        {
            try
            {
                byte[] recallbyte = SelnoRex_Standard_Class.ObjectToBytes(new BelreRio.SelnoRex_Msg_Sturct { Id = cmdid, DataHead = "Recall", UserNo = ClientStaticDataClass.UserNo });
                lock (sstt)
                {
                    sstt.SendData(recallbyte);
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
                if (this.Sstc == null)
                {
                    return false;
                }
                CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClientItemClass si = GetSocketItem(sns.ToUserNo);
                if (si == null)
                {
                    return false;
                }
                lock (SendedCmdId)
                {
                    SendedCmdId.Add(sns.Id);
                }
                byte[] mybyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                lock (si)
                {
                    if (si.SendData(mybyte) == false)
                    {
                        return false;
                    }
                }
                for (int a = 0; a < 50; a++)
                {
                    System.Threading.Thread.Sleep(100);
                    if (SendedCmdId.Contains(sns.Id) == false)
                    {
                        return true;
                    }
                }
                if (SendedCmdId.Contains(sns.Id) == false)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        private CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClientItemClass GetSocketItem(string userNo)
        {
            try
            {
                foreach (CysabexStudioClass.Net.Tcp.Server.CysabexStudioTcpServerClientItemClass cip in this.Sstc.ClientList)
                {
                    if (cip.Obj_Temp.ToString() == userNo)
                    {
                        return cip;
                    }
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
