using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using CysabexStudioClass;
using CysabexStudioClass.Net.Tcp.Client;
using CysabexStudioClass.Net.Tcp.Server;
using Xunit;

namespace SelnoRex.Tests
{
    public class CysabexStudioClassTests
    {
        private static void WaitFor(Func<bool> cond)
        {
            for (int i = 0; i < 100 && !cond(); i++)
            {
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void Tcp_EachMessageArrivesWholeAndOnce_BothWays()
        {
            CysabexStudioTcpServerClass server = new CysabexStudioTcpServerClass(19200);
            List<byte[]> atServer = new List<byte[]>();
            // the server echoes each message through the item that is the event's sender
            server.OnReceive += (s, b) => { lock (atServer) atServer.Add(b); ((CysabexStudioTcpServerClientItemClass)s).SendData(b); };
            Assert.True(server.StartService());
            CysabexStudioTcpClientClass client = new CysabexStudioTcpClientClass();
            List<byte[]> atClient = new List<byte[]>();
            client.OnReceive += (s, b) => { lock (atClient) atClient.Add(b); };
            try
            {
                Assert.True(client.ConnectToServer("127.0.0.1", 19200));
                byte[] big = new byte[1024 * 1024];
                new Random(1).NextBytes(big);
                byte[][] sent = { new byte[] { 1, 2, 3 }, big, new byte[] { 4 }, new byte[] { 5, 6 } };
                foreach (byte[] b in sent)
                {
                    Assert.True(client.SendData(b));
                }
                WaitFor(() => atClient.Count >= sent.Length);
                Thread.Sleep(200);
                Assert.Equal(sent, atServer.ToArray());
                Assert.Equal(sent, atClient.ToArray());
            }
            finally
            {
                client.Close();
                server.CloseService();
            }
        }

        [Fact]
        public void Tcp_ClientClose_RaisesOnConnectCloseOnServer()
        {
            CysabexStudioTcpServerClass server = new CysabexStudioTcpServerClass(19201);
            object connected = null, closed = null;
            server.OnConnected += (s, c) => connected = s;
            server.OnConnectClose += (s, e) => closed = s;
            Assert.True(server.StartService());
            try
            {
                CysabexStudioTcpClientClass client = new CysabexStudioTcpClientClass();
                Assert.True(client.ConnectToServer("127.0.0.1", 19201));
                WaitFor(() => server.ClientList.Count == 1);
                client.Close();
                WaitFor(() => closed != null);
                Assert.IsType<CysabexStudioTcpServerClientItemClass>(closed);
                Assert.Same(connected, closed);
                Assert.Empty(server.ClientList);
            }
            finally
            {
                server.CloseService();
            }
        }

        [Fact]
        public void ObjectConvert_RoundTripsWireStruct_AndGivesNullForGarbage()
        {
            BelreRio.SelnoRex_Msg_Sturct sms = new BelreRio.SelnoRex_Msg_Sturct
            {
                Id = "1", DataHead = "UMSG", UserNo = "u1", ToUserNo = "u2", Detail = new byte[] { 9, 8 }
            };
            object back = ObjectConvert.BytesToObject(ObjectConvert.ObjectToBytes(sms));
            BelreRio.SelnoRex_Msg_Sturct got = Assert.IsType<BelreRio.SelnoRex_Msg_Sturct>(back);
            Assert.Equal("UMSG", got.DataHead);
            Assert.Equal("u2", got.ToUserNo);
            Assert.Equal(new byte[] { 9, 8 }, got.Detail);
            Assert.Null(ObjectConvert.BytesToObject(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void ObjectConvert_ReadsSentTypes_AndGivesNullForTypeTheSuiteNeverSends()
        {
            System.Data.DataTable members = new System.Data.DataTable("Members");
            members.Columns.Add("UserNo");
            members.Rows.Add("u1");
            BelreRio.SelnoRex_UserMsg_Sturct um = new BelreRio.SelnoRex_UserMsg_Sturct { Detail = "hi", ImagePathList = new List<string> { "a.png" }, OtherData = 11 };
            object[] back = Assert.IsType<object[]>(ObjectConvert.BytesToObject(ObjectConvert.ObjectToBytes(new object[] { "2", members, um })));
            Assert.Equal("u1", ((System.Data.DataTable)back[1]).Rows[0]["UserNo"]);
            Assert.Equal("a.png", ((BelreRio.SelnoRex_UserMsg_Sturct)back[2]).ImagePathList[0]);
            um.OtherData = new System.Collections.ArrayList { "x" };
            Assert.Null(ObjectConvert.BytesToObject(ObjectConvert.ObjectToBytes(um)));
        }

        [Fact]
        public void JM_RoundTripsWithKey_FailsWithOtherKey()
        {
            string conn = "Server=127.0.0.1;Database=selnorex_user;Uid=selnorex;Pwd=selnorex;";
            string stored = CysabexJM.JMout(conn, "srv1");
            Assert.DoesNotContain("selnorex", stored);
            Assert.DoesNotContain("\n", stored);
            Assert.Equal(conn, CysabexJM.JMin(stored, "srv1"));
            Assert.Throws<CryptographicException>(() => CysabexJM.JMin(stored, "srv2"));
            // same text as SQL's MD5('abc')
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CysabexJM.MD5String("abc", true));
        }
    }
}
