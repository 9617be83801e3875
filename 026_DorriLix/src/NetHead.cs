namespace DorriLix
{
    /// <summary>
    /// Four-character codes placed in DataHead to tell receivers which kind of message a packet
    /// carries.
    /// </summary>
    public class NetHead
    {
        /// <summary>
        /// Receivers compare these codes as exact strings, so each value must stay unique across
        /// the whole class. Changing one breaks any peer that still sends the old code.
        /// </summary>
        public const string TestConnect = "TEST";              //测试连接对方 发 TEST 收 回发TEST
        #region 客户端登陆到本地分服务器
        public const string ServerValidateInfo = "VADE";       //验证用户发到本地分服务器 收 VADE
        public const string ServerSendInfo = "SEND";           //向用户发消息 
        public const string ServerLoadSubServer = "LSER";      //加载分服务器
        public const string ServerGetout = "GOUT";             //踢用户下线
        public const string SubServerSetName = "SUNA";         //分服务器注册
        public const string GetSubServerName = "GAME";         //取分服务器名称
        public const string ServerSendToAllUser = "SALL";      //服务器向所有用户发送紧急消息
        #endregion
        #region 用户间发送的消息类型
        public const string UserMsg = "UMSG";                    //消息类型:对话 
        /// <summary>
        /// The first byte of Detail selects the transport. 20 marks UDP, 21 marks TCP, and 1 marks
        /// plain text.
        /// </summary>
        public const string UserTcpIp = "UTCI";                  //消息体中Detail的前1个字节 为通讯方式   UserMesageHead = 20为UDP   UserTcpIp = 21为TCP   UserMeageLog = 1为文字
        public const string UserGroupSendMsg = "UGSM";           //消息类型:公司内部自定义群组发送信息
        public const string UserMsgGroupMsg = "UGMS";            //消息类型:消息群组发信息
        public const string UserMsgGroupOut = "UGOT";            //消息类型:消息组成员退出
        public const string UserMsgGroupDel = "UGDL";            //消息类型:消息组组长将其他成员踢出
        public const string UserMsgGroupAdd = "UGAD";            //消息类型:组长主动添加的新成员 直接被加入到组
        /// <summary>
        /// Accepting a join request and rejecting it are separate codes, UGAQ and UGAA, so
        /// receivers must branch on the exact value.
        /// </summary>
        public const string UserMsgGroupAddRequest = "UGAQ";     //消息类型:用户申请加入某人创建的组 组长同意
        public const string UserMsgGroupAddRequestAccept = "UGAA"; //消息类型:用户申请加入某人创建的组 组长不同意已被拒绝
        public const string UserSetName = "USNA";              //消息类型:自己注册名称到服务器
        public const string UserRemoteLogin = "URTL";          //消息类型:用户远程登陆
        public const string UserQuit = "USQT";                 //消息类型:用户离开通讯平台
        public const string UserOnline = "USOL";               //消息类型:用户上线
        public const string UserMsgGroupOnline = "UMGL";       //消息类型:消息通讯组中的用户上/下线
        public const string UserAddFriendRequest = "UADD";     //消息类型:请求加对方为好友
        public const string UserAcceptAddFriendRequest = "UAAD";  //消息类型:接受回应 加为好友请求
        public const string UserDeleteFriend = "UDEL";         //消息类型:删除好友
        public const string UserInputing = "UINP";             //消息类型:正在输入
        public const string UserSendFile = "USFL";             //消息类型:稳定发送文件
        public const string UserOnlineSendFile = "UOSF";       //消息类型:发送文件给同一组的用户
        public const string UserGroupSendFile = "USGF";        //消息类型:发送文件到公司内部的群组
        public const string UserNotify = "NOTI";               //消息类型:给用户发送消息盒子铃声提示
        public const string UserSendRecordSound = "USRS";      //消息类型:发截屏截图
        public const string UserRemoteRequest = "URRT";        //消息类型:发申请来控制对方 发射QQ消息
        public const string PlugInSendData = "PISD";           //消息类型:插件之间的相互发送数据
        public const string SystemMsg = "SMSG";                //消息类型:管理员发送系统消息
        public const string UserFlashScreen = "FLSH";          //消息类型:	抖动消息发送给用户客户端
        public const string UserShareFolder = "USFD";          //消息类型: 共享用户文件夹
        public const string UserVoice = "UVIC";                //消息类型： 发送语音消息
        public const string UserVideo = "UVDI";                //消息类型： 发送语音视频
        public const string UserTestConnect = "UTCT";          //消息类型: 检测UDP
        public const string UserUdpRemotingPort = "UURP";      //消息类型: 获取用户的远程端口
        /// <summary>
        /// The receipt (UBAM) and the reply to that receipt (URDM) are distinct codes, so
        /// acknowledging an acknowledgement does not loop back into a new receipt.
        /// </summary>
        public const string UserDoBackMsg = "UBAM";            //消息类型: 发送消息回执
        public const string UserMsgCallback = "URDM";          //消息类型: 消息回执回执
        public const string UserUnDoSendFile = "UUSF";         //取消发送的文件
        #endregion
    }
}
