using System;
using System.IO;
using System.Net.Sockets;

namespace CysabexStudioClass.Net.Tcp
{
    /// <summary>
    /// 数据包格式 [int32 长度][数据]：发送一个包，并从 socket 连续接收整包
    /// </summary>
    internal class CysabexStudioTcpFrameClass
    {
        private Socket _Skt;
        private Action<byte[]> _OnFrame;
        private Action<Exception> _OnEnd;
        private object _SendLock = new object();

        private byte[] head_byte = new byte[4];
        private byte[] detail_byte;
        private bool is_head = true;
        private int recv_length = 0;
        private bool is_end = false;

        /// <param name="onFrame">收到一个完整的包</param>
        /// <param name="onEnd">连接结束（异常为 null 表示正常关闭）</param>
        public CysabexStudioTcpFrameClass(Socket skt, Action<byte[]> onFrame, Action<Exception> onEnd)
        {
            _Skt = skt;
            _OnFrame = onFrame;
            _OnEnd = onEnd;
        }

        public void SendData(byte[] send_byte)
        {
            byte[] send_buffer = new byte[4 + send_byte.Length];
            Array.Copy(BitConverter.GetBytes(send_byte.Length), 0, send_buffer, 0, 4);
            Array.Copy(send_byte, 0, send_buffer, 4, send_byte.Length);
            lock (_SendLock)
            {
                int sended = 0;
                while (sended < send_buffer.Length)
                {
                    sended += _Skt.Send(send_buffer, sended, send_buffer.Length - sended, SocketFlags.None);
                }
            }
        }

        #region 接收
        public void StartReceive()
        {
            Receive();
        }

        private void Receive()
        {
            try
            {
                while (true)
                {
                    byte[] buffer = is_head ? head_byte : detail_byte;
                    IAsyncResult ar = _Skt.BeginReceive(buffer, recv_length, buffer.Length - recv_length, SocketFlags.None, new AsyncCallback(Receive_Callback), null);
                    if (!ar.CompletedSynchronously || !DoReceive(ar))
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                End(ex);
            }
        }

        private void Receive_Callback(IAsyncResult ar)
        {
            if (ar.CompletedSynchronously)
            {
                return;
            }
            try
            {
                if (!DoReceive(ar))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                End(ex);
                return;
            }
            Receive();
        }

        /// <summary>
        /// 处理一次接收的结果，返回是否继续接收
        /// </summary>
        private bool DoReceive(IAsyncResult ar)
        {
            int just = _Skt.EndReceive(ar);
            if (just == 0)
            {
                End(null);
                return false;
            }
            recv_length += just;
            if (is_head)
            {
                if (recv_length < head_byte.Length)
                {
                    return true;
                }
                int length = BitConverter.ToInt32(head_byte, 0);
                if (length < 0)
                {
                    throw new InvalidDataException("数据包长度不对:" + length);
                }
                detail_byte = new byte[length];
                is_head = false;
                recv_length = 0;
            }
            if (recv_length < detail_byte.Length)
            {
                return true;
            }
            byte[] frame = detail_byte;
            detail_byte = null;
            is_head = true;
            recv_length = 0;
            try
            {
                _OnFrame(frame);
            }
            catch
            {
            }
            return true;
        }

        private void End(Exception ex)
        {
            lock (this)
            {
                if (is_end)
                {
                    return;
                }
                is_end = true;
            }
            SocketException se = ex as SocketException;
            if (ex is ObjectDisposedException || (se != null && (se.SocketErrorCode == SocketError.OperationAborted || se.SocketErrorCode == SocketError.Interrupted)))
            {
                ex = null;
            }
            try
            {
                _Skt.Close();
            }
            catch
            {
            }
            _OnEnd(ex);
        }
        #endregion
    }
}
