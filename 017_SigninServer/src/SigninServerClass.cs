using System;
using System.Data;
using System.Text;
using CysabexStudioClass;
using IxvaVio;
using PriteTix;

namespace SigninServer
{
    /// <summary>
    /// 打卡签到插件(SigninClient.SigninClass)的服务器端，与客户端插件同一 _ID。客户端以 PISD(发向服务) 送来：
    /// "请求\n用户编号"：回复当前班次 "位置\nCid\nIP\n部门\n班次\n时间\nSid\n状态"(有可打卡的班次时) 与本月打卡记录(DataTable)；
    /// "打卡\n用户编号\nCid\nSid\n状态\n位置\nIP\n说明"：Cid 为 "1" 时新建上班记录，否则补上下班，回复 "打卡反馈\n1|0"。
    /// 回复都以 PISD 发给该用户。班次与状态的算法同手机端(BribeLix.GetHttpClass 签到)，桌面端没有经纬度。
    /// </summary>
    public class SigninServerClass : SelnoRex_Server_Inteface
    {
        public string _ID
        {
            get { return "6ce7876f-5a4e-4b59-8106-9940abe8b805"; }
        }

        public string _Product
        {
            get { return "打卡签到"; }
        }

        public string _Company
        {
            get { return "quarotec"; }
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
                string[] lines = Encoding.UTF8.GetString((byte[])oj).Split('\n');
                switch (lines[0])
                {
                    case "请求":
                        string position = GetUserPosition(lines[1]);
                        if (position != null) SendToUser(lines[1], Encoding.UTF8.GetBytes(position));
                        DataTable dt = GetUserRecord(lines[1]);
                        if (dt != null) SendToUser(lines[1], ObjectConvert.ObjectToBytes(dt));
                        break;
                    case "打卡":
                        SendToUser(lines[1], Encoding.UTF8.GetBytes("打卡反馈\n" + (DoSign(lines) ? "1" : "0")));
                        break;
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("打卡签到插件异常:" + ex.ToString());
            }
        }

        private void SendToUser(string userNo, byte[] data)
        {
            CysabexSendEventArgs e = new CysabexSendEventArgs();
            e.ToUserID = userNo;
            e.SendBytes = data;
            e.SendToType = CysabexSendtoType.SendToUser;
            e.IsMsg = false;
            OnSend(this, e);
        }

        /// <summary>
        /// 当前可打卡的班次：已上班未下班的班次(Cid 为该记录)，或一小时内开始、尚未结束的班次(Cid 为 "1")；没有时返回 null
        /// </summary>
        private string GetUserPosition(string userNo)
        {
            string sCid = "1";
            string Sid = "";
            string sSigninTypeName = "";
            string sSigninTime = "";
            string sSigninState = "正常";
            DataTable dtSigninType = SeldeTra_DataBase_Class.UserDataServerGetDataTable("SELECT UserSigninTypeTable.*, UserSigninTypeUserList.UserNo FROM UserSigninTypeTable RIGHT OUTER JOIN UserSigninTypeUserList ON UserSigninTypeTable.Sid = UserSigninTypeUserList.Sid WHERE UserSigninTypeUserList.UserNo = @UserNo Order By UserSigninTypeTable.SSort",
                new string[] { "UserNo" }, new object[] { userNo }, "SigninGetUserPosition");
            if (dtSigninType == null) return null;
            string sNowDate = DateTime.Now.ToString("yyyy-MM-dd");
            for (int i = 0; i < dtSigninType.Rows.Count; i++)
            {
                DataRow type = dtSigninType.Rows[i];
                DataTable dtUserSigninState = SeldeTra_DataBase_Class.UserDataServerGetDataTable("Select * From UserSigninTable Where Sid = @Sid And UserNo = @UserNo And CreateTime >=@StartTime And  CreateTime <=@EndTime Order By CreateTime",
                    new string[] { "Sid", "UserNo", "StartTime", "EndTime" }, new object[] { type["Sid"].ToString(), userNo, sNowDate + " 00:00:00", sNowDate + " 23:59:59" }, "SigninGetUserPosition");
                if (dtUserSigninState == null) continue;
                if (dtUserSigninState.Rows.Count > 0)
                {
                    if (dtUserSigninState.Rows[0]["SigninIPDown"].ToString() == "" && dtUserSigninState.Rows[0]["SigninPositionDown"].ToString() == "")
                    {
                        sSigninTypeName = type["SName"].ToString();
                        sSigninTime = type["StartTime"].ToString() + "-" + type["EndTime"].ToString();
                        Sid = type["Sid"].ToString();
                        sCid = dtUserSigninState.Rows[0]["Cid"].ToString();
                        try
                        {
                            DateTime dtSS = DateTime.Parse(sNowDate + " " + type["StartTime"].ToString());
                            DateTime dtEE = DateTime.Parse(sNowDate + " " + type["EndTime"].ToString());
                            if (dtEE < dtSS) dtEE = dtEE.AddDays(1);
                            if (DateTime.Now < dtEE) sSigninState = "提前";
                        }
                        catch { }
                        break;
                    }
                }
                else if ((DateTime.Parse(sNowDate + " " + type["StartTime"].ToString()) - DateTime.Now).TotalHours <= 1 && DateTime.Now <= DateTime.Parse(sNowDate + " " + type["EndTime"].ToString()))
                {
                    sSigninTypeName = type["SName"].ToString();
                    sSigninTime = type["StartTime"].ToString() + "-" + type["EndTime"].ToString();
                    Sid = type["Sid"].ToString();
                    sCid = "1";
                    try
                    {
                        if (DateTime.Now > DateTime.Parse(sNowDate + " " + type["StartTime"].ToString())) sSigninState = "迟到";
                    }
                    catch { }
                    break;
                }
            }
            if (Sid == "") return null;
            return "位置\n" + sCid + "\n无IP地址\n\n" + sSigninTypeName + "\n" + sSigninTime + "\n" + Sid + "\n" + sSigninState;
        }

