<%@ Page Language="C#" AutoEventWireup="true" Inherits="OpenPhone" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>OpenPhone</title></head>
<body>
  <form id="form1" runat="server">
    <input type="text" id="txtTel" runat="server" />
  </form>
</body>
</html>
