<%@ Page Language="C#" AutoEventWireup="true" Inherits="Msg_MsgShow" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>MsgShow</title>
<script type="text/javascript">
  function SendFileFinish(key, name) {
    var p = document.createElement('div');
    p.appendChild(document.createTextNode(name));
    document.getElementById('SendFileList').appendChild(p);
  }
</script>
</head>
<body>
  <form id="form1" runat="server" enctype="multipart/form-data">
    <input type="hidden" id="txt_UserNo" runat="server" />
    <input type="hidden" id="txt_userTName" runat="server" />
    <input type="hidden" id="MyUserNo" runat="server" />
    <asp:FileUpload ID="SendFileObj" runat="server" />
    <asp:Button ID="btn_UploadFilePro" runat="server" Text="Send" OnClick="btn_UploadFilePro_Click" />
    <div id="SendFileList"></div>
  </form>
</body>
</html>
