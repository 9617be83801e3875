using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using BelreRio;

using CysabexStudioClass.Net.Tcp.Server;

namespace SelnoRex_Mobile_Service
{
    /// <summary>
    /// 手机在线用户
    /// </summary>
    public class SelnoRex_Mobile_UserClass
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string _UserNo;

        /// <summary>
        /// 用户在线状态
        /// </summary>
        public string _UserOnline;

        /// <summary>
        /// 对应连接端实例化对象
        /// </summary>
        public CysabexStudioTcpServerClientItemClass _SClient;
    }

    /// <summary>
    /// 辅助服务器手机客户端连接服务
    /// </summary>
    public class SelnoRex_Mobile_Service_Class
    {
        private CysabexStudioTcpServerClass Sstc;

        /// <summary>
        /// 手机在线用户列表
        /// </summary>
        private List<SelnoRex_Mobile_UserClass> _UserList = new List<SelnoRex_Mobile_UserClass>();

        public delegate void OnUserOnlineEventArgsHandler(string userNo, string userOnline);
        public delegate void OnUserSendMsgEventArgsHandler(SelnoRex_Msg_Sturct sns);

        /// <summary>
        /// 手机用户在线状态改变
        /// </summary>
        public event OnUserOnlineEventArgsHandler OnUserOnline;
        /// <summary>
        /// 手机用户发送消息
        /// </summary>
        public event OnUserSendMsgEventArgsHandler OnUserSendMsg;
        /// <summary>
        /// 手机用户发送消息群消息
        /// </summary>
        public event OnUserSendMsgEventArgsHandler OnUserSendMsgGroupMsg;

        /// <summary>
        /// 启动服务
        /// </summary>
        public bool StartService()
        {
            try
            {
                Sstc = new CysabexStudioTcpServerClass(DorriLix.DorriLix.ServerMobileConnectPort);
                Sstc.OnReceive += new CysabexStudioTcpServerClass.OnReceiveEventArgsHandler(Sstc_OnReceive);
                Sstc.OnConnectClose += new CysabexStudioTcpServerClass.OnConnectCloseEventArgsHandler(Sstc_OnConnectClose);
                return Sstc.StartService();
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("手机客户端连接服务启动失败:" + ex.ToString());
            }
            return false;
        }

        #region 接收手机客户端数据
        private void Sstc_OnReceive(object sender, byte[] recvbyte)
        {
            CysabexStudioTcpServerClientItemClass sstt = sender as CysabexStudioTcpServerClientItemClass;
            if (sstt == null)
                return;
            try
            {
                object tmp = SelnoRex_Standard_Class.BytesToObject(recvbyte);
                if (!(tmp is SelnoRex_Msg_Sturct))
                    return;
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)tmp;
                if (sns.DataHead != "USNA" && sns.DataHead != "USOL" && sns.DataHead != "USQT")
                {
                    SelnoRex_Mobile_UserClass boundUser = GetUserMobileClass(sns.UserNo);
                    if (boundUser == null || boundUser._SClient.ID != sstt.ID)
                        return;
                }
                switch (sns.DataHead)
                {
                    case "USNA":
                        UserSetName(sstt, sns);
                        break;
                    case "USOL":
                        UserSetOnline(sstt, sns);
                        break;
                    case "USQT":
                        sstt.Close();
                        break;
                    case "UGMS":
                    case "UGOT":
                    case "UGDL":
                        if (OnUserSendMsgGroupMsg != null)
                            OnUserSendMsgGroupMsg(sns);
                        break;
                    default:
                        if (OnUserSendMsg != null)
                            OnUserSendMsg(sns);
                        break;
                }
            }
            catch (Exception e)
            {
                IxvaVio.IxvaVio.Write_LogFile("接收手机客户端消息异常:" + e.ToString());
            }
        }

        private void UserSetName(CysabexStudioTcpServerClientItemClass sstt, SelnoRex_Msg_Sturct sns)
        {
            SelnoRex_Mobile_UserClass muc = GetUserMobileClass(sns.UserNo);
            if (muc != null)
            {
                lock (_UserList)
                {
                    _UserList.Remove(muc);
                }
                if (muc._SClient.ID != sstt.ID)
                    muc._SClient.Close();
            }
            muc = new SelnoRex_Mobile_UserClass();
            muc._UserNo = sns.UserNo;
            muc._UserOnline = sns.Detail == null ? "5" : Encoding.UTF8.GetString(sns.Detail);
            muc._SClient = sstt;
            lock (_UserList)
            {
                _UserList.Add(muc);
            }
            sstt.SendData(SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct
            {
                DataHead = "USNA",
                ToUserNo = sns.UserNo
            }));
            if (OnUserOnline != null)
                OnUserOnline(muc._UserNo, muc._UserOnline);
        }

        private void UserSetOnline(CysabexStudioTcpServerClientItemClass sstt, SelnoRex_Msg_Sturct sns)
        {
            SelnoRex_Mobile_UserClass muc = GetUserMobileClass(sstt);
            if (muc == null || sns.Detail == null)
                return;
            muc._UserOnline = Encoding.UTF8.GetString(sns.Detail);
            if (OnUserOnline != null)
                OnUserOnline(muc._UserNo, muc._UserOnline);
        }

        private void Sstc_OnConnectClose(object sender, EventArgs e)
        {
            try
            {
                CysabexStudioTcpServerClientItemClass sstt = sender as CysabexStudioTcpServerClientItemClass;
                if (sstt == null)
                    return;
                SelnoRex_Mobile_UserClass muc = GetUserMobileClass(sstt);
                if (muc == null)
                    return;
                lock (_UserList)
                {
                    _UserList.Remove(muc);
                }
                if (OnUserOnline != null)
                    OnUserOnline(muc._UserNo, "0");
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("手机客户端下线异常:" + ex.ToString());
            }
        }
        #endregion

        #region 向手机客户端发送数据
        /// <summary>
        /// 把指令转发给在线的手机用户
        /// </summary>
        public void SendCommand(SelnoRex_Msg_Sturct sns, byte[] bytes)
        {
            try
            {
                if (sns.ToUserNo == null)
                    return;
                if (bytes == null)
                    bytes = SelnoRex_Standard_Class.ObjectToBytes(sns);
                if (sns.ToUserNo == "ALLUser")
                {
                    foreach (SelnoRex_Mobile_UserClass muc in GetUserList())
                    {
                        muc._SClient.SendData(bytes);
                    }
                    return;
                }
                if (sns.ToUserNo == "MsgGroup")
                {
                    DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ClientMsgGroupGetUserList(sns.Id);
                    if (dt == null)
                        return;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string userno = dt.Rows[i]["UserNo"].ToString();
                        if (sns.UserNo != null && userno.ToLower() == sns.UserNo.ToLower())
                            continue;
                        SendToUser(bytes, userno);
                    }
                    dt.Dispose();
                    return;
                }
                foreach (string userno in sns.ToUserNo.Split('\t'))
                {
                    if (userno == "")
                        continue;
                    SendToUser(bytes, userno);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("向手机客户端转发指令异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 用户在线状态通知所有手机用户
        /// </summary>
        public void UserOnlineCommandToAll(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                byte[] bytes = SelnoRex_Standard_Class.ObjectToBytes(sns);
                foreach (SelnoRex_Mobile_UserClass muc in GetUserList())
                {
                    if (muc._UserNo.ToLower() == sns.UserNo.ToLower())
                        continue;
                    muc._SClient.SendData(bytes);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("手机用户在线状态通知异常:" + ex.ToString());
            }
        }

        private bool SendToUser(byte[] bytes, string userno)
        {
            SelnoRex_Mobile_UserClass muc = GetUserMobileClass(userno);
            if (muc == null)
                return false;
            return muc._SClient.SendData(bytes);
        }
        #endregion

        #region 手机用户列表
        /// <summary>
        /// 得到手机在线用户
        /// </summary>
        public SelnoRex_Mobile_UserClass GetUserMobileClass(string userNo)
        {
            lock (_UserList)
            {
                return _UserList.Find(delegate(SelnoRex_Mobile_UserClass muc)
                {
                    return muc._UserNo != null && userNo != null && muc._UserNo.ToLower() == userNo.ToLower();
                });
            }
        }

        private SelnoRex_Mobile_UserClass GetUserMobileClass(CysabexStudioTcpServerClientItemClass sstt)
        {
            lock (_UserList)
            {
                return _UserList.Find(delegate(SelnoRex_Mobile_UserClass muc)
                {
                    return muc._SClient.ID == sstt.ID;
                });
            }
        }

        private List<SelnoRex_Mobile_UserClass> GetUserList()
        {
            lock (_UserList)
            {
                return new List<SelnoRex_Mobile_UserClass>(_UserList);
            }
        }
        #endregion
    }
}
