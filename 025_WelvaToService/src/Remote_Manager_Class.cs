using System;
using System.Data;
using CysabexStudioClass;
using DorriLix;
using GalnoTor;
using SelnoRex_Remote_Manager_Interface;

namespace WelvaToService
{
    /// <summary>
    /// Remote_Manager_Interface 的实现：部门与用户的维护交给主控的数据层 GalnoTor.ServerDatabaseClass
    /// </summary>
    public class Remote_Manager_Class : MarshalByRefObject, Remote_Manager_Interface
    {
        /// <summary>
        /// 帐号、密码正确且帐号可用时，返回用户所在的部门（维护范围为该部门及其下级）
        /// </summary>
        public string Login(string userNo, string userPass)
        {
            try
            {
                MineVo.DataBaseType type = "MYSQL".Equals(SelnoRex_Server_Static_ConfigClass.GetConfig("DataBaseType"), StringComparison.OrdinalIgnoreCase) ? MineVo.DataBaseType.MySql : MineVo.DataBaseType.SQLServer;
                DataTable dt = new MineVo.MineVo(ServerDatabaseClass.GetUserDataBaseSQLConnStr(), type).DTList("Select UserNo From UserList Where UserNo =@UserNo And UserPass =@UserPass And UserState =1",
                    new string[] { "UserNo", "UserPass" }, new object[] { userNo, CysabexJM.MD5String(userPass, true) });
                if (dt == null || dt.Rows.Count == 0) return null;
                string[] workGroup = ServerDatabaseClass.ServerUserGetWorkGroup(userNo);
                if (workGroup == null) return null;
                return workGroup[0];
            }
            catch (Exception ex)
            {
                SelnoRex_Server_LogFile_Class.Write_LogFile("远程维护登录异常:" + ex.ToString());
            }
            return null;
        }

        public DataTable GetWorkGroupList()
        {
            return ServerDatabaseClass.ServerGetWorkGroupList();
        }

        public DataTable GetWorkGroupUserList(string workGroupId)
        {
            return ServerDatabaseClass.ServerGetWorkGroupUserList(workGroupId);
        }

        public bool WorkGroupAdd(string workGroupId, string pWorkGroupId, string workGroupName, string workGroupRemark, int sortNum)
        {
            return ServerDatabaseClass.ServerWorkGroupAdd(workGroupId, pWorkGroupId, workGroupName, workGroupRemark, sortNum);
        }

        public bool WorkGroupModify(string workGroupId, string pWorkGroupId, string workGroupName, string workGroupRemark, int sortNum)
        {
            return ServerDatabaseClass.ServerWorkGroupModify(workGroupId, pWorkGroupId, workGroupName, workGroupRemark, sortNum);
        }

        public bool WorkGroupDelete(string workGroupId)
        {
            return ServerDatabaseClass.ServerWorkGroupDel(workGroupId);
        }

        public DataTable UserGetInfo(string userNo)
        {
            return ServerDatabaseClass.ServerUserGetInfo(userNo);
        }

        public bool UserAdd(string userNo, string userPass, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress, string UserDetail, string[] WorkGroupId)
        {
            return ServerDatabaseClass.ServerUserAdd(userNo, userPass, UserTName, UserSex, UserAge, UserZW, UserLevel, UserRemark, UserTel, UserMobile, UserEmail, UserWebSite, UserAddress, UserDetail, WorkGroupId);
        }

        public bool UserModify(string userNo, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress)
        {
            return ServerDatabaseClass.ServerUserModify(userNo, UserTName, UserSex, UserAge, UserZW, UserLevel, UserRemark, UserTel, UserMobile, UserEmail, UserWebSite, UserAddress);
        }

        public bool UserDel(string[] userNo)
        {
            return ServerDatabaseClass.ServerUserDel(userNo);
        }

        public bool UserSetState(string[] userNo, int state)
        {
            return ServerDatabaseClass.ServerUserSetState(userNo, state);
        }
    }
}
