/*
 * Wraps a CysabexStudio UDP object. The constructor creates it and subscribes four handlers, for
 * channel creation, received data, send errors and send completion, and none of them acts on its
 * event here. If creation or subscription throws, the error is logged and the object is still
 * constructed, so _UdpClass may be null or only partly wired.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace SelnoRex
{
    public class ClientUDPClass
    {
        /// <summary>
        /// Public, so other code reaches the UDP wrapper and its events directly through this
        /// field.
        /// </summary>
        public CysabexStudioClass.Net.Udp.CysabexStudioUdpClass _UdpClass;
        public int IsCreateChanneled;

        public ClientUDPClass()
        {
            try
            {
                _UdpClass = new CysabexStudioClass.Net.Udp.CysabexStudioUdpClass();
                _UdpClass.OnCreateChannel += new CysabexStudioClass.Net.Udp.CysabexStudioUdpClass.OnCreateChannelEventArgsHandler(_UdpClass_OnCreateChannel);
                _UdpClass.OnRecvData += new CysabexStudioClass.Net.Udp.CysabexStudioUdpClass.OnRecvDataEventArgsHandler(_UdpClass_OnRecvData);
                _UdpClass.OnSendError += new CysabexStudioClass.Net.Udp.CysabexStudioUdpClass.OnSendErrorEventArgsHandler(_UdpClass_OnSendError);
                _UdpClass.OnSendFinish += new CysabexStudioClass.Net.Udp.CysabexStudioUdpClass.OnSendFinishEventArgsHandler(_UdpClass_OnSendFinish);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so callers must check _UdpClass for
                // null.
                ClientStaticDataClass.LogWrite("打开用户UDP端口失败:" + ex.ToString());
            }
        }

        private void _UdpClass_OnCreateChannel(IPEndPoint ipend, bool finish)
        {
            
        }

        private void _UdpClass_OnRecvData(object sender, CysabexStudioClass.Net.Udp.CysabexStudioUdpDataClass suc)
        {
           
        }

        private void _UdpClass_OnSendError(object sender, CysabexStudioClass.Net.Udp.CysabexUdpSendData sud)
        {
           
        }

        private void _UdpClass_OnSendFinish(object sender, CysabexStudioClass.Net.Udp.CysabexUdpSendData sud)
        {
            
        }
    }
}
