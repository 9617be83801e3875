/*
 * Runs a UDP endpoint on port 9660, joined to multicast group 224.0.0.1. It learns each user's
 * current UDP address from the packets that user sends, and uses that table to push data back.
 * Every datagram is first answered with a "UURP" message giving the sender's endpoint. It is then
 * deserialized as SelnoRex_Msg_Sturct, and its UserNo creates or refreshes a UserClientClass entry
 * with the endpoint text and arrival time. Receiving is a chain in which each callback starts the
 * next BeginReceive. Broadcasts run on the thread pool and drop entries not heard from for more
 * than three minutes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Net.Sockets;
using System.Windows.Forms;



using BelreRio;

using CysabexStudioClass;

namespace SeldeTra
{
    public class SubServer_Client_UDP_Service
    {
        /// <summary>
        /// The socket is created by Start. Until then it is null, and sends or receives throw,
        /// which the surrounding catch blocks swallow.
        /// </summary>
        private UdpClient _UdpClient;
        /// <summary>
        /// 链接用户UDP端口
        /// </summary>
        private List<UserClientClass> _UserUdpList = new List<UserClientClass>();
        /// <summary>
        /// The constructor raises the thread pool limits, which apply to the whole process, not
        /// just this service.
        /// </summary>
        public SubServer_Client_UDP_Service()
        {
            //设置服务器所用线程数
            ThreadPool.SetMaxThreads(50000, 50000);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public bool Start()
        {
            try
            {
                // The socket binds port 9660 on all local addresses. If binding fails, Start
                // returns false.
                _UdpClient = new UdpClient(9660);


                try
                {
                    // The second argument is the multicast time-to-live (50). If joining fails,
                    // the socket is closed and the exception is rethrown to the outer catch, so
                    // Start returns false.
                    _UdpClient.JoinMulticastGroup(IPAddress.Parse("224.0.0.1"), 50);
                }
                catch
                {
                    _UdpClient.Close();
                    throw;
                }

                // This starts the receive chain. Start returns true without waiting for any data.
                ThreadPool.QueueUserWorkItem(RecvData);

                return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public void Stop()
        {
            try
            {
                _UdpClient.Close();
            }
            catch { }
        }


        #region 接收数据内部程序

        private void RecvData(Object onb)
        {
            try
            {
                // Only one receive is pending at a time. After Stop closes the socket,
                // BeginReceive throws and the chain ends quietly.
                _UdpClient.BeginReceive(RecvData_Callback, null);
            }
            catch { }
        }

        private void RecvData_Callback(IAsyncResult iar)
        {
            try
            {
                IPEndPoint IPend = null;
                // EndReceive fills IPend with the sender's address and port.
                byte[] recvbyte = _UdpClient.EndReceive(iar, ref IPend);

                byte[] sendbyte = ObjectConvert.ObjectToBytes(new SelnoRex_Msg_Sturct
                {
                    DataHead = "UURP",
                    OtherData = IPend.ToString(),
                });

                SendData(sendbyte, IPend);
                //解析命令                
                object data = ObjectConvert.BytesToObject(recvbyte);

                // A payload that is not a SelnoRex_Msg_Sturct throws here. The table is then not
                // updated, but the chain is still re-armed below.
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)data;

                //获取当前在线                                   
                UserClientClass userclient = GetUserItem(sns.UserNo);
                // The lookup matches UserNo exactly, including case. An unknown user is added with
                // a new entry.
                if (userclient == null)
                {
                    #region 新终端
                    {
                        //非系统客户
                        userclient = new UserClientClass();//增加终端
                        userclient.UserNo = sns.UserNo;
                        userclient.LastLinkTime = DateTime.Now;
                        lock (_UserUdpList)
                        {
                            _UserUdpList.Add(userclient);
                        }
                    }
                    #endregion
                }
                userclient.LastLinkTime = DateTime.Now;
                // The endpoint is stored as "ip:port" text. The send methods split it on ':' to
                // rebuild the endpoint.
                userclient.UserUDPAddress = IPend.ToString();
            }
            catch { }
            // This call sits outside the try block, so the next receive is started after every
            // datagram, good or bad.
            RecvData(null);
        }
        #endregion

        #region 发送数据内部程序
        //向通讯端内全部人发送
        public void SendDataToAll(byte[] sendbyte)
        {
            try
            {
                // An empty exclusion list means every known address with recent contact receives
                // the data.
                ThreadPool.QueueUserWorkItem(SendDataToAll_Fun, new object[] { sendbyte, new List<string>() });
            }
            catch { }
        }
        //向通讯端内全部人发送
        public void SendDataToAll(byte[] sendbyte, List<string> offuserList)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(SendDataToAll_Fun, new object[] { sendbyte, offuserList });
            }
            catch { }
        }
        /// <summary>
        /// 向用户发送消息
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="sendbyte"></param>
        public void SendDataTo(string userNo, byte[] sendbyte)
        {
            try
            {
                lock (_UserUdpList)
                {
                    //发送广播
                    foreach (UserClientClass udp in _UserUdpList)
                    {
                        // User numbers are compared case-insensitively here, unlike GetUserItem.
                        // Every matching entry with a known UDP address is sent the data.
                        if (udp.UserUDPAddress != null && udp.UserNo.ToLower() == userNo.ToLower())
                        {
                            try
                            {
                                string[] ipr = udp.UserUDPAddress.Split(':');
                                IPEndPoint ipend = new IPEndPoint(IPAddress.Parse(ipr[0]), int.Parse(ipr[1]));

                                SendData(sendbyte, ipend);
                            }
                            catch { }
                        }
                    }
                }    
            }
            catch { }
        }

        //向多个用户发送消息
        public void SendDataTo(List<string> userNolist, byte[] sendbyte)
        {
            try
            {
                lock (_UserUdpList)
                {
                    //发送广播
                    foreach (UserClientClass udp in _UserUdpList)
                    {
                        // Here Contains is an exact, case-sensitive match on UserNo.
                        if (udp.UserUDPAddress != null && userNolist.Contains(udp.UserNo))
                        {
                            try
                            {
                                string[] ipr = udp.UserUDPAddress.Split(':');
                                IPEndPoint ipend = new IPEndPoint(IPAddress.Parse(ipr[0]), int.Parse(ipr[1]));

                                SendData(sendbyte, ipend);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }

        private void SendDataToAll_Fun(object obj)
        {
            try
            {
                object[] vals = obj as object[];

                if (vals == null)
                {
                    return;
                }
                byte[] sendbyte = vals[0] as byte[];
                List<string> offuserList = vals[1] as List<string>;

                // Stale entries are collected first and removed after the loop, because the list
                // cannot change while foreach is walking it.
                Queue<UserClientClass> queue1 = new Queue<UserClientClass>();
                lock (_UserUdpList)
                {

                    //发送广播
                    foreach (UserClientClass udp in _UserUdpList)
                    {
                        if (udp.UserUDPAddress != null && !offuserList.Contains(udp.UserNo))
                        {
                            TimeSpan ts = DateTime.Now.Subtract(udp.LastLinkTime);

                            // An entry last heard from 181 seconds ago shows 3.02 minutes. It is
                            // not sent to, and it is removed. Entries that are excluded or have no
                            // address are neither sent to nor removed.
                            if (ts.TotalMinutes > 3)
                            {
                                queue1.Enqueue(udp);
                                continue;
                            }
                            try
                            {
                                string[] ipr = udp.UserUDPAddress.Split(':');
                                IPEndPoint ipend = new IPEndPoint(IPAddress.Parse(ipr[0]), int.Parse(ipr[1]));

                                SendData(sendbyte, ipend);
                            }
                            catch { }
                        }
                    }

                    while (queue1.Count > 0)
                    {
                        UserClientClass ucc = queue1.Dequeue();
                        _UserUdpList.Remove(ucc);
                    }
                }
            }
            catch { }
        }

        //向目标发送数据
        public void SendData(byte[] sendbyte, IPEndPoint ipend)
        {
            try
            {
                // The send is asynchronous and completed in SendData_Callback. A null buffer
                // throws on Length, and that exception is swallowed.
                _UdpClient.BeginSend(sendbyte, sendbyte.Length, ipend, SendData_Callback, null);
            }
            catch { }
        }

        private void SendData_Callback(IAsyncResult iar)
        {
            try
            {
                // Completing the send releases the operation. Send errors reported here are
                // ignored.
                _UdpClient.EndSend(iar);
            }
            catch { }

        }
        #endregion
        /// <summary>
        /// 获取一个用户
        /// </summary>
        /// <param name="userno"></param>
        private UserClientClass GetUserItem(string userno)
        {
            try
            {
                lock (_UserUdpList)
                {
                    foreach (UserClientClass udp in _UserUdpList)
                    {
                        // This is an exact, case-sensitive match. It returns the first entry
                        // found, or null when there is none.
                        if (udp.UserNo == userno)
                        {
                            return udp;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 删除一个用户
        /// </summary>
        /// <param name="userno"></param>
        public void UserOffline(string userno)
        {
            try
            {
                // The removal is queued to the pool, so the caller does not wait for the list
                // lock.
                ThreadPool.QueueUserWorkItem(UserOffline_Fun, userno);
            }
            catch { }
        }
        private void UserOffline_Fun(object obj)
        {
            try
            {
                string userno = obj.ToString();
                lock (_UserUdpList)
                {
                    foreach (UserClientClass udp in _UserUdpList)
                    {
                        if (udp.UserNo == userno)
                        {
                            // The method returns right after Remove, so foreach never continues
                            // over the changed list. Only the first matching entry is removed.
                            _UserUdpList.Remove(udp);
                            return;
                        }
                    }
                }
            }
            catch { }
            return;
        }


    }
}
