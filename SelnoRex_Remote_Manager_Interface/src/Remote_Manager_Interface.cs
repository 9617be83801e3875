using System.Data;

namespace SelnoRex_Remote_Manager_Interface
{
    /// <summary>
    /// 部门分组远程维护的远程接口（WelvaTo插件通过Remoting调用，WelvaToService.Remote_Manager_Class实现）
    /// </summary>
    public interface Remote_Manager_Interface
    {
        /// <summary>
        /// 登录验证：返回该用户可维护的部门Id（用户所在部门），失败返回null
        /// </summary>
        string Login(string userNo, string userPass);

        DataTable GetWorkGroupList();
        DataTable GetWorkGroupUserList(string workGroupId);
        bool WorkGroupAdd(string workGroupId, string pWorkGroupId, string workGroupName, string workGroupRemark, int sortNum);
        bool WorkGroupModify(string workGroupId, string pWorkGroupId, string workGroupName, string workGroupRemark, int sortNum);
        bool WorkGroupDelete(string workGroupId);

        DataTable UserGetInfo(string userNo);
        bool UserAdd(string userNo, string userPass, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress, string UserDetail, string[] WorkGroupId);
        bool UserModify(string userNo, string UserTName, int UserSex, int UserAge, string UserZW, string UserLevel, string UserRemark, string UserTel, string UserMobile, string UserEmail, string UserWebSite, string UserAddress);
        bool UserDel(string[] userNo);
        bool UserSetState(string[] userNo, int state);
    }
}
