using System;
using System.Data;
using System.Linq;
using CysabexStudioClass;
using Xunit;
using S = GalnoTor.ServerDatabaseClass;

namespace SelnoRex.Tests
{
    // GalnoTor against MariaDB (bash db/mariadb.sh), through the Config.xml that 022_IxlaVo copies to the test folder.
    [Collection("ProgramFolderFiles")]
    public class GalnoTorTests
    {
        static string NewId(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 12); }

        static MineVo.MineVo UserDb { get { return new MineVo.MineVo(S.GetUserDataBaseSQLConnStr(), MineVo.DataBaseType.MySql); } }
        static MineVo.MineVo MsgDb { get { return new MineVo.MineVo(S.GetUserMsgDataBaseSQLConnStr(), MineVo.DataBaseType.MySql); } }
        static MineVo.MineVo MainDb { get { return new MineVo.MineVo(S.GetMainServerSQLConn(), MineVo.DataBaseType.MySql); } }

        static bool Has(DataTable dt, string column, string value)
        {
            return dt != null && dt.Rows.Cast<DataRow>().Any(r => r[column].ToString() == value);
        }

        static string AddUser(params string[] workGroups)
        {
            string u = NewId("u");
            Assert.True(S.ServerUserAdd(u, "pw1", "Name " + u, 1, 20, "zw", "5", "", "tel", "mob", "e@x", "", "", "", workGroups));
            return u;
        }

