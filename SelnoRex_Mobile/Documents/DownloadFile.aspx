<%@ Page Language="C#" AutoEventWireup="true" Inherits="Documents_DownloadFile" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>DownloadFile</title></head>
<body>
  <form id="form1" runat="server">
    <input type="text" id="txt_UserNo" runat="server" />
    <input type="text" id="txt_userTName" runat="server" />
    <asp:TreeView ID="treeFolderList" runat="server" OnSelectedNodeChanged="treeFolderList_SelectedNodeChanged" />
  </form>
</body>
</html>
