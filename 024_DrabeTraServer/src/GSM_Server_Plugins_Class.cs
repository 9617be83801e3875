using System;
using System.Collections.Generic;
using System.Text;
using PriteTix;
using Stubs;

namespace DrabeTraServer
{
    /// <summary>
    /// 手机短信插件(DrabeTra.GSM_Plugins_Class)的服务器端，与客户端插件同一 _ID。
    /// 客户端以 PISD(发向服务) 送来 "GSM-MSG\t发送者\t姓名\t接收者\t姓名\t手机\t内容\t"，由短信猫发出；
    /// 短信猫收到的短信交给最近向该手机发过短信的用户："1\t接收者编号\0接收者姓名\0内容"(PISD 发给该用户)。
    /// </summary>
    public class GSM_Server_Plugins_Class : SelnoRex_Server_Inteface
    {
        /// <summary>
        /// 手机号 -> {发送者编号, 接收者编号, 接收者姓名}
        /// </summary>
        private Dictionary<string, string[]> _MobileSender = new Dictionary<string, string[]>();

        public string _ID
        {
            get { return "780eb0f5-5a14-4286-ad9c-b5dd94a3d888"; }
        }

        public string _Product
        {
            get { return "手机短信"; }
        }

        public string _Company
        {
            get { return "示例开发团队"; }
        }

        public string _ManageApplicationName
        {
            get { return ""; }
        }

        public event OnSendEventArgsHandler OnSend;
        public event OnSendDataEventArgsHandler OnSendData;

        public void _ReceiveData(object oj)
        {
            try
            {
                string[] strArray = Encoding.UTF8.GetString((byte[])oj).Split('\t');
                if (strArray[0] != "GSM-MSG") return;
                string mobile = strArray[5].Trim();
                if (mobile == "")
                {
                    IxvaVio.IxvaVio.Write_LogFile("短信插件:用户" + strArray[3] + "没有手机号,短信未发送");
                    return;
                }
                lock (_MobileSender)
                {
                    _MobileSender[mobile] = new string[] { strArray[1], strArray[3], strArray[4] };
                }
                if (!GsmModem.Send(mobile, strArray[6]))
                {
                    IxvaVio.IxvaVio.Write_LogFile("短信插件:短信猫发送失败," + mobile);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("短信插件:发送异常:" + ex.ToString());
            }
        }

        private void Modem_Received(string mobile, string text)
        {
            string[] sender;
            lock (_MobileSender)
            {
                _MobileSender.TryGetValue(mobile, out sender);
            }
            if (sender == null)
            {
                IxvaVio.IxvaVio.Write_LogFile("短信插件:收到未知手机" + mobile + "的短信,无人接收");
                return;
            }
            CysabexSendEventArgs e = new CysabexSendEventArgs();
            e.ToUserID = sender[0];
            e.SendBytes = Encoding.UTF8.GetBytes("1\t" + sender[1] + "\0" + sender[2] + "\0" + text);
            e.SendToType = CysabexSendtoType.SendToUser;
            e.IsMsg = false;
            OnSend(this, e);
        }

        public void _UserOnline(string userid, string user_online_type, string userip)
        {
        }

        public void _UserOutLine(string userid)
        {
        }

        public void StartService()
        {
            GsmModem.Received += Modem_Received;
            if (!GsmModem.Open())
            {
                IxvaVio.IxvaVio.Write_LogFile("短信插件:短信猫打开失败");
            }
        }

        public void StopService()
        {
            GsmModem.Received -= Modem_Received;
            GsmModem.Close();
        }
    }
}
