<%@ Page Language="C#" AutoEventWireup="true" Inherits="WaitingPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Waiting</title></head>
<body>
  <form id="form1" runat="server">
  </form>
</body>
</html>
