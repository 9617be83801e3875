using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Threading;
using System.Management;
using System.IO;
using System.Net.Sockets;

using MiviLix_Info_Interface;

using CysabexStudioClass;
using System.Windows.Forms;

namespace TorbeMex {
	public class MiviLix_Static_Class {
		public static bool IsAccessUser(string userid) {
			if(!System.IO.File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig.ini"))) {
				return false;
			}
            string ReadString = null;
			StreamReader sr = null;
			try {
				sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserConfig.ini"), Encoding.UTF8);
				ReadString = sr.ReadToEnd();
			} catch {
			}
			if(sr != null) {
				sr.Dispose();
			}
			if(ReadString == null) {
				return false;
			}
			string a = ReadString.ToLower();
			string[] b = a.Split(';');
			foreach(string c in b) {
				if(c == userid.ToLower()) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Remoting间的通讯类.相当于Client/Server
	/// </summary>
	public class CysabexNetRemoting {
		private TcpChannel Tcpch;

		public CysabexNetRemoting(int port) {
			Tcpch = new TcpChannel(port);
			ChannelServices.RegisterChannel(Tcpch, false);
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(MiviLixClass), "MiviLixClass", WellKnownObjectMode.SingleCall);
		}

		public void Stop() {
			if(Tcpch == null) {
				return;
			}
			Tcpch.StopListening(null);
		}
	}

	public class MiviLixClass : MarshalByRefObject, MiviLix_Info_Interface.MiviLix_Info_Interface {
		public MiviLixClass() {
		}
		#region MiviLix_Info_Interface 成员

		/// <summary>
		/// 测试连接并且创建默认室
		/// </summary>
		/// <returns></returns>
		public string TestConn() {
			DataTable dt = Default_RoomName_List();
			//RoomType:0是视频 1是音频
			for(int i = 0; i <dt.Rows.Count; i ++) {
				CreateRoom(dt.Rows[i]["RoomId"].ToString(), dt.Rows[i]["RoomName"].ToString(), dt.Rows[i]["RoomPass"].ToString(), dt.Rows[i]["RoomDetail"].ToString(), dt.Rows[i]["RoomType"].ToString(), dt.Rows[i]["CreateId"].ToString());
			}
			dt.Dispose();
			return "CysabexStudio";
		}

		/// <summary>
		/// 获取会议组列表
		/// </summary>
		/// <returns></returns>
		public DataTable GetRoomList() {
			//创建会议组列表
			string StartPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList");
			DataTable Rv = new DataTable("RoomList");
			Rv.Columns.Add("RoomID");
			Rv.Columns.Add("RoomName");
			Rv.Columns.Add("CreateTime");
			Rv.Columns.Add("RoomDetail");
			Rv.Columns.Add("CreateUserId");
			Rv.Columns.Add("RoomType");

			//枚举当前目录中的文件
			try {
				string[] RoomList = Directory.GetDirectories(StartPath, "*.*", SearchOption.TopDirectoryOnly);
				for(int i = 0; i < RoomList.Length; i ++) {
					if(File.Exists(Path.Combine(RoomList[i], "RoomInfo.xml"))) {
						DataTable TempTable = new DataTable();
						TempTable.ReadXml(Path.Combine(RoomList[i], "RoomInfo.xml"));
						DataRow r = Rv.NewRow();
						r["RoomId"] = TempTable.Rows[0]["RoomId"].ToString();
						r["RoomName"] = TempTable.Rows[0]["RoomName"].ToString();
						r["CreateTime"] = TempTable.Rows[0]["CreateTime"].ToString();
						r["RoomDetail"] = TempTable.Rows[0]["RoomDetail"].ToString();
						r["CreateUserId"] = TempTable.Rows[0]["CreateUserId"].ToString();
						r["RoomType"] = TempTable.Rows[0]["RoomType"].ToString();
						Rv.Rows.Add(r);
						TempTable.Dispose();
					}
				}				
			} catch {
			}
			return Rv;
		}

		/// <summary>
		/// 创建一个会议组
		/// </summary>
		/// <param name="RoomId">会议组ID</param>
		/// <param name="RoomName">会议组名称</param>
		/// <param name="RoomPass">会议组密码</param>
		/// <param name="RoomDetail">会议组描述</param>
		/// <param name="UserId">创建人ID</param>
		/// <returns></returns>
		public bool CreateRoom(string RoomId, string RoomName, string RoomPass, string RoomDetail, string RoomType, string UserId) {
			//检查是否可以添加
			try {
				if(!IsDefaultRoom(RoomId)) {
					if(!UserAccess(UserId)) {
						return false;
					}
				}
				string StartPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId);
				if(!IsUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList"), StartPath)) {
					return false;
				}
				if(Directory.Exists(StartPath)) {
					return false;
				}

				//创建目录
				Directory.CreateDirectory(StartPath);

				//创建参数表
				DataTable PMTable = new DataTable("RoomInfo");
				PMTable.Columns.Add("RoomId");
				PMTable.Columns.Add("RoomName");
				PMTable.Columns.Add("RoomPass");
				PMTable.Columns.Add("RoomDetail");
				PMTable.Columns.Add("CreateTime");
				PMTable.Columns.Add("CreateUserId");
				PMTable.Columns.Add("RoomType");

				//创建值
				DataRow r = PMTable.NewRow();
				r["RoomId"] = RoomId;
				r["RoomName"] = RoomName;
				r["RoomPass"] = CysabexStudioClass.CysabexJM.MD5String(RoomPass, true);
				r["RoomDetail"] = RoomDetail;
				r["CreateTime"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				r["CreateUserId"] = UserId;
				r["RoomType"] = RoomType;
				PMTable.Rows.Add(r);
				//存储文件
				PMTable.WriteXml(Path.Combine(StartPath, "RoomInfo.xml"), XmlWriteMode.WriteSchema);
				PMTable.Dispose();
				return true;
			} catch {
			}
			return false;
		}

		/// <summary>
		/// 删除一个会议组
		/// </summary>
		/// <param name="RoomId">会议组ID</param>
		/// <param name="RoomPass">会议组密码</param>
		/// <returns></returns>
		public bool DeleteRoom(string RoomId, string RoomPass, string UserId) {
			//检查是否可以添加
			try {				
				if(!UserAccess(UserId)) {
					return false;
				}

				string StartPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId);
				if(!IsUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList"), StartPath)) {
					return false;
				}
				if(!Directory.Exists(StartPath)) {
					return false;
				}
				DataTable PMTable = new DataTable();
				PMTable.ReadXml(Path.Combine(StartPath, "RoomInfo.xml"));
				if(PMTable.Rows.Count == 0) {
					PMTable.Dispose();
					return false;
				}
				if(PMTable.Rows[0]["CreateUserId"].ToString() != UserId) {
					PMTable.Dispose();
					return false;
				}
				if(PMTable.Rows[0]["RoomPass"].ToString() != CysabexStudioClass.CysabexJM.MD5String(RoomPass, true)) {
					PMTable.Dispose();
					return false;
				}

				PMTable.Dispose();
				Directory.Delete(StartPath, true);
				return true;
			} catch {
			}
			return false;
		}

		/// <summary>
		/// 修改一个会议组
		/// </summary>
		/// <param name="RoomId">会议组ID</param>
		/// <param name="RoomName">会议组名称</param>
		/// <param name="RoomPass">会议组密码</param>
		/// <param name="RoomDetail">会议组描述</param>
		/// <param name="UserId">用户ID</param>
		/// <returns></returns>
		public bool ModifyRoom(string RoomId, string RoomName, string RoomPass, string RoomDetail, string UserId) {
			//检查是否可以添加
			try {				
				if(!UserAccess(UserId)) {
					return false;
				}


				string StartPath = Application.StartupPath + "\\RoomList\\" + RoomId;
				if(!Directory.Exists(StartPath)) {
					return false;
				}
				
				if(!File.Exists(StartPath + "\\RoomInfo.xml")) {
					return false;
				}
				if(!IsUnderFolder(Application.StartupPath + "\\RoomList", StartPath)) {
					return false;
				}
				DataTable PMTable = new DataTable();
				PMTable.ReadXml(StartPath + "\\RoomInfo.xml");
				if(PMTable.Rows.Count == 0) {
					PMTable.Dispose();
					return false;
				}
				if(PMTable.Rows[0]["CreateUserId"].ToString() != UserId) {
					PMTable.Dispose();
					return false;
				}
				if(PMTable.Rows[0]["RoomPass"].ToString() != CysabexStudioClass.CysabexJM.MD5String(RoomPass, true)) {
					PMTable.Dispose();
					return false;
				}

				PMTable.Rows[0]["RoomName"] = RoomName;
				PMTable.Rows[0]["RoomPass"] = CysabexStudioClass.CysabexJM.MD5String(RoomPass, true);
				PMTable.Rows[0]["RoomDetail"] = RoomDetail;
				CysabexStudioClass.CysabexTools.WriteXmlReplace(PMTable, StartPath + "\\RoomInfo.xml");

				return true;
			} catch {
			}
			return false;
		}

		/// <summary>
		/// 获取某一个会议组里的用户
		/// </summary>
		/// <param name="RoomId">会议组ID</param>
		/// <returns></returns>
		public DataTable GetRoomUserList(string RoomId) {
			string StartPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId);
			if(!IsUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList"), StartPath) || !Directory.Exists(StartPath)) {
				return null;
			}
			DataTable UserList = new DataTable("UserList");
			UserList.Columns.Add("UserId");
			UserList.Columns.Add("UserName");

			//枚举当前目录中的文件
			string[] RoomList = Directory.GetDirectories(StartPath, "*.*", SearchOption.TopDirectoryOnly);
			for(int i = 0; i < RoomList.Length; i ++) {
				if(File.Exists(Path.Combine(RoomList[i], "userinfo.info"))) {
					try {
						StreamReader sr = new StreamReader(Path.Combine(RoomList[i], "userinfo.info"));
						DataRow r = UserList.NewRow();
						r["UserId"] = sr.ReadLine();
						r["UserName"] = sr.ReadLine();
						sr.Dispose();
						UserList.Rows.Add(r);
					} catch {
					}
				}
			}
			return UserList;
		}

