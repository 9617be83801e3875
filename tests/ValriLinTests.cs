using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ValriLin;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>Relay (SelnoRex_NetRelay_TcpService_Class) with the clients the client program uses.</summary>
    public class ValriLinTests
    {
        const int Port = 19520;

        class Peer
        {
            public SelnoRex_NetRelay_TcpClient_Class Client = new SelnoRex_NetRelay_TcpClient_Class();
            public string Received;
            public AutoResetEvent Got = new AutoResetEvent(false);
            public Peer() { Client.OnReceive += (s, b) => { Received = Encoding.UTF8.GetString(b); Got.Set(); }; }
        }

        static Peer[] Pair(string id)
        {
            Peer a = new Peer(), b = new Peer();
            Task<bool> ca = Task.Run(() => a.Client.ConnectToServer("127.0.0.1", Port, id));
            Thread.Sleep(600); // a sends its id 500 ms after connecting, so b's id comes second
            Assert.True(b.Client.ConnectToServer("127.0.0.1", Port, id));
            Assert.True(ca.Result);
            return new[] { a, b };
        }

        static void AssertFlow(Peer from, Peer to, string text)
        {
            Assert.True(from.Client.SendData(Encoding.UTF8.GetBytes(text)));
            Assert.True(to.Got.WaitOne(5000));
            Assert.Equal(text, to.Received);
        }

        [Fact]
        public void Relay_PairsSameIdBothWays_AndFreesThePairWhenOneSideCloses()
        {
            SelnoRex_NetRelay_TcpService_Class relay = new SelnoRex_NetRelay_TcpService_Class();
            Assert.True(relay.StartService(Port));
            Peer[] p = Pair("cmd1");
            AssertFlow(p[0], p[1], "hello");
            AssertFlow(p[1], p[0], new string('x', 100000));

            p[0].Client.Close();
            Thread.Sleep(4000); // the relay drops the pair after 6 empty reads 500 ms apart
            Peer[] q = Pair("cmd1");
            AssertFlow(q[0], q[1], "again");
            AssertFlow(q[1], q[0], "back");
            Assert.False(p[1].Got.WaitOne(0));
            relay.StopService();
        }
    }
}
