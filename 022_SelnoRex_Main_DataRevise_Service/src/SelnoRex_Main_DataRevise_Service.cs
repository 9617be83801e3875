using System;
using System.ServiceProcess;
using System.Threading;
using DorriLix;
using GalnoTor;

namespace SelnoRex_Main_DataRevise_Service
{
    /// <summary>
    /// 主控数据修正服务：启动时修正数据库表和数据，之后定时清理过期数据。
    /// </summary>
    class SelnoRex_Main_DataRevise_Service : ServiceBase
    {
        /// <summary>
        /// 清理间隔
        /// </summary>
        private static readonly TimeSpan ClearInterval = TimeSpan.FromMinutes(5);
        /// <summary>
        /// 临时群组保留天数
        /// </summary>
        private const int TempMsgGroupOutDate = 1;

        private ManualResetEvent StopEvent = new ManualResetEvent(false);
        private Thread ReviseThread;

        public SelnoRex_Main_DataRevise_Service()
        {
            this.ServiceName = "SelnoRex-Main-DataRevise-Service";
        }

        protected override void OnStart(string[] args)
        {
            StopEvent.Reset();
            ReviseThread = new Thread(new ThreadStart(this.DoRevise));
            ReviseThread.IsBackground = true;
            ReviseThread.Start();
        }

        protected override void OnStop()
        {
            StopEvent.Set();
            if (ReviseThread != null)
            {
                ReviseThread.Join(30000);
            }
            SelnoRex_Server_LogFile_Class.Write_LogFile("已停止主控数据修正服务。");
        }

        private void DoRevise()
        {
            SelnoRex_Server_LogFile_Class.Write_LogFile("已启用主控数据修正服务。");
            try
            {
                //修正表结构和数据
                ServerDatabaseClass.ReviseWorkGroupTable();
                ServerDatabaseClass.ReviseUserListTable();
                ServerDatabaseClass.ReviseMsgGroupUserListTable();
                ServerDatabaseClass.ReviseMsgGroupMobileMsg();
                ServerDatabaseClass.ReviseMsgGroupMessageTable();
                ServerDatabaseClass.ReviseSendFileAccess();
                ServerDatabaseClass.ReviseUserFriendListReset();
            }
            catch (Exception ex)
            {
                SelnoRex_Server_LogFile_Class.Write_LogFile("修正数据失败:" + ex.ToString());
            }
            do
            {
                try
                {
                    //清理过期数据
                    ServerDatabaseClass.ReviseOnlineUserList();
                    ServerDatabaseClass.ReviseClearUserMsgOutTime();
                    ServerDatabaseClass.ReviseClearUserAddFriendRequest();
                    ServerDatabaseClass.ReviseClearUserAddMsgGroupRequest();
                    ServerDatabaseClass.ReviseClearMsgGroupMessageTable();
                    ServerDatabaseClass.ReviseClearUserRecordSound();
                    ServerDatabaseClass.ReviseClearUserSendFile();
                    ServerDatabaseClass.ReviseClearSystemMsg();
                    ServerDatabaseClass.ReviseClearPlugMsg();
                    ServerDatabaseClass.ReviseClearTempMsgGroup(TempMsgGroupOutDate);
                }
                catch (Exception ex)
                {
                    SelnoRex_Server_LogFile_Class.Write_LogFile("清理过期数据失败:" + ex.ToString());
                }
            }
            while (!StopEvent.WaitOne(ClearInterval));
        }
    }
}
