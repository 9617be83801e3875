<%@ Page Language="C#" AutoEventWireup="true" Inherits="WorkGroup_WorkGroup" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>WorkGroup</title>
<script type="text/javascript" src="../SelnoRex.js"></script>
<script type="text/javascript">
  // members: UserNo\rUserTName\r... a line each
  function ShowGroupUserList(id) {
    SelnoRex.showGroup(id, function (list, token) {
      SelnoRex.api('ClientGetWorkGroupUserList', { workgroupid: id, userNo: SelnoRex.get('UserNo'), token: token }, function (r) {
        var rows = r.ResponseDetails.split('\n');
        for (var i = 0; i < rows.length - 1; i++) {
          var f = rows[i].split('\r');
          SelnoRex.addUser(list, f[0], f[1]);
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