		/// <summary>
		/// 检查是否为默认会议组ID
		/// </summary>
		/// <param name="roomId"></param>
		/// <returns></returns>
		private bool IsDefaultRoom(string roomId) {
			DataTable dt = Default_RoomName_List();
			DataRow[] dr = dt.Select("RoomId ='" + (roomId ?? "").Replace("'", "''") + "'");
			int dc = dr.Length;
			dt.Dispose();
			if(dc > 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 用户登入会议室
		/// </summary>
		/// <param name="UserId">用户ID</param>
		/// <param name="UserName">用户名</param>
		/// <param name="RoomId">会议组ID</param>
		/// <param name="RoomPass">会议组密码</param>
		/// <returns></returns>
		public bool LoginRoom(string UserId, string UserName, string RoomId, string RoomPass) {
			//检查是否可以添加
			try {
				bool IsDefault = IsDefaultRoom(RoomId);
				if(!IsDefault) {
					if(!UserAccess(UserId)) {
						return false;
					}
				}

				string StartPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId);
				if(!Directory.Exists(StartPath)) {
					return false;
				}
				if(!File.Exists(Path.Combine(StartPath, "RoomInfo.xml"))) {
					return false;
				}

				if(!IsUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList"), StartPath)) {
					return false;
				}

				if(IsDefault) {
					DataTable RTRTable = GetRoomUserList(RoomId);
					if(RTRTable.Rows.Count >= 22) {
						RTRTable.Dispose();
						return false;
					}
				}

				DataTable PMTable = new DataTable();
				PMTable.ReadXml(Path.Combine(StartPath, "RoomInfo.xml"));
				if(PMTable.Rows.Count == 0) {
					PMTable.Dispose();
					return false;
				}
				if(PMTable.Rows[0]["RoomPass"].ToString() != CysabexStudioClass.CysabexJM.MD5String(RoomPass, true)) {
					PMTable.Dispose();
					return false;
				}

				PMTable.Dispose();
				if(!IsUnderFolder(StartPath, Path.Combine(StartPath, UserId))) {
					return false;
				}
				Directory.CreateDirectory(Path.Combine(StartPath, UserId));
				StreamWriter sw = new StreamWriter(Path.Combine(StartPath, UserId, "userinfo.info"), false, Encoding.UTF8);
				sw.WriteLine(UserId);
				sw.WriteLine(UserName);
				sw.Dispose();
				return true;
			} catch {
			}
			return false;
		}

		/// <summary>
		/// 用户退出会议室
		/// </summary>
		/// <param name="RoomId">会议组ID</param>
		/// <param name="UserId">用户ID</param>
		public void LogoutRoom(string RoomId, string UserId) {
			try {
				if(UserId == null) {
					return;
				}
				string StartPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId, UserId);
				if(!IsUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId))) {
					return;
				}
				if(!IsUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList", RoomId), StartPath)) {
					return;
				}
				if(!Directory.Exists(StartPath)) {
					return;
				}

