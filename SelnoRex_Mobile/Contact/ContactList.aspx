<%@ Page Language="C#" AutoEventWireup="true" Inherits="Contact_ContactList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>ContactList</title>
<script type="text/javascript" src="../SelnoRex.js"></script>
<script type="text/javascript">
  // friends of every group: FriendGroupId\rFriendId\rUserLevel\rUserOnline\rUserTName\rIcon\rFriendRemarkName\r... a line each
  function ShowGroupUserList(id) {
    SelnoRex.showGroup(id, function (list, token) {
      SelnoRex.api('ClientUserFriendGetListPro', { userNo: SelnoRex.get('UserNo'), token: token }, function (r) {
        var rows = (r.ResponseDetails || '').split('\n');
        for (var i = 0; i < rows.length; i++) {
          var f = rows[i].split('\r');
          if (f[0] == id) SelnoRex.addUser(list, f[1], f[6] || f[4]);
        }
      });
    });
  }
</script>
</head>
<body>
  <form id="form1" runat="server">
    <div id="MainDiv" runat="server"></div>
  </form>
</body>
</html>
