<%@ Page Language="C#" AutoEventWireup="true" Inherits="Msg_MsgList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>MsgList</title>
<script type="text/javascript">
  // The list of senders is rendered by the page itself; nothing more to load afterwards.
  function LoadLastMsgUserList() { }
  function OpenUserMsg(no, name) {
    location.href = 'MsgShow.aspx?UserNo=' + encodeURIComponent(no) + '&UserTName=' + encodeURIComponent(name);
  }
</script>
</head>
<body>
  <form id="form1" runat="server">
    <div id="MsgUserList" runat="server"></div>
  </form>
</body>
</html>
