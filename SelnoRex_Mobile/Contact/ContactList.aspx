<%@ Page Language="C#" AutoEventWireup="true" Inherits="Contact_ContactList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>ContactList</title>
<script type="text/javascript">
  function ShowGroupUserList(id) {
    var node = document.getElementById('ProNode-' + id);
    node.style.display = node.style.display == 'none' ? 'block' : 'none';
  }
</script>
</head>
<body>
  <form id="form1" runat="server">
    <div id="MainDiv" runat="server"></div>
  </form>
</body>
</html>