				Directory.Delete(StartPath, true);
			} catch {
			}
		}

		/// <summary>
		/// 退出会议室
		/// </summary>
		/// <param name="UserId"></param>
		public void LogoutRoom(string UserId) {
			try {
				if(UserId == null) {
					return;
				}
				if(UserId.IndexOf("*") > 0) {
					return;
				}
				if(UserId.IndexOf(".") > 0) {
					return;
				}
				if(UserId.IndexOf("&") > 0) {
					return;
				}
				if(UserId.IndexOf("%") > 0) {
					return;
				}

				string BasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoomList");
				string[] DirList = Directory.GetDirectories(BasePath, UserId, SearchOption.AllDirectories);
				for(int i = 0; i < DirList.Length; i ++) {
					try {
						if(DirList[i].ToLower() == BasePath.ToLower()) {
							continue;
						}
						Directory.Delete(DirList[i], true);
					} catch {
					}
				}
			} catch {

			}
		}

		#endregion
		/// <summary>
		/// 检查用户权限
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		private bool UserAccess(string userId) {
			return MiviLix_Static_Class.IsAccessUser(userId);
		}

		/// <summary>
		/// 检查路径是否位于指定目录之下
		/// </summary>
		private static bool IsUnderFolder(string baseFolder, string path) {
			try {
				string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
				return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
			} catch {
				return false;
			}
		}

		/// <summary>
		/// 枚举默认名称
		/// </summary>
		private static DataTable Default_RoomName_List() {
			DataTable dt = new DataTable();
			dt.Columns.Add("RoomId");
			dt.Columns.Add("RoomName");
			dt.Columns.Add("RoomPass");
			dt.Columns.Add("RoomDetail");
			dt.Columns.Add("RoomType", typeof(int));
			dt.Columns.Add("CreateId");
			DataRow dr;

			dr = dt.NewRow();
			dr["RoomId"] = "CysabexDefaultRoom";
			dr["RoomName"] = "视频会议室";
			dr["RoomPass"] = "";
			dr["RoomDetail"] = "视频会议室";
			dr["RoomType"] = 0;
			dr["CreateId"] = "示例管理员";
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr["RoomId"] = "CysabexDefaultClassRoom";
			dr["RoomName"] = "语音会议室";
			dr["RoomPass"] = "";
			dr["RoomDetail"] = "语音会议室";
			dr["RoomType"] = 1;
			dr["CreateId"] = "示例管理员";
			dt.Rows.Add(dr);
			return dt;
		}
	}

	/// <summary>
	/// 用于保存和控制Socket通道的类
	/// </summary>
	public class CysabexNetUserItem {
		#region 事件
		//声明事件
		public delegate void OnLoginRoomEventArgsHandler(object sender, EventArgs e);
		public delegate void OnLogOutRoomEventArgsHandler(object sender, EventArgs e);
		public delegate void OnLineEventArgsHandler(object sender, EventArgs e);
		public delegate void OnCloseEventArgsHandler(object sender, EventArgs e);
		//闭合的事件，网络断开是执行操作
		public event OnCloseEventArgsHandler OnClose;
		//上线事件
		public event OnLineEventArgsHandler Online;
		//登入会议室事件
		public event OnLoginRoomEventArgsHandler OnLoginRoom;
		//登出会议室事件
		public event OnLogOutRoomEventArgsHandler OnLogoutRoom;
		public CysabexNetUserItem() {
			OnClose += new OnCloseEventArgsHandler(CysabexNetUserItem_OnClose);
			Online += new OnLineEventArgsHandler(CysabexNetUserItem_Online);
			OnLoginRoom += new OnLoginRoomEventArgsHandler(CysabexNetUserItem_OnLoginRoom);
			OnLogoutRoom += new OnLogOutRoomEventArgsHandler(CysabexNetUserItem_OnLogoutRoom);
		}

		private void CysabexNetUserItem_OnClose(object sender, EventArgs e) {

		}

		private void CysabexNetUserItem_Online(object sender, EventArgs e) {

		}

		private void CysabexNetUserItem_OnLoginRoom(object sender, EventArgs e) {

		}

		private void CysabexNetUserItem_OnLogoutRoom(object sender, EventArgs e) {

		}

		#endregion

		public string UserId;
		public string UserName;
		public Socket UserSock;
		public System.DateTime LastFlash;
		public CysabexNetRoomClass Room;
		public string RoomId;

		private byte[] headByte = new byte[4];
		private int headNowLength = 0;
		private byte[] Detail_Byte = new byte[0];
		private int Detail_Now_Length = 0;

		/// <summary>
		/// 启动用户的监听线程
		/// </summary>
		public void Start() {
			LastFlash = System.DateTime.Now;

			//设置保持连接
			UInt32 dummy = 0;
			byte[] inOptionValues = new byte[System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 3];
			BitConverter.GetBytes((UInt32)1).CopyTo(inOptionValues, 0);
			BitConverter.GetBytes((UInt32)6000).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy));
			BitConverter.GetBytes((UInt32)6000).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 2);
			UserSock.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);

			HeadRecv();
		}

		/// <summary>
		/// 停止用户的监听线程
		/// </summary>
		public void Stop() {
			try {
				UserSock.Shutdown(SocketShutdown.Both);
				UserSock.Close();
			} catch {
			}
			OnClose(this, new EventArgs());
		}

		private void HeadRecv() {
			try {
				Detail_Now_Length = 0;
				Detail_Byte = new byte[0];
                UserSock.BeginReceive(headByte, headNowLength, headByte.Length - headNowLength, SocketFlags.None, new AsyncCallback(HeadRecvCallBack), UserSock);
			} catch {
				this.Stop();
			}
		}

		private void HeadRecvCallBack(IAsyncResult ar) {
			try {
				if(UserSock.Available == 0) {
					Thread.Sleep(1);
				}
				int iRx = UserSock.EndReceive(ar);
				if(iRx == 0) {
					this.Stop();
					return;
				}

				headNowLength = headNowLength + iRx;
				if(headNowLength < headByte.Length) {
					HeadRecv();
					return;
				}
				headNowLength = 0;
				iRx = BitConverter.ToInt32(headByte, 0);
				Array.Clear(headByte, 0, headByte.Length);
				Detail_Byte = new byte[iRx];
			} catch {
			}
			DetailRecv();
		}

		private void DetailRecv() {
			try {
                UserSock.BeginReceive(Detail_Byte, Detail_Now_Length, Detail_Byte.Length - Detail_Now_Length, SocketFlags.None, new AsyncCallback(DetailRecvCallback), UserSock);
			} catch {
				this.Stop();
			}
		}

		private void DetailRecvCallback(IAsyncResult ar) {
			try {
				if(UserSock.Available == 0) {
					Thread.Sleep(1);
				}
				int iRx = UserSock.EndReceive(ar);
				if(iRx == 0 && Detail_Now_Length < Detail_Byte.Length) {
					this.Stop();
					return;
				}

				Detail_Now_Length = Detail_Now_Length + iRx;
				if(Detail_Now_Length < Detail_Byte.Length) {
					DetailRecv();
					return;
				}
				if(!DoCommand(Detail_Byte)) {
					return;
				}
			} catch {
			}
			HeadRecv();
		}

		public void SendInfo(byte[] sendbytes) {
			if(sendbytes == null) {
				return;
			}
			try {
				byte[] SendHead = System.BitConverter.GetBytes(sendbytes.Length);
				byte[] SendLast = new byte[SendHead.Length + sendbytes.Length];
				Array.Copy(SendHead, 0, SendLast, 0, SendHead.Length);
				Array.Copy(sendbytes, 0, SendLast, SendHead.Length, sendbytes.Length);
                UserSock.BeginSend(SendLast, 0, SendLast.Length, SocketFlags.None, new AsyncCallback(SendCallBack), UserSock);
			} catch {
				this.Stop();
			}
		}

		private void SendCallBack(IAsyncResult ar) {
			try {
				UserSock.EndSend(ar);
			} catch {
			}
		}

		private bool DoCommand(byte[] bytes) {
			try {
				object[] DoCommandObject = ObjectConvert.BytesToObject(bytes) as object[];
				if(DoCommandObject == null) {
					return true;
				}
				LastFlash = System.DateTime.Now;
				switch(DoCommandObject[0].ToString()) {
					case "SIF"://设置用户信息 userid,username
						DoCommand_SetUserInfo(DoCommandObject[1].ToString(), DoCommandObject[2].ToString());
						return true;
					case "LOM"://退出服务器
						this.Stop();
						OnLogoutRoom(this, new EventArgs());
						return false;
					case "LRM": //登入会议室 roomid
						DoCommand_LoginRoom(DoCommandObject[1].ToString());
						return true;
					case "SRM": //发送消息  鼠标数据
						DoCommand_SendData(bytes);
						return true;
					case "SRD":	//发送消息 画板数据
						DoCommand_SendData(bytes);
						return true;
				}

			} catch {
			}
			return true;
		}

		/// <summary>
		/// 设置用户信息
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="username"></param>
		private void DoCommand_SetUserInfo(string userid, string username) {
			UserId = userid;
			UserName = username;
		}

		/// <summary>
		/// 登入会议室
		/// </summary>
		private void DoCommand_LoginRoom(string roomId) {
			RoomId = roomId;
			OnLoginRoom(this, new EventArgs());
		}

		private void DoCommand_SendData(byte[] sendbyes) {
			if(Room == null) {
				return;
			}
			Room.SendData(sendbyes, UserId);
		}
	}
}
