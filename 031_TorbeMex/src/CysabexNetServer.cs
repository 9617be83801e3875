/*
 * Runs a TCP server that accepts clients on a background accept loop, keeps every connection in
 * UserConnList and groups connections into rooms matched by RoomId. Events raised by each
 * connection drive the server: Online drops any other connection with the same UserId, OnLoginRoom
 * joins or creates the matching room, and OnClose removes the connection from the list and its
 * room. Rooms tell their other members about joins ("LRM") and leaves ("LOM") with the user's id.
 * A room is deleted once its last member leaves.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;

using CysabexStudioClass;

namespace TorbeMex
{
    public class CysabexNetServer
    {
        /// <summary>
        /// This class changes it only under lock(RoomList), and removes a room when its UserList
        /// becomes empty on close.
        /// </summary>
        public List<CysabexNetRoomClass> RoomList = new List<CysabexNetRoomClass>();

        public List<CysabexNetUserItem> UserConnList = new List<CysabexNetUserItem>();

        private int Port;

        public CysabexNetServer(int port)
        {
            this.Port = port;
            // Pkt already exists because its field initializer runs before this body, so binding
            // to all IPv4 interfaces happens at construction, not in Start.
            Pkt.Bind(new IPEndPoint(IPAddress.Any, this.Port));
            Pkt.Listen(10000);
        }

        public void Start()
        {
            Thread ct = new Thread(StartSevice);
            ct.IsBackground = true;
            ct.Start();
        }

        public void Stop()
        {
        }

        Socket Pkt = new Socket(AddressFamily.InterNetwork,SocketType.Stream, ProtocolType.Tcp);
        private void StartSevice()
        {
            try
            {
                // Only one accept is pending at a time, because AcceptCallBack posts the next one;
                // if BeginAccept throws, the exception is swallowed and no further accept is
                // posted.
                Pkt.BeginAccept(AcceptCallBack, null);
            }
            catch { }
        }
        private void AcceptCallBack(IAsyncResult ar)
        {
            // The next accept is posted before this client is set up, so a failing EndAccept below
            // does not stop the server from accepting.
            StartSevice();

            try
            {
                CysabexNetUserItem snui = new CysabexNetUserItem();
                snui.UserSock = Pkt.EndAccept(ar);
                // Handlers are attached before snui.Start() so the connection has them from its
                // first event.
                snui.OnClose += new CysabexNetUserItem.OnCloseEventArgsHandler(snui_OnClose);
                snui.Online += new CysabexNetUserItem.OnLineEventArgsHandler(snui_Online);
                snui.OnLoginRoom += new CysabexNetUserItem.OnLoginRoomEventArgsHandler(snui_OnLoginRoom);
                lock (this.UserConnList)
                {
                    this.UserConnList.Add(snui);
                }
                snui.Start();
            }
            catch { }
        }

        private void snui_OnClose(object sender, EventArgs e)
        {
            try
            {
                CysabexNetUserItem snui = sender as CysabexNetUserItem;
                if (snui == null) return;

                lock (this.UserConnList)
                {
                    this.UserConnList.Remove(snui);
                }

                // Cleanup runs under RoomList, the lock snui_OnLoginRoom also takes, so nobody can
                // join a room between the empty check and its removal.
                if (snui.Room != null)
                {
                    lock (this.RoomList)
                    {
                        snui.Room.Logout(snui);

                        if (snui.Room.UserList.Count == 0)
                        {
                            this.RoomList.Remove(snui.Room);
                        }
                    }
                }
            }
            catch { }
        }

        private void snui_Online(object sender, EventArgs e)
        {
            CysabexNetUserItem snui = sender as CysabexNetUserItem;
            if (snui == null) return;

            SetUserConnect(snui);
        }
        public void SetUserConnect(CysabexNetUserItem snui)
        {
            try
            {
                CysabexNetUserItem old = null;
                lock (this.UserConnList)
                {
                    // A connection that is not in the list is added back below.
                    bool listed = this.UserConnList.Contains(snui);
                    foreach (CysabexNetUserItem tmp in this.UserConnList)
                    {
                        // Only the first other match is taken. Example: A1 and A2 share a UserId;
                        // when A2 comes online, A1 becomes old and is removed below, leaving A2.
                        if (tmp != snui && tmp.UserId == snui.UserId)
                        {
                            old = tmp;

                            break;
                        }
                    }

                    if (!listed)
                    {
                        this.UserConnList.Add(snui);
                    }
                }

                if (old == null)
                {
                    return;
                }

                // This removes the old entry from UserConnList and from its room; it does nothing
                // to the old socket here.
                snui_OnClose(old, new EventArgs());
            }
            catch { }
        }
        private void snui_OnLoginRoom(object sender, EventArgs e)
        {
            try
            {
                CysabexNetUserItem snui = sender as CysabexNetUserItem;
                if (snui == null) return;


                lock (this.RoomList)
                {
                    // The first room with an equal RoomId is joined.
                    foreach (CysabexNetRoomClass tsrc in this.RoomList)
                    {
                        if (tsrc.RoomId == snui.RoomId)
                        {
                            snui.Room = tsrc;
                            snui.Room.Login(snui);
                            // The joiner gets its own LRM, because Login notifies only the other
                            // members.
                            snui.SendInfo(ObjectConvert.ObjectToBytes(new string[] { "LRM", snui.UserId }));
                            return;
                        }
                    }

                    // No room matched, so a new one is made with this user as its first member.
                    snui.Room = new CysabexNetRoomClass();
                    snui.Room.RoomId = snui.RoomId;
                    snui.Room.Login(snui);
                    this.RoomList.Add(snui.Room);
                }

                string[] sendstrs = new string[] { "LRM", snui.UserId };
                snui.SendInfo(ObjectConvert.ObjectToBytes(sendstrs));
            }
            catch { }
        }
    }
    public class CysabexNetRoomClass
    {
        public string RoomId;

        public List<CysabexNetUserItem> UserList = new List<CysabexNetUserItem>();

        /// <summary>
        /// A duplicate login returns before any notice goes out.
        /// </summary>
        public void Login(CysabexNetUserItem sui)
        {
            lock (this.UserList)
            {
                if (this.UserList.Contains(sui))
                {
                    return;
                }

                this.UserList.Add(sui);
            }

            string[] sendstrs = new string[] { "LRM", sui.UserId };
            this.SendData(sendstrs, sui.UserId);
        }

        public void Logout(CysabexNetUserItem sui)
        {
            lock (this.UserList)
            {
                if (!this.UserList.Contains(sui))
                {
                    return;
                }

                this.UserList.Remove(sui);
            }

            string[] sendstrs = new string[] { "LOM", sui.UserId };
            this.SendData(sendstrs, sui.UserId);
        }

        public void SendData(object[] datas, string senderid)
        {
            byte[] sendbytes = ObjectConvert.ObjectToBytes(datas);
            if (sendbytes == null) return;

            this.SendData(sendbytes, senderid);
        }

        public void SendData(byte[] sendbytes, string senderid)
        {
            lock (this.UserList)
            {
                foreach (CysabexNetUserItem snui in this.UserList)
                {
                    // Members are skipped by UserId, not by object, so every member whose id
                    // equals senderid is left out.
                    if (snui.UserId == senderid) continue;
                    snui.SendInfo(sendbytes);
                }
            }
        }
    }
}
