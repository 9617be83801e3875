<%@ Page Language="C#" AutoEventWireup="true" Inherits="Main" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>SelnoRex</title></head>
<body>
  <form id="form1" runat="server">
  </form>
</body>
</html>