        static void DelUser(string u)
        {
            S.ServerUserDel(u);
            UserDb.ModifyDataBase("Delete From WorkGroupUserList Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { u });
        }

        [Fact]
        public void Users_AddModifyPasswordStateFindDelete()
        {
            string wg = NewId("wg");
            Assert.True(S.ServerWorkGroupAdd(wg, "1", "Group " + wg, "", 0));
            string u = AddUser(wg);
            try
            {
                Assert.Equal("Name " + u, S.ServerUserGetInfo(u).Rows[0]["UserTName"]);
                Assert.True(S.ServerUserModify(u, "New " + u, 0, 30, "zw2", "3", "", "", "", "", "", ""));
                Assert.True(S.ServerUserModifyPassword(u, "pw2"));
                DataTable pass = UserDb.DTList("Select UserTName,UserPass From UserList Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { u });
                Assert.Equal("New " + u, pass.Rows[0]["UserTName"]);
                Assert.Equal(CysabexJM.MD5String("pw2", true), pass.Rows[0]["UserPass"]);

                Assert.False(Has(S.ServerGetAuditingUserList(), "UserNo", u));
                Assert.True(S.ServerUserSetState(new[] { u }, 0));
                Assert.True(Has(S.ServerGetAuditingUserList(), "UserNo", u));
                Assert.True(Has(S.ServerUserFind(wg, u, ""), "UserNo", u));
                Assert.True(S.ServerGetUserCount() >= 1);
                Assert.True(S.ServerUserDel(u));
                Assert.Equal(0, S.ServerUserGetInfo(u).Rows.Count);
            }
            finally
            {
                DelUser(u);
                S.ServerWorkGroupDel(wg);
            }
        }

        [Fact]
        public void WorkGroups_TreeUsersRestrictModifyDelete()
        {
            string parent = NewId("wg"), child = NewId("wg");
            Assert.True(S.ServerWorkGroupAdd(parent, "1", "Parent", "", 0));
            Assert.True(S.ServerWorkGroupAdd(child, parent, "Child", "", 1));
            string u = AddUser();
            try
            {
                Assert.True(Has(S.ServerGetWorkGroupList(parent), "WorkGroupId", child));
                Assert.True(S.ServerWorkGroupModify(child, parent, "Child2", "remark", 2));
                Assert.True(S.ServerUserModifyWorkGroup(new[] { u }, child));
                Assert.Equal(new[] { "Parent\\Child2" }, S.ServerUserGetWorkGroupList(u));
                Assert.True(Has(S.ServerGetWorkGroupUserList(child), "UserNo", u));
                Assert.True(S.ServerWorkGroupSetRestrict(child, parent));
                Assert.Equal(parent, S.ServerWorkGroupGetRestrict(child).Rows[0]["WorkGroupRestrict"]);
                Assert.True(S.ServerWorkGroupDel(child));
                Assert.False(Has(S.ServerGetWorkGroupList(), "WorkGroupId", child));
            }
            finally
            {
                DelUser(u);
                S.ServerWorkGroupDel(child);
                S.ServerWorkGroupDel(parent);
            }
        }

        [Fact]
        public void Roles_ItemsUsersAndDeleteBackToDefault()
        {
            string r = NewId("r");
            string u = AddUser();
            try
            {
                Assert.True(S.ServerUserRoleAdd(r, "Role " + r));
                Assert.True(S.ServerUserRoleItemAdd(r, new[] { "a", "b" }, new[] { "1", "2" }));
                Assert.Equal(2, S.ServerUserRoleItemGetTable(r).Rows.Count);
                Assert.False(S.ServerUserRoleItemAdd(r, "a", "3"));
                Assert.True(S.ServerUserRoleUserAdd(r, new[] { u }));
                Assert.True(Has(S.ServerUserRoleGetUserList(r), "UserNo", u));

                Assert.False(S.ServerUserRoleDel("Users"));
                Assert.True(S.ServerUserRoleDel(r));
                Assert.True(Has(S.ServerUserRoleGetUserList("Users"), "UserNo", u));
                Assert.True(Has(S.ServerUserRoleGetTable(), "RoleId", "Users"));
            }
            finally
            {
                DelUser(u);
                S.ServerUserRoleDel(r);
                UserDb.ModifyDataBase("Delete From RoleTableItem Where RoleId=@RoleId", new[] { "RoleId" }, new object[] { r });
            }
        }

        [Fact]
        public void MsgGroups_CreateAddRemoveDelete()
        {
            string g = NewId("g");
            string u1 = AddUser(), u2 = AddUser();
            try
            {
                Assert.True(S.ServerMsgGroupCreate(g, "Group", "detail", 0, 0, "", u1));
                DataTable info = S.ServerMsgGroupGetInfo(g);
                Assert.Equal(u1, info.Rows[0]["Creator"]);
                Assert.True(Has(S.ServerMsgGroupGetListByCreator(u1), "MsgGroupId", g));
                Assert.True(S.ServerMsgGroupAddUserTo(g, new[] { u2 }, 0));
                Assert.Equal(2, S.ServerMsgGroupGetUserCount(g));
                Assert.True(Has(S.ServerMsgGroupGetUserList(g), "UserNo", u2));
                Assert.True(S.ServerMsgGroupModify(g, "Group2", "d2", "", 1));
                Assert.Equal("Group2", S.ServerMsgGroupGetInfo(g).Rows[0]["MsgGroupName"]);
                Assert.True(S.ServerMsgGroupRemoveUser(g, new[] { u2 }));
                Assert.Equal(1, S.ServerMsgGroupGetUserCount(g));
                Assert.True(S.ServerMsgGroupDel(g));
                Assert.Equal(0, S.ServerMsgGroupGetInfo(g).Rows.Count);
                Assert.Equal(0, MsgDb.DTList("Select UserNo From MsgGroupMessageUserList Where MsgGroupId=@MsgGroupId", new[] { "MsgGroupId" }, new object[] { g }).Rows.Count);
            }
            finally
            {
                S.ServerMsgGroupRemoveUser(g, new[] { u1, u2 });
                DelUser(u1);
                DelUser(u2);
            }
        }

        [Fact]
        public void ServerLists_SubServerDocumentServerAndRelay()
        {
            string id = NewId("s"), name = NewId("Sub"), mid = NewId("m");
            try
            {
                Assert.True(S.SubServerAdd(id, name, "k1", "127.0.0.1", ""));
                Assert.False(S.SubServerValidate(name, "wrong"));
                Assert.True(S.SubServerValidate(name, "k1"));
                Assert.True(S.SubServerValidatePro(name, "k1"));
                Assert.True(Has(S.GetSubServerList("other"), "SubServerName", name));
                Assert.False(Has(S.GetSubServerList(name), "SubServerName", name));
                Assert.True(S.SubServerLogout(name));
                Assert.False(Has(S.GetSubServerList("other"), "SubServerName", name));
                Assert.True(S.SubServerModify(id, name, "127.0.0.2", "addr"));
                Assert.True(S.GetSubServerList().Rows.Cast<DataRow>().Any(r => r["SubServerId"].ToString() == id && r["SubServerNetAddress"].ToString() == "127.0.0.2"));

                Assert.True(S.DocumentServerModify("127.0.0.1"));
                Assert.Equal("127.0.0.1", S.DocumentServerPath());

                Assert.True(S.MappingPortInsert(mid, "relay", "127.0.0.1", 1));
                Assert.True(S.MappingPortModify(mid, "relay2", "127.0.0.3", 1));
                Assert.True(S.MappingPortGetServerList().Rows.Cast<DataRow>().Any(r => r["MId"].ToString() == mid && r["MappingServerAddress"].ToString() == "127.0.0.3"));
                Assert.True(S.MappingPortDel(mid));
                Assert.False(Has(S.MappingPortGetServerList(), "MId", mid));
            }
            finally
            {
                S.SubServerDelete(id);
                S.MappingPortDel(mid);
                MainDb.ModifyDataBase("Delete From DocumentServerList Where DServerAddress=@A", new[] { "A" }, new object[] { "127.0.0.1" });
            }
        }

        [Fact]
        public void SystemMsg_AddIsStored()
        {
            string id = NewId("sm");
            try
            {
                Assert.True(S.SystemMsgAdd(id, "Title", "Detail", 0, ""));
                DataTable dt = MainDb.DTList("Select MsgTitle,MsgDateTime From SystemMsgTable Where MsgId=@MsgId", new[] { "MsgId" }, new object[] { id });
                Assert.Equal("Title", dt.Rows[0]["MsgTitle"]);
                Assert.InRange((DateTime)dt.Rows[0]["MsgDateTime"], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            }
            finally
            {
                MainDb.ModifyDataBase("Delete From SystemMsgTable Where MsgId=@MsgId", new[] { "MsgId" }, new object[] { id });
            }
        }

        [Fact]
        public void LinkLabels_AddModifyDeleteKeepsIcon()
        {
            string id = NewId("l");
            try
            {
                Assert.True(S.ServerLinkLabelAdd(id, "Home", "http://127.0.0.1/", new byte[] { 1, 2, 3 }, 1, 0, 1, "", 0));
                Assert.True(S.ServerLinkLabelModify(id, "Home2", "http://127.0.0.1/2", new byte[] { 4, 5 }, 1, 0, 1, "", 0));
                DataTable dt = S.ServerLinkLabelGetDetail(id);
                Assert.Equal("Home2", dt.Rows[0]["LTitle"]);
                Assert.Equal(new byte[] { 4, 5 }, (byte[])dt.Rows[0]["LIcon"]);
                Assert.True(Has(S.ServerLinkLabelGetList(), "LId", id));
                Assert.True(S.ServerLinkLabelDelete(id));
                Assert.Equal(0, S.ServerLinkLabelGetDetail(id).Rows.Count);
            }
            finally
            {
                S.ServerLinkLabelDelete(id);
            }
        }

        [Fact]
        public void ChatLogAudit_ListCountPageAndClear()
        {
            string a = NewId("a"), b = NewId("b"), g = NewId("g");
            DateTime from = DateTime.Now.AddDays(-1), to = DateTime.Now.AddDays(1);
            for (int i = 0; i < 2; i++)
            {
                Assert.True(S.ServerUserMsgDataBaseModify("INSERT INTO MsgTempRecordTable(MsgId,UserNo,Sender,MsgDetail,MsgCreateTime,MsgType) VALUES (@MsgId,@UserNo,@Sender,@MsgDetail,@MsgCreateTime,0)",
                    new[] { "MsgId", "UserNo", "Sender", "MsgDetail", "MsgCreateTime" }, new object[] { NewId("m"), i == 0 ? a : b, i == 0 ? b : a, new byte[] { 1 }, DateTime.Now }, "test"));
            }
            Assert.True(S.ServerUserMsgDataBaseModify("INSERT INTO MsgGroupMessageTable(MsgId,MsgGroupId,MsgSender,MsgDetail,MsgDataTime,MsgType) VALUES (@MsgId,@MsgGroupId,@MsgSender,@MsgDetail,@MsgDataTime,0)",
                new[] { "MsgId", "MsgGroupId", "MsgSender", "MsgDetail", "MsgDataTime" }, new object[] { NewId("m"), g, a, new byte[] { 1 }, DateTime.Now }, "test"));

            Assert.Equal(2, S.ShowUserMsgUserList(a).Rows.Count);
            Assert.Equal(2, S.ShowUserMsgCount(a, b, from, to));
            Assert.Equal(2, S.ShowUserMsg(a, b, from, to).Rows.Count);
            Assert.Single(S.ShowUserMsg(a, b, from, to, 1, 1).Rows.Cast<DataRow>());
            Assert.True(S.ShowUserMsgClear(a, b));
            Assert.Equal(0, S.ShowUserMsgCount(a, b, from, to));

            Assert.Single(S.ShowMsgGroupMsg(g, from, to).Rows.Cast<DataRow>());
            Assert.True(S.ShowMsgGroupMsgClear(g));
            Assert.Empty(S.ShowMsgGroupMsg(g, from, to).Rows.Cast<DataRow>());
        }

        [Fact]
        public void CleanupAndRevise_DropOldRowsKeepNewOnes()
        {
            string oldMsg = NewId("m"), newMsg = NewId("m"), sysMsg = NewId("sm"), online = NewId("u"), req = NewId("c"), user = NewId("u"), tmpGroup = NewId("g");
            string[] m = { "MsgId", "UserNo", "MsgCreateTime" };
            S.ServerUserMsgDataBaseModify("INSERT INTO MsgTempTable(MsgId,UserNo,MsgCreateTime) VALUES (@MsgId,@UserNo,@MsgCreateTime)", m, new object[] { oldMsg, user, DateTime.Now.AddDays(-20) }, "test");
            S.ServerUserMsgDataBaseModify("INSERT INTO MsgTempTable(MsgId,UserNo,MsgCreateTime) VALUES (@MsgId,@UserNo,@MsgCreateTime)", m, new object[] { newMsg, user, DateTime.Now }, "test");
            S.ServerUserMsgDataBaseModify("INSERT INTO AddFriendRequest(Cid,UserNo,CFinish) VALUES (@Cid,@UserNo,1)", new[] { "Cid", "UserNo" }, new object[] { req, user }, "test");
            S.ServerMainDataBaseInsertData("SystemMsgTable", new[] { "MsgId", "MsgDateTime" }, new object[] { sysMsg, DateTime.Now.AddDays(-10) }, "test");
            S.ServerUserDataBaseModify("INSERT INTO UserOnlineList(UId,UserNo,UserLastDateTime) VALUES (@UserNo,@UserNo,@T)", new[] { "UserNo", "T" }, new object[] { online, DateTime.Now.AddMinutes(-10) }, "test");
            for (int i = 0; i < 2; i++)
                S.ServerUserDataBaseModify("INSERT INTO UserFriendList(cid,UserNo,FriendId) VALUES (@cid,@UserNo,'f')", new[] { "cid", "UserNo" }, new object[] { user + i, user }, "test");
            S.ServerUserDataBaseModify("INSERT INTO MsgGroupList(MsgGroupId,MsgGroupType,MsgGroupCreateTime) VALUES (@G,1,@T)", new[] { "G", "T" }, new object[] { tmpGroup, DateTime.Now.AddDays(-5) }, "test");

            Assert.True(S.ReviseClearUserMsgOutTime());
            Assert.True(S.ReviseClearUserAddFriendRequest());
            Assert.True(S.ReviseClearSystemMsg());
            Assert.True(S.ReviseOnlineUserList());
            Assert.True(S.ReviseUserFriendListReset());
            S.ReviseClearTempMsgGroup(1);

            DataTable msgs = MsgDb.DTList("Select MsgId From MsgTempTable Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { user });
            Assert.Equal(new[] { newMsg }, msgs.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            Assert.Empty(MsgDb.DTList("Select Cid From AddFriendRequest Where Cid=@Cid", new[] { "Cid" }, new object[] { req }).Rows.Cast<DataRow>());
            Assert.Empty(MainDb.DTList("Select MsgId From SystemMsgTable Where MsgId=@MsgId", new[] { "MsgId" }, new object[] { sysMsg }).Rows.Cast<DataRow>());
            Assert.Empty(UserDb.DTList("Select UserNo From UserOnlineList Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { online }).Rows.Cast<DataRow>());
            Assert.Single(UserDb.DTList("Select cid From UserFriendList Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { user }).Rows.Cast<DataRow>());
            Assert.Empty(UserDb.DTList("Select MsgGroupId From MsgGroupList Where MsgGroupId=@G", new[] { "G" }, new object[] { tmpGroup }).Rows.Cast<DataRow>());

            MsgDb.ModifyDataBase("Delete From MsgTempTable Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { user });
            UserDb.ModifyDataBase("Delete From UserFriendList Where UserNo=@UserNo", new[] { "UserNo" }, new object[] { user });
        }
    }
}
