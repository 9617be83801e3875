using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace SelnoRex
{
    public class CysabexVoiceClass
    {
        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);
        public event OnCloseEventArgsHandler OnClose;
        private ValriLin.SelnoRex_NetRelay_TcpClient_Class TcpClient;
        public bool _NoSound;
        public CysabexVoiceClass()
        {
            OnClose += new OnCloseEventArgsHandler(CysabexVoiceClass_OnClose);
        }
        private void CysabexVoiceClass_OnClose(object sender, EventArgs e)
        {

        }
        void TcpClient_OnConnectClose(object sender, EventArgs e)
        {
            OnClose(this, new EventArgs());
        }
        public bool ConnectToServer(string serverip, string cmdid)
        {
            TcpClient = new ValriLin.SelnoRex_NetRelay_TcpClient_Class();
            bool state = TcpClient.ConnectToServer(serverip, 9670, cmdid);
            if (!state)
            {
                return false;
            }
            IsClose = false;
            TcpClient.OnConnectClose += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
            TcpClient.OnReceive += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(TcpClient_OnReceive);
            return state;
        }
        public void StartVoice()
        {
            SendData(new object[] { 0 });
            OpenSound();
        }
        private CysabexStudioClass.Sound.CysabexSoundInput sound_input;
        private CysabexStudioClass.Sound.CysabexSoundOutput sound_output;
        private Queue<Byte[]> RecvSoundList = new Queue<Byte[]>();
        private void TcpClient_OnReceive(object sender, byte[] recvByte)
        {
            Object[] recvObject = CysabexStudioClass.ObjectConvert.BytesToObject(recvByte) as Object[];
            if (recvObject == null)
            {
                return;
            }
            switch (recvObject[0].ToString())
            {
                case "0":
                    OpenSound();
                    break;
                case "1":
                    RecvSound(recvObject[1] as Byte[]);
                    break;
                case "2":
                    break;
                case "3":
                    MyClose();
                    break;
            }
        }
        public void OpenSound()
        {
            CloseSoundFun(null);

            sound_input = new CysabexStudioClass.Sound.CysabexSoundInput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
            sound_output = new CysabexStudioClass.Sound.CysabexSoundOutput(CysabexStudioClass.Sound.CysabexSecond.SampleRate11025, CysabexStudioClass.Sound.CysabexBits.Bits16, CysabexStudioClass.Sound.CysabexChannels.Mono, 2048, 3);
            sound_output.OnSoundRecord += new CysabexStudioClass.Sound.CysabexSoundOutput.OnSoundRecordEventArgsHandler(sound_output_OnSoundRecord);
            sound_output.Start();

            PlaySoundThread = new Thread(PlaySound);
            PlaySoundThread.IsBackground = true;
            PlaySoundThread.Start();
        }
        private void CloseSound()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(CloseSoundFun);
        }
        private void CloseSoundFun(object obj)
        {
            try
            {
                if (PlaySoundThread != null)
                {
                    PlaySoundThread.Abort();
                }
                if (sound_input != null)
                {
                    sound_input.Stop();
                }
                if (sound_output != null)
                {
                    sound_output.OnSoundRecord -= new CysabexStudioClass.Sound.CysabexSoundOutput.OnSoundRecordEventArgsHandler(sound_output_OnSoundRecord);
                    sound_output.Stop();
                }
            }
            catch
            {

            }
        }
        private void sound_output_OnSoundRecord(object sender, byte[] outbytes)
        {
            try
            {
                if (_NoSound)
                {
                    return;
                }
                sendcount++;
                if (sendcount > 70)
                {
                    sendcount = 0;
                    Thread.Sleep(200);
                }

                SendData(new object[] { 1, outbytes });
            }
            catch
            {

            }
        }
        private void RecvSound(Byte[] byes)
        {
            lock (RecvSoundList)
            {
                RecvSoundList.Enqueue(byes);
            }
        }
        private Thread PlaySoundThread;
        private int sendcount;
        private void PlaySound()
        {
            while (!IsClose)
            {
                Thread.Sleep(10);
                try
                {
                    Byte[] bytes = null;
                    lock (RecvSoundList)
                    {
                        if (RecvSoundList.Count == 0)
                        {
                            continue;
                        }
                        bytes = RecvSoundList.Dequeue();
                    }
                    if (_NoSound)
                    {
                        break;
                    }
                    sound_input.Play(bytes);
                }
                catch
                {

                }
            }
        }
        public void SendData(Object[] obj)
        {
            try
            {
                Byte[] sendByte = CysabexStudioClass.ObjectConvert.ObjectToBytes(obj);
                TcpClient.SendData(sendByte);
            }
            catch
            {

            }
        }
        private bool IsClose;
        private void MyClose()
        {
            IsClose = true;
            lock (RecvSoundList)
            {
                RecvSoundList.Clear();
            }
            CloseSound();
            System.Threading.ThreadPool.QueueUserWorkItem(MyCloseFun);
            OnClose(this, new EventArgs());
        }
        private void MyCloseFun(object obj)
        {
            try
            {
                Thread.Sleep(3000);
                if (TcpClient != null)
                {
                    TcpClient.Close();
                }
            }
            catch
            {

            }
        }
        public void ToClose()
        {
            try
            {
                SendData(new object[] { 3 });
                MyClose();
            }
            catch
            {
            }
        }

    }
}
