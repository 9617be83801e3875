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
  </form>
</body>
</html>