        /// <summary>
        /// 本月的打卡记录
        /// </summary>
        private DataTable GetUserRecord(string userNo)
        {
            return SeldeTra_DataBase_Class.UserDataServerGetDataTable("Select UserSigninTypeTable.SName,UserSigninTable.SigninState,UserSigninTable.SigninDateTimeUp,UserSigninTable.SigninDateTimeDown From UserSigninTable LEFT OUTER JOIN UserSigninTypeTable ON UserSigninTable.Sid = UserSigninTypeTable.Sid Where UserSigninTable.UserNo = @UserNo And UserSigninTable.CreateTime >= @StartTime Order By UserSigninTable.CreateTime",
                new string[] { "UserNo", "StartTime" }, new object[] { userNo, DateTime.Now.ToString("yyyy-MM-01 00:00:00") }, "SigninGetUserRecord");
        }

        /// <summary>
        /// lines: 打卡,UserNo,Cid,Sid,SigninState,位置,IP,说明
        /// </summary>
        private bool DoSign(string[] lines)
        {
            string sDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (lines[2] == "1")
            {
                return SeldeTra_DataBase_Class.UserDataServerModifyDataBase("Insert Into UserSigninTable (Cid,Sid,UserNo,SigninState,SigninPositionUp,SigninDetailUp,SigninDateTimeUp,CreateTime) Values (@Cid,@Sid,@UserNo,@SigninState,@SigninPositionUp,@SigninDetailUp,@SigninDateTimeUp,@CreateTime)",
                    new string[] { "Cid", "Sid", "UserNo", "SigninState", "SigninPositionUp", "SigninDetailUp", "SigninDateTimeUp", "CreateTime" },
                    new object[] { Guid.NewGuid().ToString("N"), lines[3], lines[1], lines[4], lines[5] + ";" + lines[6], lines[7], sDateTime, sDateTime }, "SigninDoSign");
            }
            return SeldeTra_DataBase_Class.UserDataServerModifyDataBase("Update UserSigninTable set SigninPositionDown=@SigninPositionDown,SigninState=@SigninState,SigninDateTimeDown=@SigninDateTimeDown,SigninDetailDown = @SigninDetailDown Where Cid=@Cid",
                new string[] { "SigninPositionDown", "SigninState", "SigninDateTimeDown", "SigninDetailDown", "Cid" },
                new object[] { lines[5] + ";" + lines[6], lines[4], sDateTime, lines[7], lines[2] }, "SigninDoSign");
        }

        public void _UserOnline(string userid, string user_online_type, string userip)
        {
        }

        public void _UserOutLine(string userid)
        {
        }

        public void StartService()
        {
        }

        public void StopService()
        {
        }
    }
}
