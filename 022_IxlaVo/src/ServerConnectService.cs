using System;
using System.Collections.Generic;
using System.Text;
using CysabexStudioClass.Net.Tcp.Server;
using System.Windows.Forms;
using System.Security.Cryptography;
using GalnoTor;
using DorriLix;
using BelreRio;
using System.Data;
using System.Net.Sockets;

namespace IxlaVo
{
    public class ServerConnectService
    {
        private CysabexStudioTcpServerClass Sstc;
        private List<ServerConnectItemClass> ServerConnectItemList = new List<ServerConnectItemClass>();
        public ServerConnectService()
        {
            this.Sstc = new CysabexStudioTcpServerClass(9667);
            this.Sstc.OnConnectClose += new CysabexStudioTcpServerClass.OnConnectCloseEventArgsHandler(Sstc_OnConnectClose);
            this.Sstc.OnConnected += new CysabexStudioTcpServerClass.OnConnectedEventArgsHandler(Sstc_OnConnected);
            this.Sstc.OnNetError += new CysabexStudioTcpServerClass.OnNetErrorEventArgsHandler(Sstc_OnNetError);
            this.Sstc.OnReceive += new CysabexStudioTcpServerClass.OnReceiveEventArgsHandler(Sstc_OnReceive);
        }
        /// <summary>
        /// 启动服务
        /// </summary>
        public bool Start()
        {
            if (this.Sstc == null)
            {
                return false;
            }
            return this.Sstc.StartService();
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void Stop()
        {
            if (this.Sstc == null)
            {
                return;
            }
            this.Sstc.CloseService();
        }
        #region Tcp组件事件

        private void Sstc_OnConnected(object sender, bool connected)
        {
            CysabexStudioTcpServerClientItemClass Scic = sender as CysabexStudioTcpServerClientItemClass;
            if (Scic == null)
            {
                return;
            }
            ServerConnectItemList_Add(Scic);
        }

        private void Sstc_OnConnectClose(object sender, EventArgs e)
        {
            CysabexStudioTcpServerClientItemClass Scic = sender as CysabexStudioTcpServerClientItemClass;
            if (Scic == null)
            {
                return;
            }
            ServerConnectItemList_Remove(Scic);
        }

        private void Sstc_OnNetError(object sender, Exception errorinfo)
        {
        }

        private void Sstc_OnReceive(object sender, byte[] rebyte)
        {
            this.Sstc_OnReceive_Fun(sender, rebyte);
        }

        private void Sstc_OnReceive_Fun(object newobj)
        {
            object[] pList = newobj as object[];
            if (pList == null)
            {
                return;
            }
            try
            {
                object sender = pList[0];
                byte[] rebyte = pList[1] as byte[];
                this.Sstc_OnReceive_Fun(sender, rebyte);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 接收Tcp组件一个会话请求。
        /// </summary>
        /// <param name="sender">连接对象。</param>
        /// <param name="rebyte">接收到的请求数据。</param>
        private void Sstc_OnReceive_Fun(object sender, byte[] rebyte)
        {
            try
            {
                CysabexStudioTcpServerClientItemClass Scic = sender as CysabexStudioTcpServerClientItemClass;
                if (Scic == null)
                {
                    return;
                }

                object olist = SelnoRex_Standard_Class.BytesToObject(rebyte);
                #region "MESS"
                if (olist is SelnoRex_Server_NetDataStruct)
                {
                    SelnoRex_Server_NetDataStruct NetData = (SelnoRex_Server_NetDataStruct)olist;
                    switch (NetData.DataHead)
                    {
                        case "VADE":
                            //MES-son服务器身份验证
                            ServerValidateInfo(Scic, NetData);
                            break;
                        case "LSER":
                            //上线平行服务器在列表中
                            this.SubServerUpdateList(rebyte);
                            break;
                        case "SEND":
                            //MES-son服务器信息传送
                            this.ServerSendInfo(Scic, rebyte, NetData);
                            break;
                        default://直接中转信息到目的对方
                            this.ServerSendInfo(Scic, rebyte, NetData);
                            break;
                    }
                }
                else
                {
                    return;
                }
                #endregion
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// 服务器验证
        /// </summary>
        private void ServerValidateInfo(CysabexStudioTcpServerClientItemClass sstc, SelnoRex_Server_NetDataStruct sns)
        {
            try
            {
                //0.ServerName+"\n";1.ServerPassword
                string[] infos = System.Text.Encoding.UTF8.GetString(sns.Detail).Split('\n');

                //0.管理员验证
                if (GalnoTor.ServerDatabaseClass.SubServerValidate(infos[0], infos[1]) == false)
                {
                    sstc.Close();
                    return;
                }

                ServerConnectItemClass SCI = this.ServerConnectItemList_Get(sstc.ID);
                if (SCI == null)
                {
                    return;
                }
                SCI.ServerName = infos[0];
                SCI.IsValidated = true;
                SelnoRex_Server_LogFile_Class.Write_LogFile("平行服务器:" + SCI.ServerName + ",进行连接。");
            }
            catch(Exception ee)
            {
                SelnoRex_Server_LogFile_Class.Write_LogFile("辅助服务器身份验证时产生错误:" + ee.ToString());
            }
        }

        /// <summary>
        /// 主控服务器，各个平行服务器之间的中转功能。
        /// </summary>
        /// <param name="sstc">连接对象。</param>
        /// <param name="sendbyte">发送消息。</param>
        private void ServerSendInfo(CysabexStudioTcpServerClientItemClass sstc, byte[] sendbyte, SelnoRex_Server_NetDataStruct sns)
        {
            try
            {
                ServerConnectItemClass sci = this.ServerConnectItemList_Get(sstc.ID);
                if (sci == null)
                {
                    return;
                }
                if (!sci.IsValidated)
                {
                    return;
                }
                if (sci.ServerName != sns.ServerName)
                {
                    return;
                }
                ServerConnectItemClass toser = this.ServerConnectItemList_GetByName(sns.ToServerName);
                if (toser == null)
                {
                    return;
                }
                toser.SendData(sendbyte, true);
            }
            catch (Exception ee)
            {
                SelnoRex_Server_LogFile_Class.Write_LogFile("服务器端消息中转:" + ee.ToString());
            }
        }

        private void SubServerUpdateList(byte[] sendbyte)
        {
            try
            {
                this.Sstc.SendDataToAll(sendbyte);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 向列表中添加连接。
        /// </summary>
        private void ServerConnectItemList_Add(CysabexStudioTcpServerClientItemClass newscic)
        {
            try
            {
                ServerConnectItemClass osci = null;
                lock (this.ServerConnectItemList)
                {
                    foreach (ServerConnectItemClass sci in this.ServerConnectItemList)
                    {
                        if (sci.Id == newscic.ID)
                        {
                            osci = sci;
                            break;
                        }
                    }
                    if (osci == null)
                    {
                        osci = new ServerConnectItemClass();
                        osci.Id = newscic.ID;
                        osci.SsItemClass = newscic;
                        osci.ConnectedDateTime = DateTime.Now;
                        this.ServerConnectItemList.Add(osci);
                    }                    
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// 用连接ID去查找列表中相应的数据，并移除列表中的数据。
        /// </summary>
        private void ServerConnectItemList_Remove(CysabexStudioTcpServerClientItemClass newscic)
        {
            try
            {
                ServerConnectItemClass osci = null;
                lock (this.ServerConnectItemList)
                {
                    foreach (ServerConnectItemClass sci in this.ServerConnectItemList)
                    {
                        if (sci.Id == newscic.ID)
                        {
                            osci = sci;
                            this.ServerConnectItemList.Remove(sci);
                            break;
                        }
                    }
                }
                GalnoTor.ServerDatabaseClass.SubServerLogout(osci.ServerName);
                SelnoRex_Server_LogFile_Class.Write_LogFile("平行服务器:" + osci.ServerName + ",断开连接。");
            }
            catch 
            { 
            }
        }

        /// <summary>
        /// 查询是否存在的ID的连接。
        /// </summary>
        private ServerConnectItemClass ServerConnectItemList_Get(string id)
        {
            try
            {
                lock (this.ServerConnectItemList)
                {
                    foreach (ServerConnectItemClass sci in this.ServerConnectItemList)
                    {
                        if (sci.Id == id)
                        {
                            return sci;
                        }
                    }
                }
            }
            catch 
            { 
            }
            return null;
        }

        /// <summary>
        /// 查询是否存在的服务器名的连接，用于信息发送使用。
        /// </summary>
        private ServerConnectItemClass ServerConnectItemList_GetByName(string name)
        {
            try
            {
                lock (this.ServerConnectItemList)
                {
                    foreach (ServerConnectItemClass sci in this.ServerConnectItemList)
                    {
                        if (sci.ServerName == name)
                        {
                            return sci;
                        }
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
