using System;
using System.Data;
using System.Windows.Forms;
using CysabexStudioClass;

namespace SigninClient
{
    /// <summary>
    /// 打卡签到页面：显示服务器给出的当前签到班次（"位置"报文），打卡后把结果与本月记录显示出来
    /// </summary>
    public partial class Signin : Form
    {
        public SigninClass _SC;
        private string _Cid;
        private string _Sid;
        private string _SigninState;
        private string _SigninIP;

        public Signin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清空班次信息并禁止打卡，等待服务器的新数据
        /// </summary>
        public void SetNormal()
        {
            if (this.InvokeRequired) { this.Invoke(new MethodInvoker(SetNormal)); return; }
            _Sid = null;
            labWorkGroup.Text = "";
            labSigninType.Text = "当前没有可打卡的班次";
            labSigninTime.Text = "";
            labSigninState.Text = "";
            btnSignin.Enabled = false;
        }

        /// <summary>
        /// "位置\nCid\nIP\n部门\n班次\n时间\nSid\n状态"：Cid 为 "1" 时为上班打卡，否则为下班打卡
        /// </summary>
        public void SetInfo(string str)
        {
            if (this.InvokeRequired) { this.Invoke(new Action<string>(SetInfo), str); return; }
            string[] lines = str.Split('\n');
            _Cid = lines[1];
            _SigninIP = lines[2];
            _Sid = lines[6];
            _SigninState = lines[7];
            labWorkGroup.Text = lines[3];
            labSigninType.Text = lines[4];
            labSigninTime.Text = lines[5];
            labSigninState.Text = lines[7];
            btnSignin.Text = _Cid == "1" ? "上班打卡" : "下班打卡";
            btnSignin.Enabled = true;
        }

        /// <summary>
        /// "打卡反馈\n1|0"：显示结果并重新请求班次与记录
        /// </summary>
        public void SigninCallback(string str)
        {
            if (this.InvokeRequired) { this.Invoke(new Action<string>(SigninCallback), str); return; }
            labResult.Text = str.Split('\n')[1] == "1" ? "打卡成功 " + DateTime.Now.ToString("HH:mm:ss") : "打卡失败";
            _SC._OnSelected();
        }

        /// <summary>
        /// 本月打卡记录（序列化的 DataTable）
        /// </summary>
        public void SetDataList(byte[] data)
        {
            if (this.InvokeRequired) { this.Invoke(new Action<byte[]>(SetDataList), data); return; }
            DataTable dt = ObjectConvert.BytesToObject(data) as DataTable;
            if (dt == null) return;
            listRecord.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem lvi = new ListViewItem(dr["SName"].ToString());
                lvi.SubItems.Add(dr["SigninState"].ToString());
                lvi.SubItems.Add(dr["SigninDateTimeUp"].ToString());
                lvi.SubItems.Add(dr["SigninDateTimeDown"].ToString());
                listRecord.Items.Add(lvi);
            }
        }

        private void btnSignin_Click(object sender, EventArgs e)
        {
            if (_Sid == null) return;
            btnSignin.Enabled = false;
            // UserNo,Cid,Sid,SigninState,位置,IP,说明
            _SC.SendDataToServer("打卡\n" + _SC._UserNo + "\n" + _Cid + "\n" + _Sid + "\n" + _SigninState + "\n\n" + _SigninIP + "\n" + txtDetail.Text.Replace("\n", " "));
        }
    }
}
