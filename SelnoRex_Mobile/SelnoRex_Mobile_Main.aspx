<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelnoRex_Mobile_Main" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>SelnoRex</title></head>
<body>
  <form id="form1" runat="server">
    <input type="hidden" id="txt_ServerIp" runat="server" />
    <input type="hidden" id="txt_UserNo" runat="server" />
    <input type="hidden" id="txt_UserPass" runat="server" />
    <input type="hidden" id="txt_UserOnline" runat="server" />
    <input type="hidden" id="txt_UserTName" runat="server" />
    <input type="hidden" id="txt_UserImageIcon" runat="server" />
    <img id="userInfoImage" runat="server" alt="" width="48" height="48" />
    <span id="userInfoLable" runat="server"></span>
    <div><a id="lnk_MsgList" href="Msg/MsgList.aspx?UserNo=">Messages</a></div>
    <div><a href="WorkGroup/WorkGroup.aspx">Work groups</a></div>
    <div><a id="lnk_ContactList" href="Contact/ContactList.aspx?UserNo=">Contacts</a></div>
    <div><a href="DefaltFace/DefaultFace.aspx">Faces</a></div>
    <div><a href="Logout.aspx">Logout</a></div>
  </form>
  <script type="text/javascript">
    // the other pages take the user from here (sessionStorage), the lists by UserNo in their address
    var fields = ['ServerIp', 'UserNo', 'UserPass', 'UserOnline', 'UserTName'];
    for (var i = 0; i < fields.length; i++) sessionStorage.setItem('SelnoRex_' + fields[i], document.getElementById('txt_' + fields[i]).value);
    var me = encodeURIComponent(document.getElementById('txt_UserNo').value);
    document.getElementById('lnk_MsgList').href += me;
    document.getElementById('lnk_ContactList').href += me;
  </script>
</body>
</html>
