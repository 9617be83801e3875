using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Text;
using CysabexStudioClass;

namespace SelnoRex
{
    public partial class CysabexVoiceControl : UserControl
    {
        public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);
        public event OnCloseEventArgsHandler OnClose;
        public bool _IsSelected = false;
        public MainHome MT;
        public CysabexUserTreeNode Stn;
        public string _TempServerIP;
        public string _TempCommandID;
        private CysabexVoiceClass _VoiceClass;
        bool IsPlaySound = true;
        public CysabexVoiceControl()
        {
            InitializeComponent();
        }

        private void CysabexVoiceControl_Load(object sender, EventArgs e)
        {
            OnClose += new OnCloseEventArgsHandler(CysabexVoiceControl_OnClose);
            this.Disposed += new EventHandler(CysabexVoiceControl_Disposed);
        }

        void CysabexVoiceControl_Disposed(object sender, EventArgs e)
        {
            IsPlaySound = false;
            if (!_IsSelected)
            {
                return;
            }
            try
            {
                if (_VoiceClass != null)
                {
                    _VoiceClass.ToClose();
                }
                else
                {
                    CancelRequest();
                }
            }
            catch
            {
            }
        }

        private void CysabexVoiceControl_OnClose(object sender, EventArgs e)
        {

        }
        private void CysabexVoiceControl_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                foreach (Control c in flowLayoutPanel1.Controls)
                    c.Width = flowLayoutPanel1.Width - 2;
            }
            catch
            {

            }
        }
        public void SetState(int state)
        {
            panel_Sender.Visible = false;
            pan_Recver.Visible = false;
            pan_Voice.Visible = false;
            IsClose = false;
            switch (state)
            {
                case 0:
                    IsPlaySound = true;
                    panel_Sender.Visible = true;
                    PlaySound();
                    break;
                case 1:
                    IsPlaySound = true;
                    pan_Recver.Visible = true;
                    PlaySound();
                    break;
                case 2:
                    IsPlaySound = false;
                    tkSoundOut.Value = 3;
                    tkSoundOut_Scroll(tkSoundOut, new EventArgs());
                    pan_Voice.Visible = true;

                    break;
            }
        }
        public int SendVoiceRequest()
        {
            String serverip = ClientServerDataClass.ClientGetMappinPortServerAddress();
            if (serverip == null)
            {
                return 0;
            }
            String cmdid = Guid.NewGuid().ToString("N");
            IsClose = false;
            BelreRio.SelnoRex_Msg_Sturct Msg = new BelreRio.SelnoRex_Msg_Sturct();
            Msg.Id = cmdid;
            Msg.DataHead = "UVIC";//UVIC
            Msg.Detail = System.Text.Encoding.UTF8.GetBytes("0\t" + serverip);
            Msg.UserNo = ClientStaticDataClass.UserNo;
            Msg.ToUserNo = Stn._UserNo;
            MT.SendDataToUser(Msg, Stn);
            _TempServerIP = serverip;
            _TempCommandID = cmdid;
            return 1;
        }
        private void btn_Accept_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ConnectToServer())
                {
                    DoCloseFun();
                    return;
                }
                BelreRio.SelnoRex_Msg_Sturct Msg = new BelreRio.SelnoRex_Msg_Sturct();
                Msg.Id = _TempCommandID;
                Msg.DataHead = "UVIC";//UVIC
                Msg.Detail = System.Text.Encoding.UTF8.GetBytes("1");
                Msg.UserNo = ClientStaticDataClass.UserNo;
                Msg.ToUserNo = Stn._UserNo;
                MT.SendDataToUser(Msg, Stn);
                SetState(2);
            }
            catch
            {

            }
        }
        public void AcceptVoice()
        {
            if (!ConnectToServer())
            {
                DoCloseFun();
                return;
            }
            SetState(2);
            _VoiceClass.StartVoice();
        }
        bool IsClose = false;
        private bool ConnectToServer()
        {
            _VoiceClass = new CysabexVoiceClass();
            _VoiceClass.OnClose += new CysabexVoiceClass.OnCloseEventArgsHandler(_VoiceClass_OnClose);
            return _VoiceClass.ConnectToServer(_TempServerIP, _TempCommandID);
        }
        private void DoCloseFun()
        {
            try
            {
                IsPlaySound = false;
                if (IsClose)
                {
                    return;
                }
                IsClose = true;
                _VoiceClass = null;
                OnClose(this, new EventArgs());
            }
            catch
            {

            }
        }

        void _VoiceClass_OnClose(object sender, EventArgs e)
        {
            DoCloseFun();
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            CancelRequest();
        }
        private void CancelRequest()
        {
            try
            {
                BelreRio.SelnoRex_Msg_Sturct Msg = new BelreRio.SelnoRex_Msg_Sturct();
                Msg.Id = _TempCommandID;
                Msg.DataHead = "UVIC";//UVIC
                Msg.Detail = System.Text.Encoding.UTF8.GetBytes("3");
                Msg.UserNo = ClientStaticDataClass.UserNo;
                Msg.ToUserNo = Stn._UserNo;
                MT.SendDataToUser(Msg, Stn);
            }
            catch
            {

            }
            DoCloseFun();
        }

        private void btn_Refuse_Click(object sender, EventArgs e)
        {
            try
            {
                BelreRio.SelnoRex_Msg_Sturct Msg = new BelreRio.SelnoRex_Msg_Sturct();
                Msg.Id = _TempCommandID;
                Msg.DataHead = "UVIC";//UVIC
                Msg.Detail = System.Text.Encoding.UTF8.GetBytes("2");
                Msg.UserNo = ClientStaticDataClass.UserNo;
                Msg.ToUserNo = Stn._UserNo;
                MT.SendDataToUser(Msg, Stn);
            }
            catch
            {

            }
            DoCloseFun();
        }


        private void btn_Close_Click(object sender, EventArgs e)
        {
            if (_VoiceClass!=null)
            { 
                _VoiceClass.ToClose();
            }
            DoCloseFun();
        }

        private void tkSoundInPause_CheckedChanged(object sender, EventArgs e)
        {
            if (_VoiceClass != null)
            { 
                _VoiceClass._NoSound = tkSoundInPause.Checked;
            }
        }

        private void tkSoundOut_Scroll(object sender, EventArgs e)
        {
            try
            {
                CysabexStudioClass.Sound.CysabexSoundClass.SetVolume((uint)tkSoundOut.Value);
                CysabexStudioClass.Sound.CysabexSoundClass.SetWaveVolume(2);
            }
            catch
            {

            }

        }

        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(label2, CysabexLanguage_Server.Language_Value.SelnoRex_VoiceControl_Lab2);
            CysabexSetLanguage.SetControlText(label3, CysabexLanguage_Server.Language_Value.SelnoRex_VoiceControl_Lab2);
            CysabexSetLanguage.SetControlText(btn_Cancel, CysabexLanguage_Server.Language_Value.SelnoRex_VoiceControl_Btn1);
            CysabexSetLanguage.SetControlText(btn_Accept, CysabexLanguage_Value.CysabexLanguage_Client_Value.SelnoRex_VoiceControl_Btn2);
            CysabexSetLanguage.SetControlText(btn_Refuse, CysabexLanguage_Value.CysabexLanguage_Client_Value.SelnoRex_VoiceControl_Btn3);
            CysabexSetLanguage.SetControlText(btn_Close, CysabexLanguage_Server.Language_Value.SelnoRex_VoiceControl_Btn4);
            CysabexSetLanguage.SetControlText(label4, CysabexLanguage_Value.CysabexLanguage_Client_Value.SelnoRex_VoiceControl_Lab3);
            CysabexSetLanguage.SetControlText(label1, CysabexLanguage_Value.CysabexLanguage_Client_Value.SelnoRex_VoiceControl_Lab4);
            CysabexSetLanguage.SetControlText(tkSoundInPause, CysabexLanguage_Value.CysabexLanguage_Client_Value.SelnoRex_VoiceControl_Ck1);

        }

        public void StopSound()
        {
            IsPlaySound = false;
        }
        private void PlaySound()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(PlaySound_fun);
        }

        private void PlaySound_fun(object obj)
        {
            try
            {
                for (int i = 0; i < 5; i++)
                {
                    if (!IsPlaySound)
                    {
                        return;
                    }
                    ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.Voice);
                    System.Threading.Thread.Sleep(4000);
                }
            }
            catch
            {

            }
        }

    }
}
